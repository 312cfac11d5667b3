// Stand-in for what the Silverlight plug-in adds to an application: its root visual, its host
// (the address of the package it was loaded from), its unhandled-error event, reading a file out of
// a zip package, and the init params of the host page. A plain host: the root visual is kept, the
// unhandled-error event is raised for the dispatcher's unhandled exceptions, and the init params are
// read from the command line as "key=value" pairs (one or more per argument, split by commas).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Resources;
using System.Windows.Threading;

// In the global namespace, so that the members are found wherever System.Windows.Application is
// named, with or without a using directive.
public static class SilverlightApplicationMembers
{
    private static UIElement rootVisual;
    private static readonly SilverlightHost host = new SilverlightHost();
    private static EventHandler<ApplicationUnhandledExceptionEventArgs> unhandledException;

    extension(Application application)
    {
        public UIElement RootVisual
        {
            get { return rootVisual; }
            set { rootVisual = value; }
        }

        public SilverlightHost Host
        {
            get { return host; }
        }

        public EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException
        {
            get { return unhandledException; }
            set
            {
                application.DispatcherUnhandledException -= RaiseUnhandledException;
                application.DispatcherUnhandledException += RaiseUnhandledException;
                unhandledException = value;
            }
        }

        /// <summary>
        /// Reads the entry named by the relative URI out of the zip package; null when there is none.
        /// The package stream is left open, so it can be read again.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(StreamResourceInfo zipPackageStreamResourceInfo, Uri uriResource)
        {
            using (var package = new ZipArchive(zipPackageStreamResourceInfo.Stream, ZipArchiveMode.Read, true))
            {
                ZipArchiveEntry entry = package.GetEntry(uriResource.OriginalString.TrimStart('/'));
                if (entry == null)
                    return null;
                var content = new MemoryStream();
                using (Stream entryStream = entry.Open())
                    entryStream.CopyTo(content);
                content.Position = 0;
                return new StreamResourceInfo(content, null);
            }
        }
    }

    extension(StartupEventArgs e)
    {
        public IDictionary<string, string> InitParams
        {
            get
            {
                var initParams = new Dictionary<string, string>();
                foreach (string pair in string.Join(",", e.Args).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int equals = pair.IndexOf('=');
                    if (equals > 0)
                        initParams[pair.Substring(0, equals).Trim()] = pair.Substring(equals + 1).Trim();
                }
                return initParams;
            }
        }
    }

    private static void RaiseUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
        var args = new ApplicationUnhandledExceptionEventArgs(e.Exception, false);
        unhandledException?.Invoke(sender, args);
        e.Handled = args.Handled;
    }
}

namespace System.Windows
{
    /// <summary>
    /// The plug-in's host; Source is the address of the application package.
    /// </summary>
    public class SilverlightHost
    {
        public Uri Source { get; set; }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }
}
