/*
 * A WebAii UI test that opens Internet Explorer on a locally hosted Silverlight test page, waits
 * for it to load, and checks that the first Silverlight application on the page can be found. The
 * nested fixture carries the test, and teardown after each test is handed to the BaseTest helper.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.ui;
using ArtOfTest.WebAii.TestTemplates;
using Microsoft.VisualStudio.TestTools.UnitTesting;
namespace GymClientDravedex.Test
{
    /// <summary>
    /// The outer class holds no tests of its own, only the nested fixture below.
    /// </summary>
    [TestClass]
    public class UnitTest1 : BaseTest
    {
        [TestClass]
        public class SilverlightHealthcareSample : BaseTest
        {
            #region Additional test attributes

            public TestContext TestContext
            {
                get
                {
                    return testContextInstance;
                }
                set
                {
                    testContextInstance = value;
                }
            }
            private TestContext testContextInstance = null;

            // Use ClassInitialize to run code before running the first test in the class
            [ClassInitialize()]
            public static void MyClassInitialize(TestContext testContext)
            {            
            }

            // Use ClassCleanup to run code after all tests in a class have run
            [ClassCleanup()]
            public static void MyClassCleanup()
            {           
            }

            // Use TestCleanup to run code after each test has run
            [TestCleanup()]
            public void MyTestCleanup()
            {
                // MSTest runs this after every test, including failed ones.
                CleanUp();
            }

            #endregion

            [TestMethod]
            public void ConnectToApplication()
            {
                // Set before the browser is launched, so it applies to every action that follows.
                Manager.Settings.ExecutionDelay = 10;
                Manager.LaunchNewBrowser(BrowserType.InternetExplorer);
                ActiveBrowser.NavigateTo("https://localhost/ExampleSilverlightApp.Web/ExampleSilverlightAppTestPage.aspx");
                // The page must finish loading before the Silverlight plugin can be searched for.
                ActiveBrowser.WaitUntilReady();
                // Only the first Silverlight application the finder reports is checked.
                SilverlightApp silverlight = SilverlightAppFinder.SilverlightApps(ActiveBrowser)[0];
                Assert.IsNotNull(silverlight);
            }
        }
    }
}
