/*
 * Tests the client-side logging service and the user view model against the in-process services
 * that the class fixture shares across tests. xUnit builds a new instance of this class for each
 * test. The constructor points the client at the fixture's base address and installs a fresh event
 * aggregator, and Dispose releases the per-test LoggingService. UserViewModel builds the view
 * model the way the bootstrapper does, with a recording busy service. LoadIdentity runs the claims
 * sign-in call to completion. Assertions read what the services recorded, and use WaitFor where
 * delivery happens on another thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Insurer.Analytics.IdentityModel.Services;
using Insurer.Analytics.Infrastructure;
using Insurer.Analytics.Infrastructure.Events;
using Insurer.Analytics.Infrastructure.Logging;
using Insurer.Analytics.Infrastructure.Membership;
using Insurer.Analytics.ServiceReferences.MembershipService;
using Microsoft.Practices.Prism.Events;
using Xunit;
using static Insurer.Analytics.Tests.StandInServices;

namespace Insurer.Analytics.Tests
{
    /// <summary>
    /// The busy service of the shell places a control in a region, which needs a visual host;
    /// this one records the calls.
    /// </summary>
    internal class RecordingBusyService : IBusyService
    {
        /// <summary>
        /// Holds "Show", "Show &lt;caption&gt;" and "Hide" in call order, so tests can compare the
        /// leading entries.
        /// </summary>
        public readonly List<string> Calls = new List<string>();

        public event EventHandler<EventArgs> Hidden;

        public bool IsBusy { get; set; }

        public void ShowBusy() { Calls.Add("Show"); }

        public void ShowBusy(string caption) { Calls.Add("Show " + caption); }

        public void HideBusy()
        {
            Calls.Add("Hide");
            // Raised after the Add, so a test that wakes on Hidden already finds "Hide" in Calls.
            Hidden?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MembershipAndLoggingTests : IClassFixture<StandInServices>, IDisposable
    {
        private readonly StandInServices _services;
        private readonly RecordingBusyService _busy = new RecordingBusyService();
        private readonly LoggingService _logging;

        public MembershipAndLoggingTests(StandInServices services)
        {
            _services = services;
            // The init params carry RootServiceUrl set to the fixture's base address, which
            // ServiceHelper then uses to resolve each service endpoint.
            InitParamsHelper.Initialise(services.InitParams);
            // A fresh aggregator keeps handlers subscribed by earlier tests from receiving this
            // test's events.
            CommonEvents.EventAggregator = new EventAggregator();
            _logging = new LoggingService();
        }

        public void Dispose()
        {
            _logging.Dispose();
        }

        /// <summary>
        /// A caller can pass an address other than the configured one, for example an unhosted
        /// .svc, so that calls fail while the binding stays the configured one.
        /// </summary>
        private UserViewModel UserViewModel(EndpointAddress membershipAddress = null)
        {
            // As the bootstrapper makes the client.
            var client = new MembershipServiceClient(ServiceHelper.GetBasicHttpBinding("MembershipService"), membershipAddress ?? ServiceHelper.GetEndPointAddress("MembershipService"));
            return new UserViewModel(client, _busy, _logging);
        }

        private void LoadIdentity()
        {
            // Completed subscribes to the completion event before starting the call, then blocks
            // for up to 30 seconds before throwing TimeoutException.
            Completed<ClaimsIdentityEventArgs>(h => ClaimsIdentitySessionManager.Current.GetClaimsIdentityComplete += h,
                () => ClaimsIdentitySessionManager.Current.GetClaimsIdentityAsync(ServiceHelper.GetBasicHttpBinding("SignInService"), ServiceHelper.GetEndPointAddress("SignInService")));
        }

        [Fact]
        public void LogEntriesReachTheLoggingServiceUntilDisposed()
        {
            // This LoggingService is separate from the per-test field, so it can be disposed
            // part-way through the test.
            var logging = new LoggingService();
            Exception error;
            // The exception is thrown and caught so that it carries a non-null StackTrace, which
            // Error should forward.
            try { throw new InvalidOperationException("broken"); } catch (Exception e) { error = e; }

            logging.Info("started");
            WaitFor(() => _services.Logging.Entries.Any(e => e.Message == "started"));
            logging.Warn("slow");
            logging.Error("failed", error);
            // The shared logging service may hold entries from other tests, so entries are counted
            // by their messages.
            WaitFor(() => _services.Logging.Entries.Count(e => e.Message == "started" || e.Message == "slow" || e.Message == "failed") == 3);
            logging.Dispose();
            logging.Fatal("after dispose");

            // Sorting by the level string gives "Error" < "Info" < "Warn", so entries[0] is the
            // error and entries[1] is the info entry, whatever order they arrived in.
            var entries = _services.Logging.Entries.Where(e => e.Message == "started" || e.Message == "slow" || e.Message == "failed").OrderBy(e => e.Level).ToList();
            Assert.Equal(new[] { "Error", "Info", "Warn" }, entries.Select(e => e.Level));
            Assert.Equal(error.StackTrace, entries[0].StackTrace);
            Assert.Null(entries[1].StackTrace);
            // Absence cannot be polled for, so a fixed pause gives any entry sent after Dispose
            // time to arrive before the check.
            System.Threading.Thread.Sleep(500);
            Assert.DoesNotContain(_services.Logging.Entries, e => e.Message == "after dispose");
        }

        [Fact]
        public void SignedInUserIsLoadedFromItsClaims()
        {
            var loaded = new List<UserDto>();
            CommonEvents.Subscribe<UserLoadedEvent, UserDto>(loaded.Add);
            UserViewModel viewModel = UserViewModel();
            // Set before LoadIdentity, so the sign-in service issues an authenticated identity for
            // this name.
            _services.SignIn.SignedInUser = "mjones";

            LoadIdentity();
            // Waits until the view model has a user and that same object has been published as
            // UserLoadedEvent.
            WaitFor(() => viewModel.CurrentUser != null && loaded.Contains(viewModel.CurrentUser));

            Assert.Equal("mjones", viewModel.CurrentUser.Name);
            // The membership service records each claims list it was asked about, and this call's
            // values should appear in this order.
            Assert.Contains(_services.Membership.ClaimsAsked, c => c.SequenceEqual(new[] { "mjones", "Mary", "mary.jones@insurer.example", "Administrator", "Analyst" }));
            // Only the first two calls are compared, since later entries may be appended.
            Assert.Equal(new[] { "Show", "Hide" }, _busy.Calls.Take(2));
        }

        [Fact]
        public void IdentityThatIsNotAuthenticatedAsksNothing()
        {
            UserViewModel viewModel = UserViewModel();
            _services.SignIn.SignedInUser = null;
            // The count is snapshotted because the shared membership service keeps calls made by
            // other tests.
            int asked = _services.Membership.ClaimsAsked.Count;

            LoadIdentity();

            Assert.False(ClaimsIdentitySessionManager.Current.User.Identity.IsAuthenticated);
            Assert.Equal(asked, _services.Membership.ClaimsAsked.Count);
            Assert.Null(viewModel.CurrentUser);
            Assert.Empty(_busy.Calls);
        }

        [Fact]
        public void ListsFillTheirCollections()
        {
            UserViewModel viewModel = UserViewModel();

            // Each getter runs to completion in turn, ending at the first PropertyChanged after it
            // starts. The lambda adapts the PropertyChangedEventHandler to the EventHandler that
            // Completed expects. Handlers left from earlier getters only call TrySetResult on
            // tasks that are already complete.
            foreach (Action get in new Action[] { viewModel.GetAllUsers, viewModel.GetRoles, viewModel.GetGroups })
                Completed<System.ComponentModel.PropertyChangedEventArgs>(h => viewModel.PropertyChanged += (s, e) => h(s, e), get);

            Assert.Equal(new[] { "jsmith", "mjones" }, viewModel.AllUsers.Select(u => u.Name));
            Assert.Equal(new[] { "Analyst", "Administrator" }, viewModel.Roles.Select(r => r.Name));
            Assert.Equal(new[] { "Underwriting", "Claims" }, viewModel.Groups.Select(g => g.Name));
        }

        [Fact]
        public void FailedListCallKeepsTheOldCollectionIsLoggedAndHidesTheBusyIndicator()
        {
            // No service is hosted at this address, so GetRoles fails.
            UserViewModel viewModel = UserViewModel(new EndpointAddress(_services.BaseAddress + "Unknown.svc"));
            var roles = new ObservableCollection<RoleDto>();
            viewModel.Roles = roles;

            // The test waits for the busy indicator to hide, because the view model calls HideBusy
            // after the failed call as well.
            Completed<EventArgs>(h => _busy.Hidden += h, viewModel.GetRoles);

            Assert.Same(roles, viewModel.Roles);
            Assert.Equal(new[] { "Show", "Hide" }, _busy.Calls);
            // The error reaches the logging service asynchronously and must carry a stack trace.
            WaitFor(() => _services.Logging.Entries.Any(e => e.Level == "Error" && e.StackTrace != null));
        }
    }
}
