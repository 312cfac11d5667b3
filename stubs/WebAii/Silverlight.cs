// Stand-in for the browser-automation framework's Silverlight finder: the applications on a page
// are the plug-in <object> elements of its markup (type application/x-silverlight...).
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Silverlight
{
    public class SilverlightApp
    {
        internal SilverlightApp()
        {
        }
    }

    public static class SilverlightAppFinder
    {
        private static readonly Regex PluginObject = new Regex(@"<object\b[^>]*\btype\s*=\s*[""']?application/x-silverlight", RegexOptions.IgnoreCase);

        public static IList<SilverlightApp> SilverlightApps(Browser browser)
        {
            return PluginObject.Matches(browser.Content ?? string.Empty).Cast<Match>().Select(match => new SilverlightApp()).ToList();
        }
    }
}
