/*
 * Issues and validates tokens asynchronously against ITokenParameters; CreateTokenParameters
 * builds those parameters from an issuer and an optional lifetime in minutes, and
 * GetAuthenticatedPrincipalByToken turns a token into an IPrincipal.
 */
using System;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Prinemex.WebService.Authentication.JwtAuthentication
{
    public interface IJwtAuthenticationService
    {
        Task<String> GetTokenAsync(ITokenParameters tokenParameters);

        Task<TokenValidationResult> ValidateTokenAsync(ITokenParameters tokenParameters, String token);

        ITokenParameters CreateTokenParameters(String issuer, Int32? timeToLiveMinutes);

        Task<IPrincipal> GetAuthenticatedPrincipalByToken(ITokenParameters tokenParameters, String token);
    }
}
