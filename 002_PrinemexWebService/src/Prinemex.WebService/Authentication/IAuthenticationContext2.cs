/*
 * Extends the authentication context with a settable IIdentity.
 */
using System.Security.Principal;

namespace Prinemex.WebService.Authentication
{
    public interface IAuthenticationContext2 : IAuthenticationContext
    {
        IIdentity Identity { get; set; }
    }
}
