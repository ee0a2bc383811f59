using Prinemex.WebService.Authentication;
using Prinemex.WebService.Logging;
using System;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Web.Http.Controllers;

namespace Prinemex.WebService.WebAPI.Authentication
{
    /// <summary>
    /// Abstract class for the authentication
    /// </summary>
    public abstract class AuthenticationHandler : DelegatingHandler
    {

        #region Public

        /// <summary>
        /// Create a new instance of <see cref="AuthenticationHandler"/>
        /// </summary>
        /// <param name="logger">The logger</param>
        public AuthenticationHandler(ILogging logger)
        {
            // Every derived handler writes to Logger without checking it, so a null logger is
            // rejected here.
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Unauthorize the request
        /// </summary>
        /// <param name="request">The request to unauthorize</param>
        /// <param name="authenticationContext">The authentication context</param>
        public void UnauthorizeRequest(HttpRequestMessage request, IAuthenticationContext authenticationContext = null)
        {
            // A null request is ignored rather than rejected, so callers may pass whatever request
            // they hold.
            if (request != null)
            {
                // Make sure the principal is correct (if the login failed - the principal is set to unauthorized by default)
                // Note, that that this is important, if the provider (IIS=http.sys) should forward windows credentials to proxy/gateway
                if (authenticationContext != null && authenticationContext.LoginCredentials != null)
                {
                    Logger.Write($"The request for the user '{authenticationContext.LoginCredentials.GetDownLevelLogonName()}' is getting unauthorized.", LogLevel.DebugNoramal);
                }
                else
                {
                    Logger.Write($"The request is getting unauthorized.", LogLevel.DebugNoramal);
                }

                // Without a request context, neither the context principal nor the thread
                // principal is changed.
                var context = request.GetRequestContext();
                if (context != null)
                {
                    // The empty role array means any role check against this principal fails.
                    var unauthorizedPrincipal = new GenericPrincipal(new UnauthorizedIdentity("UnauthorizedIdentity"), new string[0]);
                    context.Principal = unauthorizedPrincipal;
                    // Both principals are replaced so that code reading either one sees the same
                    // unauthenticated identity.
                    Thread.CurrentPrincipal = unauthorizedPrincipal;
                }
            }
        }

        #endregion

        #region Protected

        /// <summary>
        /// The logger
        /// </summary>
        protected ILogging Logger { get; set; }

        #endregion

    }

}
