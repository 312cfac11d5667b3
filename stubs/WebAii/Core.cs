// Stand-in for the core of the browser-automation framework: the manager that launches browsers
// under its settings, and a browser that loads pages over HTTP. It runs no browser and no plug-in:
// a page is its markup, fetched and held for the finders.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace ArtOfTest.WebAii.Core
{
    public enum BrowserType
    {
        InternetExplorer
    }

    public class Settings
    {
        /// <summary>Milliseconds the browser waits before each automated step.</summary>
        public int ExecutionDelay { get; set; }
    }

    public class Manager : IDisposable
    {
        private readonly List<Browser> browsers = new List<Browser>();

        public Manager(Settings settings)
        {
            Settings = settings;
        }

        public Settings Settings { get; private set; }

        public Browser ActiveBrowser { get; private set; }

        public void LaunchNewBrowser(BrowserType browserType)
        {
            ActiveBrowser = new Browser(Settings);
            browsers.Add(ActiveBrowser);
        }

        public void Dispose()
        {
            browsers.ForEach(browser => browser.Close());
            browsers.Clear();
            ActiveBrowser = null;
        }
    }

    public class Browser
    {
        private readonly Settings settings;
        private readonly WebClient client = new WebClient();
        private Task<string> loading;

        internal Browser(Settings settings)
        {
            this.settings = settings;
        }

        internal string Content { get; private set; }

        public void NavigateTo(string url)
        {
            Thread.Sleep(settings.ExecutionDelay);
            Content = null;
            loading = client.DownloadStringTaskAsync(new Uri(url));
        }

        public void WaitUntilReady()
        {
            Thread.Sleep(settings.ExecutionDelay);
            Content = loading.GetAwaiter().GetResult();
        }

        internal void Close()
        {
            client.Dispose();
        }
    }
}
