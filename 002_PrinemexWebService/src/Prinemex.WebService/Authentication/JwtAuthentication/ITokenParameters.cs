/*
 * Token settings: extra headers, an issuer and an audience, each with a flag saying whether to
 * check it, and an optional lifetime.
 */
using System;
using System.Collections.Generic;

namespace Prinemex.WebService.Authentication.JwtAuthentication
{
    public interface ITokenParameters
    {
        IDictionary<String, String> Headers { get; set; }

        String Issuer { get; set; }

        Boolean ValidateIssuer { get; set; }

        String Audience { get; set; }

        Boolean ValidateAudience { get; set; }

        TimeSpan? TimeToLive { get; set; }
    }
}
