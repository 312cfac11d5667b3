/*
 * Loads membership data from an asynchronous membership service and exposes it as bindable
 * properties. Each Get method shows the busy indicator and starts a service call. The matching
 * completion handler, wired in the constructor, hides the indicator and then either stores the
 * result in a property that raises change notification or logs the error. When the claims identity
 * session reports an authenticated user, the current user is fetched automatically, and a
 * UserLoadedEvent is broadcast once it has loaded.
 */
using System.Collections.ObjectModel;
using Insurer.Analytics.Infrastructure.Events;
using Insurer.Analytics.Infrastructure.Logging;
using Insurer.Analytics.IdentityModel.Services;
using Insurer.Analytics.ServiceReferences.MembershipService;

namespace Insurer.Analytics.Infrastructure.Membership
{
    public class UserViewModel : InteractionViewModelBase, IUserViewModel
    {
        private readonly IAsyncMembershipService _membershipService;

        private UserDto _user;
        private ObservableCollection<UserDto> _allUsers;
        private ObservableCollection<RoleDto> _roles;
        private ObservableCollection<GroupDto> _groups;

        /// <summary>
        /// The handlers are attached once here, not per request, so every completion event from the
        /// service reaches this view model for as long as the subscriptions stay.
        /// </summary>
        public UserViewModel(IAsyncMembershipService membershipService, IBusyService busyService, ILoggingService loggingService)
            : base(busyService, loggingService)
        {
            _membershipService = membershipService;

            _membershipService.GetUserByClaimsCompleted += Service_GetUserByClaimsCompleted;
            _membershipService.GetAllUsersCompleted += Service_GetAllUsersCompleted;
            _membershipService.GetRolesCompleted += Service_GetRolesCompleted;
            _membershipService.GetGroupsCompleted += Service_GetGroupsCompleted;

            ClaimsIdentitySessionManager.Current.GetClaimsIdentityComplete += Current_GetClaimsIdentityComplete;
        }

        /// <summary>
        /// Runs when the claims session finishes getting the identity. A missing or unauthenticated
        /// user is ignored, so no membership call is made.
        /// </summary>
        void Current_GetClaimsIdentityComplete(object sender, ClaimsIdentityEventArgs e)
        {
            if (ClaimsIdentitySessionManager.Current.User != null &&
                ClaimsIdentitySessionManager.Current.User.Identity.IsAuthenticated)
            {
                GetCurrentUser();
            }
        }

        #region Service Callbacks

        void Service_GetUserByClaimsCompleted(object sender, GetUserByClaimsCompletedEventArgs e)
        {
            // The busy indicator is hidden before the result is checked, so it is cleared on
            // success and on failure alike.
            BusyService.HideBusy();

            if (e.Error == null)
            {
                CurrentUser = e.Result;
                // The event is sent only after CurrentUser is set, so listeners that read the
                // property see the new value.
                CommonEvents.SendEvent<UserLoadedEvent, UserDto>(CurrentUser);
            }
            else
            {
                // On failure, CurrentUser keeps its earlier value and no event is sent.
                LoggingService.Error(e.Error.Message, e.Error);
            }
        }

        void Service_GetAllUsersCompleted(object sender, GetAllUsersCompletedEventArgs e)
        {
            BusyService.HideBusy();

            if (e.Error == null)
            {
                // The service result replaces the whole collection, so bindings are told through
                // this property's notification, not through collection-change events.
                AllUsers = e.Result;
            }
            else
            {
                LoggingService.Error(e.Error.Message, e.Error);
            }
        }

        void Service_GetRolesCompleted(object sender, GetRolesCompletedEventArgs e)
        {
            BusyService.HideBusy();

            if (e.Error == null)
            {
                Roles = e.Result;
            }
            else
            {
                LoggingService.Error(e.Error.Message, e.Error);
            }
        }

        void Service_GetGroupsCompleted(object sender, GetGroupsCompletedEventArgs e)
        {
            BusyService.HideBusy();

            if (e.Error == null)
            {
                Groups = e.Result;
            }
            else
            {
                LoggingService.Error(e.Error.Message, e.Error);
            }
        }

        #endregion

        /// <summary>
        /// Each setter raises change notification even when the assigned value is the same as
        /// before.
        /// </summary>
        public UserDto CurrentUser
        {
            get
            {
                return _user;
            }

            set
            {
                _user = value;
                RaisePropertyChanged(() => CurrentUser);
            }
        }

        public ObservableCollection<UserDto> AllUsers
        {
            get
            {
                return _allUsers;
            }

            set
            {
                _allUsers = value;
                RaisePropertyChanged(() => AllUsers);
            }
        }

        public ObservableCollection<RoleDto> Roles
        {
            get
            {
                return _roles;
            }

            set
            {
                _roles = value;
                RaisePropertyChanged(() => Roles);
            }
        }

        public ObservableCollection<GroupDto> Groups
        {
            get
            {
                return _groups;
            }

            set
            {
                _groups = value;
                RaisePropertyChanged(() => Groups);
            }
        }

        public void GetCurrentUser()
        {
            BusyService.ShowBusy();

            // The user is looked up by the name, given name and email claims plus every role claim
            // value, all read through ClaimsHelper. The roles are copied into an
            // ObservableCollection, the type the service proxy takes.
            _membershipService.GetUserByClaimsAsync(
                            ClaimsHelper.GetClaimValueByType("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name"),
                            ClaimsHelper.GetClaimValueByType("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname"),
                            ClaimsHelper.GetClaimValueByType("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress"),
                            new ObservableCollection<string>(ClaimsHelper.GetClaimValuesByType("http://schemas.microsoft.com/ws/2008/06/identity/claims/role")));
        }

        /// <summary>
        /// Results arrive in Service_GetAllUsersCompleted. GetRoles and GetGroups follow the same
        /// pattern of showing busy, calling the service and handling the completion.
        /// </summary>
        public void GetAllUsers()
        {
            BusyService.ShowBusy();
            _membershipService.GetAllUsersAsync();
        }

        public void GetRoles()
        {
            BusyService.ShowBusy();
            _membershipService.GetRolesAsync();
        }

        public void GetGroups()
        {
            BusyService.ShowBusy();
            _membershipService.GetGroupsAsync();
        }
    }
}
