// Stand-in for the browser-automation framework's base class of browser tests: gives a test its
// manager and active browser, and closes the browsers it launched.
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.TestTemplates
{
    public class BaseTest
    {
        private Manager manager;

        public Manager Manager
        {
            get { return manager ?? (manager = new Manager(new Settings())); }
        }

        public Browser ActiveBrowser
        {
            get { return Manager.ActiveBrowser; }
        }

        public void CleanUp()
        {
            if (manager != null)
            {
                manager.Dispose();
                manager = null;
            }
        }
    }
}
