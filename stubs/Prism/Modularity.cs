// Stand-in for the composite application library's modularity: the module catalog read from a
// XAML resource, the module manager that hands each module to a type loader and then initializes
// it, and the downloader and event arguments that type loaders use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Markup;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.Prism.Modularity
{
    /// <summary>
    /// One module of the catalog: the type to create and, unless it is in an assembly already
    /// loaded, the package (Ref) to load it from.
    /// </summary>
    public class ModuleInfo
    {
        public string ModuleName { get; set; }

        /// <summary>
        /// Assembly-qualified name of the IModule class.
        /// </summary>
        public string ModuleType { get; set; }

        public string Ref { get; set; }
    }

    /// <summary>
    /// A module class; Initialize runs once its type is loaded.
    /// </summary>
    public interface IModule
    {
        void Initialize();
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }
    }

    /// <summary>
    /// The XAML form lists ModuleInfo elements as its content, with this namespace mapped as
    /// clr-namespace:Microsoft.Practices.Prism.Modularity;assembly=Microsoft.Practices.Prism.
    /// </summary>
    [ContentProperty("Items")]
    public class ModuleCatalog : IModuleCatalog
    {
        private readonly Collection<ModuleInfo> _items = new Collection<ModuleInfo>();

        public Collection<ModuleInfo> Items
        {
            get { return _items; }
        }

        public IEnumerable<ModuleInfo> Modules
        {
            get { return _items; }
        }

        /// <summary>
        /// Reads the catalog from a XAML file built into an assembly as a resource (not compiled as
        /// a page), e.g. "/Assembly;component/ModuleCatalog.xaml".
        /// </summary>
        public static ModuleCatalog CreateFromXaml(Uri builderResourceUri)
        {
            var resource = Application.GetResourceStream(builderResourceUri);
            if (resource == null)
                throw new ArgumentException("No resource at " + builderResourceUri, "builderResourceUri");
            using (Stream stream = resource.Stream)
            {
                return (ModuleCatalog)XamlReader.Load(stream);
            }
        }
    }

    public interface IModuleManager
    {
        /// <summary>
        /// Loads and initializes every module of the catalog.
        /// </summary>
        void Run();
    }

    public interface IModuleTypeLoader
    {
        bool CanLoadModuleType(ModuleInfo moduleInfo);

        /// <summary>
        /// Starts loading the module's type; LoadModuleCompleted reports the outcome.
        /// </summary>
        void LoadModuleType(ModuleInfo moduleInfo);

        event EventHandler<LoadModuleCompletedEventArgs> LoadModuleCompleted;
    }

    public class LoadModuleCompletedEventArgs : EventArgs
    {
        public LoadModuleCompletedEventArgs(ModuleInfo moduleInfo, Exception error)
        {
            ModuleInfo = moduleInfo;
            Error = error;
        }

        public ModuleInfo ModuleInfo { get; private set; }

        public Exception Error { get; private set; }
    }

    public class ModuleDownloadProgressChangedEventArgs : EventArgs
    {
        public ModuleDownloadProgressChangedEventArgs(ModuleInfo moduleInfo, long bytesReceived, long totalBytesToReceive)
        {
            ModuleInfo = moduleInfo;
            BytesReceived = bytesReceived;
            TotalBytesToReceive = totalBytesToReceive;
        }

        public ModuleInfo ModuleInfo { get; private set; }

        public long BytesReceived { get; private set; }

        public long TotalBytesToReceive { get; private set; }
    }

    /// <summary>
    /// Modules without a Ref are initialized at once from the loaded assemblies; each other module
    /// goes to the first type loader that can load it and is initialized when that loader reports
    /// it loaded. Modules are created through the container, so their constructors get services.
    /// </summary>
    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog _moduleCatalog;
        private readonly IUnityContainer _container;
        private readonly HashSet<ModuleInfo> _initialized = new HashSet<ModuleInfo>();
        private IEnumerable<IModuleTypeLoader> _moduleTypeLoaders = new IModuleTypeLoader[0];

        public ModuleManager(IModuleCatalog moduleCatalog, IUnityContainer container)
        {
            _moduleCatalog = moduleCatalog;
            _container = container;
        }

        /// <summary>
        /// None by default; a derived manager supplies its own.
        /// </summary>
        public virtual IEnumerable<IModuleTypeLoader> ModuleTypeLoaders
        {
            get { return _moduleTypeLoaders; }
            set { _moduleTypeLoaders = value; }
        }

        public void Run()
        {
            List<IModuleTypeLoader> loaders = ModuleTypeLoaders.ToList();
            foreach (IModuleTypeLoader loader in loaders)
                loader.LoadModuleCompleted += TypeLoader_LoadModuleCompleted;

            foreach (ModuleInfo moduleInfo in _moduleCatalog.Modules.ToList())
            {
                if (string.IsNullOrEmpty(moduleInfo.Ref))
                {
                    InitializeModule(moduleInfo);
                    continue;
                }
                IModuleTypeLoader loader = loaders.FirstOrDefault(l => l.CanLoadModuleType(moduleInfo));
                if (loader == null)
                    throw new InvalidOperationException(string.Format("No module type loader can load module {0} from {1}.", moduleInfo.ModuleName, moduleInfo.Ref));
                loader.LoadModuleType(moduleInfo);
            }
        }

        private void TypeLoader_LoadModuleCompleted(object sender, LoadModuleCompletedEventArgs e)
        {
            if (e.Error != null)
                throw new InvalidOperationException(string.Format("Module {0} could not be loaded from {1}.", e.ModuleInfo.ModuleName, e.ModuleInfo.Ref), e.Error);
            InitializeModule(e.ModuleInfo);
        }

        /// <summary>
        /// Each module is initialized once, however often its loader reports it.
        /// </summary>
        private void InitializeModule(ModuleInfo moduleInfo)
        {
            lock (_initialized)
            {
                if (!_initialized.Add(moduleInfo))
                    return;
            }
            Type moduleType = FindType(moduleInfo.ModuleType);
            if (moduleType == null)
                throw new InvalidOperationException(string.Format("Module type {0} of module {1} was not found.", moduleInfo.ModuleType, moduleInfo.ModuleName));
            ((IModule)_container.Resolve(moduleType, null)).Initialize();
        }

        /// <summary>
        /// Assemblies loaded from a package's bytes are not found by name, so the loaded assemblies
        /// are searched too.
        /// </summary>
        private static Type FindType(string typeName)
        {
            Type type = Type.GetType(typeName);
            if (type != null)
                return type;
            string fullName = typeName.Split(',')[0].Trim();
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
        }
    }

    public interface IFileDownloader
    {
        event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        event EventHandler<DownloadCompletedEventArgs> DownloadCompleted;

        /// <summary>
        /// Starts the download; the events carry userToken as their UserState.
        /// </summary>
        void DownloadAsync(Uri uri, object userToken);
    }

    /// <summary>
    /// Result is the downloaded content, set only when there is no Error.
    /// </summary>
    public class DownloadCompletedEventArgs : AsyncCompletedEventArgs
    {
        public DownloadCompletedEventArgs(Stream result, Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState)
        {
            Result = result;
        }

        public Stream Result { get; private set; }
    }

    /// <summary>
    /// Downloads with a WebClient. A relative address is taken from the application's folder, as a
    /// package's address is taken from the package that asks for it.
    /// </summary>
    public class FileDownloader : IFileDownloader
    {
        private readonly WebClient _webClient = new WebClient { BaseAddress = new Uri(AppDomain.CurrentDomain.BaseDirectory).AbsoluteUri };

        public FileDownloader()
        {
            _webClient.DownloadProgressChanged += (sender, e) =>
            {
                var handler = DownloadProgressChanged;
                if (handler != null)
                    handler(this, e);
            };
            _webClient.DownloadDataCompleted += (sender, e) =>
            {
                var handler = DownloadCompleted;
                if (handler != null)
                    handler(this, new DownloadCompletedEventArgs(e.Error == null && !e.Cancelled ? new MemoryStream(e.Result) : null, e.Error, e.Cancelled, e.UserState));
            };
        }

        public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;

        public event EventHandler<DownloadCompletedEventArgs> DownloadCompleted;

        public void DownloadAsync(Uri uri, object userToken)
        {
            _webClient.DownloadDataAsync(uri, userToken);
        }
    }
}
