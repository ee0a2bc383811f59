/*
 * Describes an authentication: login credentials, success flag, target server, mode, identity and
 * authentication tokens, a service-context flag, and a Current reference to another context.
 */
using System;

namespace Prinemex.WebService.Authentication
{
    public interface IAuthenticationContext
    {
        ILoginData LoginCredentials { get; set; }

        Boolean IsAuthenticated { get; set; }

        String PrinemexServer { get; set; }

        EAuthenticationModes AuthenticationMode { get; set; }

        Int32 IdentityToken { get; set; }

        String AuthenticationToken { get; set; }

        Boolean IsServiceContext { get; set; }

        IAuthenticationContext Current { get; set; }
    }
}
