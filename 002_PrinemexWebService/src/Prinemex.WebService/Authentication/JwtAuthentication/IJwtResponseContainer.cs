/*
 * Response container that carries an issued token as a string.
 */
using System;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Authentication.JwtAuthentication
{
    public interface IJwtResponseContainer : IResponseContainer
    {
        String Token { get; set; }
    }
}
