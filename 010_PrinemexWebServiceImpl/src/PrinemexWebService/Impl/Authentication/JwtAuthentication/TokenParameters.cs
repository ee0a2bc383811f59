/*
 * Holds the settings for issuing and validating a JWT: issuer, audience, two validation flags, an
 * optional time to live and extra header entries. CreateTokenParameters fills in Issuer, and it
 * sets TimeToLive only when a positive number of minutes is given.
 */
using System;
using System.Collections.Generic;
using Prinemex.WebService.Authentication.JwtAuthentication;

namespace Prinemex.WebService.Impl.Authentication.JwtAuthentication
{
    public class TokenParameters : ITokenParameters
    {
        public string Issuer
        {
            get;
            set;
        }

        public bool ValidateIssuer
        {
            get;
            set;
        }

        public string Audience
        {
            get;
            set;
        }

        public bool ValidateAudience
        {
            get;
            set;
        }

        public TimeSpan? TimeToLive
        {
            get;
            set;
        }

        public IDictionary<string, string> Headers
        {
            get;
            set;
        }

        public TokenParameters()
        {
            ValidateIssuer = false;
            ValidateAudience = false;
            // Headers starts as an empty dictionary so callers can add entries without a null
            // check. GetTokenAsync copies these entries into the token header but skips any whose
            // key or value is empty.
            Headers = new Dictionary<string, string>();
        }
    }
}
