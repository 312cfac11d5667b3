using System;
using System.Linq;
using System.Security.Claims;
using System.ServiceModel;
using System.Threading;

namespace Insurer.Analytics.IdentityModel.Services
{
    /// <summary>
    /// Holds the signed-in user's claims identity for the application, loaded from the sign-in
    /// service.
    /// </summary>
    public class ClaimsIdentitySessionManager
    {
        private static readonly ClaimsIdentitySessionManager _current = new ClaimsIdentitySessionManager();

        public static ClaimsIdentitySessionManager Current
        {
            get { return _current; }
        }

        /// <summary>
        /// The signed-in user; its identity is not authenticated when the sign-in service names no
        /// user, and it is null until a load succeeds.
        /// </summary>
        public ClaimsPrincipal User { get; private set; }

        public event EventHandler<ClaimsIdentityEventArgs> GetClaimsIdentityComplete;

        /// <summary>
        /// Asks the sign-in service for the user's claims. The completion event is raised on the
        /// caller's synchronization context, as the service clients raise theirs.
        /// </summary>
        public void GetClaimsIdentityAsync(string endpointConfigurationName, EndpointAddress remoteAddress)
        {
            var context = SynchronizationContext.Current;
            var factory = new ChannelFactory<ISignInService>(endpointConfigurationName, remoteAddress);
            ISignInService channel = factory.CreateChannel();
            channel.BeginGetClaims(result =>
            {
                try
                {
                    var claims = channel.EndGetClaims(result).Select(c => new Claim(c.Type, c.Value)).ToList();
                    User = new ClaimsPrincipal(claims.Count > 0 ? new ClaimsIdentity(claims, "SignInService") : new ClaimsIdentity());
                }
                catch (CommunicationException)
                {
                }
                catch (TimeoutException)
                {
                }
                finally
                {
                    factory.Abort();
                }

                if (context != null)
                    context.Post(state => OnGetClaimsIdentityComplete(), null);
                else
                    OnGetClaimsIdentityComplete();
            }, null);
        }

        private void OnGetClaimsIdentityComplete()
        {
            var handler = GetClaimsIdentityComplete;
            if (handler != null)
                handler(this, new ClaimsIdentityEventArgs());
        }
    }
}
