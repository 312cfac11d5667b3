/*
 * Declares the sign-in service's WCF contract, an asynchronous claims request, and the claim data
 * it returns; ClaimsIdentitySessionManager calls it through a channel and turns each ClaimDto's
 * type and value into a Claim.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Insurer.Analytics.IdentityModel.Services
{
    /// <summary>
    /// The site's sign-in service, which hands out the claims of the signed-in user.
    /// </summary>
    [ServiceContract(ConfigurationName = "SignInService.ISignInService")]
    public interface ISignInService
    {
        /// <summary>
        /// AsyncPattern makes this method and EndGetClaims one service operation, so EndGetClaims
        /// carries no OperationContract of its own.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetClaims(AsyncCallback callback, object asyncState);

        ObservableCollection<ClaimDto> EndGetClaims(IAsyncResult result);
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Insurer.Analytics.Services.Dto")]
    public class ClaimDto
    {
        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
