using System;
using System.Windows.Data;
using System.Windows;
using System.Text.RegularExpressions;

namespace Insurer.Analytics.SharedResources.Converters
{
    public class RelativeURIConverter : IValueConverter
    {
        /// <summary>
        /// Gets the URI of the host site in which Silverlight is running
        /// </summary>
        public static string HostUri
        {
            get
            {
                String hostSite = Application.Current.Host.Source.AbsoluteUri;
                return Regex.Replace(hostSite, @"ClientBin/[\w/.]*", String.Empty);
            }
        }

        /// <summary>
        /// Converts a relative URL provided as the parameter to a full URL based on the 
        /// host server.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-empty parameter takes precedence over the bound value.
            if(value ==null && (parameter ==null || String.IsNullOrEmpty(parameter.ToString())))
                return null;
            if(parameter !=null && !String.IsNullOrEmpty(parameter.ToString()))
                return AddTrailingSlash(HostUri) + parameter.ToString();

            return AddTrailingSlash(HostUri) + value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Null or empty input gives an empty string, not "/".
        /// </summary>
        public static String AddTrailingSlash(string uri)
        {
            if (String.IsNullOrEmpty(uri))
               return String.Empty;
            if(uri[uri.Length -1] != '/' )
                return uri + '/';
            return uri;
        }

    }
}
