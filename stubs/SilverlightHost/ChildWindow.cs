// Stand-in for the Silverlight SDK's controls: ChildWindow (a plain content control here), and the
// SDK's XAML namespace, whose GridSplitter is the framework's own.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation/sdk", "System.Windows.Controls", AssemblyName = "PresentationFramework")]

namespace System.Windows.Controls
{
    public class ChildWindow : ContentControl
    {
    }
}
