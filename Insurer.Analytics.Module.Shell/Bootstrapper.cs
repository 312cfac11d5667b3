/*
 * Configures the Prism bootstrapper that builds the shell. The base UnityBootstrapper run calls
 * these overrides in turn: it loads the module catalog from XAML, configures the container,
 * creates and shows ShellView, then initialises the modules. Only after the modules are
 * initialised does it register the event aggregator, the shared services and the view models. It
 * then binds ShellView to a resolved IShellViewModel and starts the asynchronous load of the
 * signed-in claims identity.
 */
using System.Windows;
using Insurer.Analytics.IdentityModel.Services;
using Insurer.Analytics.Infrastructure;
using Insurer.Analytics.Infrastructure.Events;
using Insurer.Analytics.Infrastructure.Logging;
using Insurer.Analytics.Infrastructure.Membership;
using Insurer.Analytics.Infrastructure.Prism;
using Insurer.Analytics.ServiceReferences.DashboardService;
using Insurer.Analytics.ServiceReferences.MembershipService;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;
using Insurer.Analytics.Module.Shell.ViewModels;
using Insurer.Analytics.Module.Shell.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.Unity;

namespace Insurer.Analytics.Module.Shell
{
    public class Bootstrapper : UnityBootstrapper
    {
        #region Properties

        /// <summary>
        /// Kept so InitializeModules can set the DataContext of the shell created earlier in
        /// CreateShell.
        /// </summary>
        protected ShellView ShellView { get; set; }

        #endregion

        protected override void ConfigureContainer()
        {
            // Registered before base.ConfigureContainer, so the base registration of the default
            // module manager finds IModuleManager already present and leaves CustomModuleManager
            // in place; true makes it a singleton.
            RegisterTypeIfMissing(typeof(IModuleManager), typeof(CustomModuleManager), true);

            base.ConfigureContainer();
        }

        protected override DependencyObject CreateShell()
        {
            // Setting RootVisual here is what puts the shell on screen.
            ShellView = Container.TryResolve<ShellView>();
            Application.Current.RootVisual = ShellView;
            
            return ShellView;
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            // Relative component URI to ModuleCatalog.xaml compiled into this assembly; the
            // catalog lists the modules loaded in InitializeModules.
            return ModuleCatalog.CreateFromXaml(new System.Uri("/Insurer.Analytics.Module.Shell;component/ModuleCatalog.xaml", System.UriKind.Relative));
        }

        protected override void InitializeModules()
        {
            // Modules are initialised before the registrations below, so a module cannot resolve
            // these services or view models during its own initialisation.
            base.InitializeModules();

            RegisterEventAggregator();
            RegisterServices();
            RegisterViewModels();

            // Resolved only after RegisterServices and RegisterViewModels, because
            // ShellViewModel's constructor needs the membership, busy and logging services.
            IShellViewModel shellViewModel = Container.TryResolve<IShellViewModel>();
            ShellView.DataContext = shellViewModel;

            // The user view models wait for the signed-in identity, which is loaded from here on.
            ClaimsIdentitySessionManager.Current.GetClaimsIdentityAsync(ServiceHelper.GetBasicHttpBinding("SignInService"), ServiceHelper.GetEndPointAddress("SignInService"));
        }

        private void RegisterEventAggregator()
        {
            // A container-wide singleton: every Resolve and CommonEvents.EventAggregator share it.
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            // Exposes the same instance through a static property for code that does not go
            // through the container.
            CommonEvents.EventAggregator = Container.Resolve<IEventAggregator>();
        }

        private void RegisterServices()
        {
            // Busy and logging services are container singletons; each service client has no
            // lifetime manager, so every resolve runs its factory and builds a new client from the
            // binding and address that ServiceHelper looks up by name.
            Container.RegisterType<IBusyService, BusyService>(new ContainerControlledLifetimeManager())
                .RegisterType<ILoggingService, LoggingService>(new ContainerControlledLifetimeManager())
                .RegisterType<IAsyncMembershipService, MembershipServiceClient>(new InjectionFactory(s =>
                            new MembershipServiceClient(ServiceHelper.GetBasicHttpBinding("MembershipService"), ServiceHelper.GetEndPointAddress("MembershipService"))))
                .RegisterType<IAsyncSchemaManagerService, SchemaManagerServiceClient>(new InjectionFactory(s =>
                            new SchemaManagerServiceClient(ServiceHelper.GetBasicHttpBinding("SchemaManagerService"), ServiceHelper.GetEndPointAddress("SchemaManagerService"))))
                .RegisterType<IAsyncDashboardService, DashboardServiceClient>(new InjectionFactory(s =>
                            new DashboardServiceClient(ServiceHelper.GetBasicHttpBinding("DashboardService"), ServiceHelper.GetEndPointAddress("DashboardService"))));
        }

        private void RegisterViewModels()
        {
            // No lifetime manager is given, so each resolve creates a new view model.
            Container.RegisterType<IShellViewModel, ShellViewModel>()
                .RegisterType<IUserViewModel, UserViewModel>();
        }
    }
}
