/*
 * Response container reporting only whether a submitted token was valid.
 */
using System;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Authentication.JwtAuthentication
{
    public interface IJwtValidationResponseContainer : IResponseContainer
    {
        Boolean IsValid { get; set; }
    }
}
