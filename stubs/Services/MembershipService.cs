// Stand-in for the back end's membership service: users, roles and groups held in memory.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Insurer.Analytics.ServiceReferences.MembershipService;

namespace Insurer.Analytics.Services
{
    [ServiceContract(Name = "IMembershipService", Namespace = "http://tempuri.org/")]
    public interface IMembershipService
    {
        [OperationContract]
        UserDto GetUserByClaims(string name, string givenName, string email, ObservableCollection<string> roles);

        [OperationContract]
        ObservableCollection<UserDto> GetAllUsers();

        [OperationContract]
        ObservableCollection<RoleDto> GetRoles();

        [OperationContract]
        ObservableCollection<GroupDto> GetGroups();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MembershipService : IMembershipService
    {
        public static readonly User[] Users =
        {
            new User("jsmith", "John", "john.smith@insurer.example", "Analyst"),
            new User("mjones", "Mary", "mary.jones@insurer.example", "Administrator", "Analyst")
        };

        private static readonly string[] Groups = { "Underwriting", "Claims" };

        /// <summary>The claims each GetUserByClaims call was given, in order.</summary>
        public readonly List<string[]> ClaimsAsked = new List<string[]>();

        public UserDto GetUserByClaims(string name, string givenName, string email, ObservableCollection<string> roles)
        {
            lock (ClaimsAsked)
                ClaimsAsked.Add(new[] { name, givenName, email }.Concat(roles ?? new ObservableCollection<string>()).ToArray());
            User user = Users.FirstOrDefault(u => u.Name == name && u.GivenName == givenName && u.Email == email && u.Roles.SequenceEqual(roles ?? new ObservableCollection<string>()));
            if (user == null)
                throw new FaultException("No user has the claims of " + name + ".");
            return new UserDto { Name = user.Name };
        }

        public ObservableCollection<UserDto> GetAllUsers()
        {
            return new ObservableCollection<UserDto>(Users.Select(u => new UserDto { Name = u.Name }));
        }

        public ObservableCollection<RoleDto> GetRoles()
        {
            return new ObservableCollection<RoleDto>(Users.SelectMany(u => u.Roles).Distinct().Select(r => new RoleDto { Name = r }));
        }

        public ObservableCollection<GroupDto> GetGroups()
        {
            return new ObservableCollection<GroupDto>(Groups.Select(g => new GroupDto { Name = g }));
        }

        public class User
        {
            public User(string name, string givenName, string email, params string[] roles)
            {
                Name = name;
                GivenName = givenName;
                Email = email;
                Roles = roles;
            }

            public string Name { get; }
            public string GivenName { get; }
            public string Email { get; }
            public string[] Roles { get; }
        }
    }
}
