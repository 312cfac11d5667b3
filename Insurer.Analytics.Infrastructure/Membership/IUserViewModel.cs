/*
 * Describes a membership view model that exposes users, roles and groups as observable
 * collections, with void methods to fetch each of them and the current user.
 */
using System.Collections.ObjectModel;
using Insurer.Analytics.ServiceReferences.MembershipService;

namespace Insurer.Analytics.Infrastructure.Membership
{
    public interface IUserViewModel
    {
        ObservableCollection<UserDto> AllUsers { get; set; }
        ObservableCollection<RoleDto> Roles { get; set; }
        ObservableCollection<GroupDto> Groups { get; set; }

        void GetCurrentUser();
        void GetAllUsers();
        void GetRoles();
        void GetGroups();
        
    }
}
