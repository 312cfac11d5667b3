/*
 * Provides the shell's view model, which extends UserViewModel with the same three services and
 * adds a logout command that sends the browser to logout.aspx beside the current page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Insurer.Analytics.Infrastructure;
using Insurer.Analytics.Infrastructure.Logging;
using Insurer.Analytics.Infrastructure.Membership;
using Insurer.Analytics.ServiceReferences.DashboardService;
using Insurer.Analytics.ServiceReferences.MembershipService;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Browser;

namespace Insurer.Analytics.Module.Shell.ViewModels
{
    public interface IShellViewModel
    {
        ICommand LogoutCommand { get; set; }
    }

    public class ShellViewModel : UserViewModel, IShellViewModel
    {
        public ShellViewModel(IAsyncMembershipService membershipService, IBusyService busyService, ILoggingService loggingService)
            : base(membershipService, busyService, loggingService)
        {
            LogoutCommand = new DelegateCommand(() =>
            {
                String currUri = HtmlPage.Document.DocumentUri.GetLeftPart(UriPartial.Path);
                String baseUri = currUri.Substring(0, currUri.Length - (currUri.Length - currUri.LastIndexOf("/")));
                String logoutUri = baseUri + "/logout.aspx";
                // "_self" replaces the current page rather than opening a new window.
                HtmlPage.Window.Navigate(new Uri(logoutUri, UriKind.Absolute), "_self");
            });
        }

        public ICommand LogoutCommand { get; set; }
    }
}
