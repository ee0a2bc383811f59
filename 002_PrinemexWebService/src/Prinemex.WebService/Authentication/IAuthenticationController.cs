/*
 * Declares a WCF service contract for logout, user validation, user-detail lookup, and issuing and
 * validating JSON web tokens. Each operation's wire name is set explicitly by OperationContract.
 * The two token operations return tasks, so callers await their results.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Authentication
{
    [ServiceContract]
    public interface IAuthenticationController
    {
        [OperationContract(Name = "Logout")]
        IResponseContainer Logout(IAuthenticationContext authenticationContext);

        [OperationContract(Name = "IsValidUser")]
        IUserDetailsResponseContainer IsValidUser();

        [OperationContract(Name = "GetUserDetails")]
        IUserDetailsResponseContainer GetUserDetails(IUserIdentity identity);

        [OperationContract(Name = "GetAuthenticationTokenAsync")]
        Task<IJwtResponseContainer> GetAuthenticationTokenAsync(ITokenParameters tokenParameters);

        [OperationContract(Name = "ValidateTokenAsync")]
        Task<IJwtValidationResponseContainer> ValidateTokenAsync(ITokenParameters tokenParameters, String token);
    }
}
