/*
 * Binding converter that maps true to Visible and false to Collapsed; it works only one way, since
 * ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Insurer.Analytics.SharedResources.Converters
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-bool value throws on the unboxing cast.
            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
