using System.Windows;
using Infragistics;

// The default templates are in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

// SR looks its strings up in Strings.resx.
[assembly: StringResourceLocation("Infragistics.Controls.Lists.Strings")]

// Namespaces of the shared control library that files here import although they use none of
// their types; declared so the imports resolve.
namespace Infragistics.Controls.Primitives { }
namespace Infragistics.Controls.Interactions { }
namespace Infragistics.Controls.Interactions.Primitives { }
