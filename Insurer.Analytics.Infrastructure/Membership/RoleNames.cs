/*
 * Holds role name constants; the only one is the administrator role.
 */
namespace Insurer.Analytics.Infrastructure.Membership
{
    public static class RoleNames
    {
        public const string Administrator = "Administrator";

    }
}
