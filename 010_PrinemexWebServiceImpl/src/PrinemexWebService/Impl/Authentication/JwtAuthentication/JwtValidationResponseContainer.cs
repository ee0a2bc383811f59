using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Impl.Authentication.JwtAuthentication
{
    /// <summary>
    /// Reports validity as a single flag, without the user or LCID that TokenValidationResult
    /// carries.
    /// </summary>
    public class JwtValidationResponseContainer : ResponseContainer, IJwtValidationResponseContainer
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="JwtValidationResponseContainer"/> is valid.
        /// </summary>
        public bool IsValid { get; set; }
    }
}
