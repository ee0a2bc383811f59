/*
 * Outcome of token validation: a validity flag, the user name and a locale identifier (LCID).
 */
using System;

namespace Prinemex.WebService.Authentication.JwtAuthentication
{
    public class TokenValidationResult
    {
        public Boolean IsValidToken { get; set; }

        public String User { get; set; }

        public Int32 LCID { get; set; }
    }
}
