/*
 * Checks that the shell's logout command sends the host window, in the same frame, to logout.aspx
 * in the folder of the host page. There are three cases: a plain page, a page with a query string
 * and a page with a fragment. In each case the query and fragment are dropped.
 */
using System;
using System.Windows.Browser;
using Insurer.Analytics.Infrastructure;
using Insurer.Analytics.Module.Shell.ViewModels;
using Insurer.Analytics.ServiceReferences.MembershipService;
using Xunit;

namespace Insurer.Analytics.Tests
{
    public class ShellViewModelTests : IClassFixture<StandInServices>
    {
        public ShellViewModelTests(StandInServices services)
        {
            // ServiceHelper resolves the membership endpoint from these init params.
            InitParamsHelper.Initialise(services.InitParams);
        }

        [Fact]
        public void LogoutGoesToTheLogoutPageBesideTheHostPage()
        {
            var membership = new MembershipServiceClient(ServiceHelper.GetBasicHttpBinding("MembershipService"), ServiceHelper.GetEndPointAddress("MembershipService"));
            var viewModel = new ShellViewModel(membership, new RecordingBusyService(), new Insurer.Analytics.Infrastructure.Logging.LoggingService());

            foreach (var (page, logout) in new[] { ("http://analytics.example/Insurer/Default.html", "http://analytics.example/Insurer/logout.aspx"),
                                                   ("https://intranet.example/apps/analytics/index.aspx?tab=2", "https://intranet.example/apps/analytics/logout.aspx"),
                                                   ("http://analytics.example/Insurer/Default.html#/reports/claims", "http://analytics.example/Insurer/logout.aspx") })
            {
                // Each case sets the host page address before running the command. The navigation
                // it made is then read back from HtmlPage.Window.
                HtmlPage.Document.DocumentUri = new Uri(page);
                viewModel.LogoutCommand.Execute(null);

                Assert.Equal(new Uri(logout), HtmlPage.Window.NavigatedUri);
                // "_self" keeps the navigation in the current window.
                Assert.Equal("_self", HtmlPage.Window.NavigatedTarget);
            }
        }
    }
}
