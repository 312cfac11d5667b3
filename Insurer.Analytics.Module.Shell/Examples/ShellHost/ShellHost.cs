// Example: does the Silverlight plug-in's part where WPF runs. It makes the client's App, whose
// startup handler reads the init params from the command line and runs the bootstrapper, then
// shows the root visual (the shell) in a window, as the plug-in shows it in the page:
//   ShellHost.exe DefaultCulture=en-GB,RootServiceUrl=http://127.0.0.1:8731/
using System;
using System.Windows;
using Insurer.Analytics.Module.Shell;

namespace Insurer.Analytics.Examples
{
    public static class ShellHost
    {
        [STAThread]
        public static void Main()
        {
            var app = new App();
            // Added after App's own handler, so it runs once the bootstrapper has set the root visual.
            app.Startup += (sender, e) => new Window { Title = "Insurer Analytics", Content = app.RootVisual }.Show();
            app.Run();
        }
    }
}
