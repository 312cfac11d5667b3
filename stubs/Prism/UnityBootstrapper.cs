// Stand-in for the composite application library's Unity bootstrapper: builds the module catalog,
// the container and its standard registrations, the shell with its regions, and then runs the
// modules. Also the TryResolve helper over the container.
using System;
using System.Windows;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    public abstract class UnityBootstrapper
    {
        private IModuleCatalog _moduleCatalog;

        protected IUnityContainer Container { get; private set; }

        /// <summary>
        /// In order: CreateModuleCatalog, a new container, ConfigureContainer, CreateShell (which
        /// gets the region manager, and its marked elements become regions), InitializeModules.
        /// </summary>
        public void Run()
        {
            _moduleCatalog = CreateModuleCatalog();
            Container = new UnityContainer();
            ConfigureContainer();

            DependencyObject shell = CreateShell();
            if (shell != null)
            {
                RegionManager.SetRegionManager(shell, Container.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
            }

            InitializeModules();
        }

        protected virtual IModuleCatalog CreateModuleCatalog()
        {
            return new ModuleCatalog();
        }

        /// <summary>
        /// Registers the module catalog, and as singletons the module manager and the region
        /// manager unless a type is already registered for them.
        /// </summary>
        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance(typeof(IModuleCatalog), null, _moduleCatalog);
            RegisterTypeIfMissing(typeof(IModuleManager), typeof(ModuleManager), true);
            RegisterTypeIfMissing(typeof(IRegionManager), typeof(RegionManager), true);
        }

        protected abstract DependencyObject CreateShell();

        /// <summary>
        /// Runs the module manager, which loads and initializes the catalog's modules.
        /// </summary>
        protected virtual void InitializeModules()
        {
            Container.Resolve<IModuleManager>().Run();
        }

        protected void RegisterTypeIfMissing(Type fromType, Type toType, bool registerAsSingleton)
        {
            if (!Container.IsRegistered(fromType, null))
                Container.RegisterType(fromType, toType, null, registerAsSingleton ? new ContainerControlledLifetimeManager() : null);
        }
    }

    public static class UnityContainerHelper
    {
        /// <summary>
        /// The resolved instance, or null (default) when the container cannot build one.
        /// </summary>
        public static T TryResolve<T>(this IUnityContainer container)
        {
            try
            {
                return container.Resolve<T>();
            }
            catch (global::Unity.ResolutionFailedException)
            {
                return default(T);
            }
        }
    }
}
