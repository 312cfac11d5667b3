// Stand-in for the namespaces of the browser-automation framework that the smoke test imports but
// whose types it does not use: one empty type each, so that the imports resolve.
namespace ArtOfTest.WebAii.Controls.HtmlControls
{
    internal static class NamespaceMarker
    {
    }
}

namespace ArtOfTest.WebAii.ObjectModel
{
    internal static class NamespaceMarker
    {
    }
}

namespace ArtOfTest.WebAii.Silverlight.ui
{
    internal static class NamespaceMarker
    {
    }
}
