/*
 * Wires the Silverlight application's lifecycle events. On startup it reads the host's init
 * parameters, sets the thread culture and runs the bootstrapper that builds the shell. Unhandled
 * exceptions are logged and, outside the debugger, marked handled so the app keeps running, then
 * passed to the hosting page as a JavaScript error on a later dispatcher pass.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Insurer.Analytics.Infrastructure;
using Insurer.Analytics.Infrastructure.Logging;
using Insurer.Analytics.ServiceReferences.DashboardService;
using Insurer.Analytics.SharedResources;
using Microsoft.Practices.Unity;
using System.Windows.Browser;

namespace Insurer.Analytics.Module.Shell
{
    public partial class App : Application
    {
        #region Constructors (1)

        public App()
        {
            // Handlers are attached before InitializeComponent, so they are in place before the
            // runtime raises Startup.
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        #endregion Constructors

        #region Methods (5)

        // Event Handlers (3) 
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Must run first: SetCulture reads DefaultCulture from it, and the bootstrapper's
            // service lookups follow it.
            InitParamsHelper.Initialise(e.InitParams);

            SetCulture();

            var bootstrapper = new Bootstrapper();
            bootstrapper.Run();
        }

        private void SetCulture()
        {
            string defaultCulture = InitParamsHelper.DefaultCulture;
            
            // This is hack!!! We are forcing the GB culture
            defaultCulture = "en-GB";
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(defaultCulture);
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(defaultCulture);
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // The logger is disposed as soon as the error is written, so each unhandled exception
            // gets its own short-lived LoggingService.
            using (var logger = new LoggingService())
            {
                logger.Error(e.ExceptionObject.Message, e.ExceptionObject);
            }

            // With a debugger attached the exception stays unhandled, so the debugger sees it.
            if (!Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running
                // after an exception has been thrown
                e.Handled = true;
                // BeginInvoke defers the report to a later dispatcher pass instead of running it
                // inside the exception event.
                Deployment.Current.Dispatcher.BeginInvoke(delegate() { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                String errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Escapes the text for a JavaScript double-quoted literal. Backslashes are doubled
                // first so the later "\\n" escapes are not doubled, and "\r\n" is replaced before
                // "\n" and "\r" so a CRLF becomes one escape; for example a message "a\r\nb"
                // becomes a\nb in the script.
                errorMsg = errorMsg.Replace("\\", "\\\\").Replace('"', '\'').Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");

                // Eval throws the error in the page; any exception from the browser bridge is
                // swallowed by the empty catch.
                System.Windows.Browser.HtmlPage.Window.
                    Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }

        #endregion Methods
    }
}
