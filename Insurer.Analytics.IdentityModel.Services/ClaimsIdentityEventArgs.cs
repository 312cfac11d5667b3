using System;

namespace Insurer.Analytics.IdentityModel.Services
{
    /// <summary>
    /// Raised when the claims identity has been loaded; the identity is read from
    /// <see cref="ClaimsIdentitySessionManager.User"/>.
    /// </summary>
    public class ClaimsIdentityEventArgs : EventArgs
    {
    }
}
