// Stand-in for the site's sign-in: hands out the claims (name, given name, email address, roles)
// of the user its settings name as signed in, or none where no user is named.
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Claims;
using System.ServiceModel;
using Insurer.Analytics.IdentityModel.Services;

namespace Insurer.Analytics.Services
{
    [ServiceContract(Name = "ISignInService", Namespace = "http://tempuri.org/")]
    public interface ISignInService
    {
        [OperationContract]
        ObservableCollection<ClaimDto> GetClaims();
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SignInService : ISignInService
    {
        public SignInService(string signedInUser)
        {
            SignedInUser = signedInUser;
        }

        public string SignedInUser { get; set; }

        public ObservableCollection<ClaimDto> GetClaims()
        {
            var claims = new ObservableCollection<ClaimDto>();
            MembershipService.User user = MembershipService.Users.FirstOrDefault(u => u.Name == SignedInUser);
            if (user != null)
            {
                claims.Add(new ClaimDto { Type = ClaimTypes.Name, Value = user.Name });
                claims.Add(new ClaimDto { Type = ClaimTypes.GivenName, Value = user.GivenName });
                claims.Add(new ClaimDto { Type = ClaimTypes.Email, Value = user.Email });
                foreach (string role in user.Roles)
                    claims.Add(new ClaimDto { Type = ClaimTypes.Role, Value = role });
            }
            return claims;
        }
    }
}
