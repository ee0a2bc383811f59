/*
 * Makes the inherited authentication controller interface a WCF service contract, adding
 * TokenParameters as a known type for its messages.
 */
using System.ServiceModel;
using Prinemex.WebService.Impl.Authentication.JwtAuthentication;

namespace Prinemex.WebService.WCF.Contracts.Authentication
{
    [ServiceContractAttribute(Namespace = "www.windream.com")]
    [ServiceKnownType(typeof(TokenParameters))]
    public interface IAuthenticationControllerDTO : global::Prinemex.WebService.Authentication.DTO.Impl.IAuthenticationControllerDTO
    {
    }
}
