/*
 * Tests of the shared client infrastructure: navigation items on a Prism region, the static event
 * hub over an event aggregator, property errors on interaction view models, and the service
 * endpoints built from init params. Each test builds what it needs; the event hub and init params
 * are static and are set in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Insurer.Analytics.Infrastructure;
using Insurer.Analytics.Infrastructure.Events;
using Insurer.Analytics.Infrastructure.Navigation;
using Insurer.Analytics.ServiceReferences.MembershipService;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Xunit;

namespace Insurer.Analytics.Tests
{
    public class InfrastructureTests
    {
        /// <summary>
        /// Navigates to the fixed relative address "/Reports".
        /// </summary>
        private class ReportsItem : NavigationItemViewModel
        {
            public ReportsItem(IRegionManager regionManager) : base(regionManager) { }

            public override Uri NavigationItemUri
            {
                get { return new Uri("/Reports", UriKind.Relative); }
            }
        }

        /// <summary>
        /// Reaches the protected error methods, which name the property through a lambda, here
        /// Name.
        /// </summary>
        private class Form : InteractionViewModelBase
        {
            public Form() : base(null, null) { }

            public string Name { get; set; }

            public void Fail(string message) { RaisePropertyError(() => Name, message); }

            public void Clear() { ClearPropertyError(() => Name); }
        }

        [Fact]
        public void NavigationItemNavigatesTheMainRegionAndFollowsItsNavigation()
        {
            var regionManager = new RegionManager();
            var mainRegion = new Region("MainRegion");
            regionManager.Regions.Add(mainRegion);
            var navigated = new List<Uri>();
            mainRegion.NavigationService.Navigated += (s, e) => navigated.Add(e.Uri);
            var item = new ReportsItem(regionManager);

            Assert.True(item.DoNavigationCommand.CanExecute(null));
            item.DoNavigationCommand.Execute(null);

            Assert.Equal(new[] { item.NavigationItemUri }, navigated);
            Assert.True(item.NavigationItemSelected);
            // Once the region is at the item's address, the command can no longer run.
            Assert.False(item.DoNavigationCommand.CanExecute(null));

            regionManager.RequestNavigate("MainRegion", new Uri("/Dashboards", UriKind.Relative));
            // Navigating the region elsewhere deselects the item and lets it navigate again.
            Assert.False(item.NavigationItemSelected);
            Assert.True(item.CanNavigateTo);
        }

        [Fact]
        public void CommonEventsReachSubscribersUntilTheyUnsubscribe()
        {
            var received = new List<UserDto>();
            Action<UserDto> subscriber = received.Add;
            var user = new UserDto { Name = "jsmith" };

            // With no aggregator set, the subscription and the send must neither throw nor deliver
            // anything.
            CommonEvents.EventAggregator = null;
            CommonEvents.Subscribe<UserLoadedEvent, UserDto>(subscriber);
            CommonEvents.SendEvent<UserLoadedEvent, UserDto>(user);

            CommonEvents.EventAggregator = new EventAggregator();
            CommonEvents.Subscribe<UserLoadedEvent, UserDto>(subscriber);
            CommonEvents.SendEvent<UserLoadedEvent, UserDto>(user);
            CommonEvents.UnSubscribe<UserLoadedEvent, UserDto>(subscriber);
            CommonEvents.SendEvent<UserLoadedEvent, UserDto>(user);
            StandInServices.WaitFor(() => received.Count > 0); // delivered through the subscriber's synchronization context

            // Only the send between subscribe and unsubscribe arrived: the one made with no
            // aggregator and the one after the unsubscribe did not.
            Assert.Equal(new[] { user }, received);
        }

        [Fact]
        public void PropertyErrorsAreKeptOnceUntilCleared()
        {
            var form = new Form();
            var changes = new List<string>();
            form.ErrorsChanged += (s, e) => changes.Add(e.PropertyName);

            form.Fail("Required");
            // The same message given twice is kept once.
            form.Fail("Required");

            Assert.True(form.HasErrors);
            Assert.Equal(new[] { "Required" }, form.GetErrors("Name").Cast<object>().Select(e => e.ToString()));

            form.Clear();

            Assert.False(form.HasErrors);
            Assert.Null(form.GetErrors("Name"));
            // Each of the two Fail calls and the Clear raised ErrorsChanged, including the Fail
            // whose message was already held.
            Assert.Equal(new[] { "Name", "Name", "Name" }, changes);
        }

        [Fact]
        public void InitParamsGiveTheServiceEndpoints()
        {
            // Without RootServiceUrl, initialising fails with KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => InitParamsHelper.Initialise(new Dictionary<string, string> { { "DefaultCulture", "en-GB" } }));

            InitParamsHelper.Initialise(new Dictionary<string, string> { { "DefaultCulture", "en-GB" }, { "RootServiceUrl", "http://analytics.example/Services/" } });

            Assert.Equal("en-GB", InitParamsHelper.DefaultCulture);
            // The endpoint is RootServiceUrl plus the service name and ".svc", and the binding
            // name is "BasicHttpBinding_I" plus the service name.
            Assert.Equal(new Uri("http://analytics.example/Services/LoggingService.svc"), ServiceHelper.GetEndPointAddress("LoggingService").Uri);
            Assert.Equal("BasicHttpBinding_ILoggingService", ServiceHelper.GetBasicHttpBinding("LoggingService"));
        }
    }
}
