/*
 * User control defined wholly in its XAML markup; the constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Insurer.Analytics.SharedResources.Controls
{
    public partial class NavItem : UserControl
    {
        public NavItem()
        {
            InitializeComponent();
        }
    }
}
