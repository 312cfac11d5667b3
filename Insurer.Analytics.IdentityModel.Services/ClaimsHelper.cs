using System.Collections.Generic;
using System.Linq;

namespace Insurer.Analytics.IdentityModel.Services
{
    /// <summary>
    /// Reads claim values of the signed-in user.
    /// </summary>
    public static class ClaimsHelper
    {
        /// <summary>
        /// The first value of the claim type, or null where the user has none.
        /// </summary>
        public static string GetClaimValueByType(string claimType)
        {
            return GetClaimValuesByType(claimType).FirstOrDefault();
        }

        public static IEnumerable<string> GetClaimValuesByType(string claimType)
        {
            var user = ClaimsIdentitySessionManager.Current.User;
            return user == null ? Enumerable.Empty<string>() : user.FindAll(claimType).Select(c => c.Value);
        }
    }
}
