/*
 * Authenticates requests by JSON Web Token as a delegating handler. A request whose context
 * already holds an authenticated principal is passed on untouched; otherwise a token is looked for
 * first in the access_token query parameter and then in a Bearer Authorization header. A found
 * token goes to the injected JWT service together with parameters built from the request's scheme,
 * host and port and the configured time to live. A returned principal is set on both the thread
 * and the request context, while a null principal or any exception marks the request unauthorized
 * through the base class. Every path still forwards the request to the inner handler.
 */
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Authentication.JwtAuthentication;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.Logging;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Prinemex.WebService.WebAPI.Authentication.JwtAuthentication
{
    /// <summary>
    /// A custom handler for a JWT authentication
    /// </summary>
    internal sealed class JwtAuthenticationHandler : AuthenticationHandler
    {

        #region Public

        /// <summary>
        /// Create a new instance of <see cref="JwtAuthenticationHandler"/>
        /// </summary>
        /// <param name="logger">The logger</param>
        /// <param name="authenticationService">The authentication service</param>
        public JwtAuthenticationHandler(ILogging logger, IJwtAuthenticationService authenticationService)
            : base(logger)
        {
            // The service is required, so a missing one fails at construction instead of on the
            // first request.
            this.authenticationService = authenticationService ?? throw new ArgumentNullException("authenticationService");
        }

        /// <summary>
        /// Create a new JWT issuer from the given request
        /// </summary>
        /// <param name="request">The http request</param>
        /// <returns>A string containing the scheme, host and port</returns>
        public static string CreateIssuerFromRequest(HttpRequestMessage request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // The port is always written out, even when it is the scheme's default: HTTPS on host
            // "api" gives the scheme, "://", "api", ":" and "443", so the same host reached on
            // another port or scheme gives a different issuer.
            return $"{request.RequestUri.Scheme}://{request.RequestUri.Host}:{request.RequestUri.Port}";
        }

        /// <summary>
        /// Send an async request
        /// </summary>
        /// <param name="request">The request for the multi identity handler</param>
        /// <param name="cancellationToken">The cancelation token</param>
        /// <returns>The task for sending the request</returns>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Get the request context of the request
            var context = request.GetRequestContext();
            // A principal set by an earlier handler skips the JWT check entirely, and no token is
            // read.
            if (context.Principal != null && context.Principal.Identity != null && context.Principal.Identity.IsAuthenticated)
            {
                // Send the request and return the response
                return await base.SendAsync(request, cancellationToken);
            }

            this.Logger.Write("Authentication (JWT): Check request for JWT authentication", LogLevel.DebugVerbose);

            string token = null;

            this.Logger.Write("Authentication (JWT): Try to get the token from the query string", LogLevel.DebugVerbose);
            // The query string wins: when both places carry a token, only the query string's is
            // used.
            token = this.GetTokenFromQueryString(request);

            if (string.IsNullOrWhiteSpace(token))
            {
                this.Logger.Write("Authentication (JWT): No token was found within the query string", LogLevel.DebugVerbose);
            }
            else
            {
                this.Logger.Write("Authentication (JWT): A token was found within the query string", LogLevel.DebugVerbose);
            }

            // A whitespace-only query value counts as missing, so the header is tried next.
            if (string.IsNullOrWhiteSpace(token))
            {
                this.Logger.Write("Authentication (JWT): Try to get the token from the authorization header", LogLevel.DebugVerbose);
                token = this.GetTokenFromAuthorizationHeader(request);

                if (string.IsNullOrWhiteSpace(token))
                {
                    this.Logger.Write("Authentication (JWT): No token was found within the authorization header", LogLevel.DebugVerbose);
                }
                else
                {
                    this.Logger.Write("Authentication (JWT): A token was found within the authorization header", LogLevel.DebugVerbose);
                }
            }

            // With no token the request goes on without calling UnauthorizeRequest, so the context
            // keeps whatever principal it already had.
            if (string.IsNullOrEmpty(token))
            {
                this.Logger.Write("Authentication (JWT): No token was found at all", LogLevel.DebugVerbose);
                this.Logger.Write("Authentication (JWT): Failed", LogLevel.DebugNoramal);

                // Send the request with the generic principal of the request context
                return await base.SendAsync(request, cancellationToken);
            }

            try
            {
                this.Logger.Write("Authentication (JWT): Create token parameters", LogLevel.DebugVerbose);
                // Parameters are rebuilt for each request, and the issuer passed in comes from the
                // host and port this request was sent to.
                var tokenParameters = this.authenticationService.CreateTokenParameters(
                    JwtAuthenticationHandler.CreateIssuerFromRequest(request),
                    Global.WebAPIConfiguration.JwtTimeToLiveMinutes);

                this.Logger.Write("Authentication (JWT): Try to create an authenticated principal", LogLevel.DebugVerbose);
                var principal =
                    await
                    this.authenticationService.GetAuthenticatedPrincipalByToken(tokenParameters, token);

                // A null principal means the token did not yield a user, and the request is marked
                // unauthorized.
                if (principal != null)
                {
                    // Make sure the principal is set
                    Thread.CurrentPrincipal = principal;
                    // Both are set so that code reading either Thread.CurrentPrincipal or the
                    // request context sees the same user.
                    request.GetRequestContext().Principal = principal;

                    this.Logger.Write($"Authentication (JWT): Succeeded for the user '{principal.Identity.Name}'", LogLevel.DebugNoramal);
                }
                else
                {
                    this.Logger.Write("Authentication (JWT): An authenticated principal could not be created", LogLevel.DebugVerbose);
                    this.Logger.Write("Authentication (JWT): Failed", LogLevel.DebugNoramal);

                    this.UnauthorizeRequest(request);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building the parameters or reading the token are logged and not
                // rethrown; the request continues with the unauthorized principal rather than
                // ending in an error response.
                this.Logger.Write("Authentication (JWT): Failed", LogLevel.DebugNoramal);
                this.Logger.WriteError(ex);

                this.UnauthorizeRequest(request);
            }

            // Send the request and return the response
            return await base.SendAsync(request, cancellationToken);
        }

        #endregion

        #region Private

        /// <summary>
        /// Returns the parameter only for the Bearer scheme, compared case-insensitively so
        /// "bearer" also matches; a missing header, another scheme or an empty parameter gives
        /// null.
        /// </summary>
        private string GetTokenFromAuthorizationHeader(HttpRequestMessage request)
        {
            if (request.Headers == null || request.Headers.Authorization == null)
            {
                return null;
            }

            AuthenticationHeaderValue authorizationHeaderValue = request.Headers.Authorization;
            if (authorizationHeaderValue.Scheme.ToLower() != AUTHENTICATION_SCHEME.ToLower() ||
                string.IsNullOrEmpty(authorizationHeaderValue.Parameter))
            {
                return null;
            }

            return authorizationHeaderValue.Parameter;
        }

        private string GetTokenFromQueryString(HttpRequestMessage request)
        {
            // The parsed collection decodes the values; Get returns null when the key is absent
            // and joins repeated keys with commas, so two access_token values "a" and "b" give
            // "a,b".
            var queryString = request.RequestUri.ParseQueryString();
            if (queryString == null || queryString.Count == 0)
            {
                return null;
            }

            return queryString.Get(ACCESS_TOKEN_KEY);
        }

        #endregion

        /// <summary>
        /// Compared against the Authorization header scheme after both sides are lower-cased.
        /// </summary>
        private const string AUTHENTICATION_SCHEME = "Bearer";
        /// <summary>
        /// The query parameter name read by GetTokenFromQueryString.
        /// </summary>
        private const string ACCESS_TOKEN_KEY = "access_token";

        private readonly IJwtAuthenticationService authenticationService;

    }

}
