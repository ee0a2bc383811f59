/*
 * A user name and domain together with a password for token requests.
 */
using System;

namespace Prinemex.WebService.Authentication.JwtAuthentication
{
    public interface ITokenRequestIdentity : IUserIdentity
    {
        String Password { get; set; }
    }
}
