using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Impl.Authentication.JwtAuthentication
{
    /// <summary>
    /// Implements the JWT specific IJwtResponseContainer.
    /// </summary>
    public class JwtResponseContainer : ResponseContainer, IJwtResponseContainer
    {
        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        public string Token
        {
            // GetTokenAsync reports most failures as string.Empty, so an empty token is not a
            // usable one.
            get;
            set;
        }
    }
}
