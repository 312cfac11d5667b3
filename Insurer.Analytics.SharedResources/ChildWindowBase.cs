/*
 * Child window base that sets Language from the current culture so bindings format values in it.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Insurer.Analytics.SharedResources
{
    public class ChildWindowBase : ChildWindow
    {
        public ChildWindowBase()
        {
            this.Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.Name);
        }
    }
}
