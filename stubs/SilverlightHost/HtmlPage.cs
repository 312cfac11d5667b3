// Stand-in for the Silverlight plug-in's bridge to the host page. A plain stand-in: the document
// address is set by whoever hosts the application, and the window records what it was asked to
// navigate to and evaluate.
namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlDocument Document { get; } = new HtmlDocument();

        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlDocument
    {
        public Uri DocumentUri { get; set; }
    }

    public class HtmlWindow
    {
        public Uri NavigatedUri { get; private set; }

        public string NavigatedTarget { get; private set; }

        public string EvaluatedCode { get; private set; }

        public void Navigate(Uri navigateToUri, string target)
        {
            NavigatedUri = navigateToUri;
            NavigatedTarget = target;
        }

        public object Eval(string code)
        {
            EvaluatedCode = code;
            return null;
        }
    }
}
