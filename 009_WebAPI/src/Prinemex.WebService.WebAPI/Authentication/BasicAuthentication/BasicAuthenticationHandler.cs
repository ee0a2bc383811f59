/*
 * Authenticates requests that carry an HTTP Basic Authorization header by opening a server
 * connection with the decoded credentials. On success, it sets the principal on both the thread
 * and the request context and stores the authentication context in AuthenticationContext.Current,
 * which LoggingActionFilter later reads for the user name. A missing header, a wrong scheme, a
 * malformed parameter or a failed login does not reject the request. It is passed on
 * unauthenticated, so later components decide how to respond. Only the license-limit failure stops
 * the pipeline, by throwing.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.BasicAuthentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Authentication.BasicAuthentication
{
	public class BasicAuthenticationHandler : AuthenticationHandler
	{
		private const string AUTHENTICATION_SCHEME = "Basic";
		private const int MAX_LICENSES_REACHED_HRESULT = -2147215988;

		public BasicAuthenticationHandler(ILogging logger)
			: base(logger)
		{
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{

			var context = request.GetRequestContext();
			// If the current request was already authenticated before we not need to authenticate the request any time.
			if (context.Principal != null && context.Principal.Identity != null && context.Principal.Identity.IsAuthenticated)
			{
				return await base.SendAsync(request, cancellationToken);
			}

			Logger.Write("Authentication (Basic): Check request for basic authentication", LogLevel.Trace);

			// Requests without credentials continue down the pipeline rather than being answered
			// with 401 here.
			if (request.Headers == null || request.Headers.Authorization == null)
			{
				Global.Logger.Write("Authentication (Basic): No authorization header was found", LogLevel.Debug);
				Global.Logger.Write("Authentication (Basic): Failed", LogLevel.Debug);
				return await base.SendAsync(request, cancellationToken);
			}

			AuthenticationHeaderValue authentication = request.Headers.Authorization;
			// The scheme is compared case-insensitively, so "basic" and "BASIC" are both accepted.
			// An empty parameter is treated like a wrong scheme.
			if (authentication.Scheme.ToLower() != AUTHENTICATION_SCHEME.ToLower() || string.IsNullOrEmpty(authentication.Parameter))
			{
				Global.Logger.Write("Authentication (Basic): No basic authentication scheme was found", LogLevel.Debug);
				Global.Logger.Write("Authentication (Basic): Failed", LogLevel.Debug);
				return await base.SendAsync(request, cancellationToken);
			}

			// Extract username and password from base64 string.
			string parameter = authentication.Parameter;
			// The parameter is base64 of "name:password" in UTF-8. For example, "dXNlcjpwYXNz"
			// decodes to "user:pass".
			string usernamePassword = Encoding.UTF8.GetString(Convert.FromBase64String(parameter));
			// The split is at the first colon, so the password may itself contain colons:
			// "user:pa:ss" gives the name "user" and the password "pa:ss".
			int seperatorIndex = usernamePassword.IndexOf(':');
			if (seperatorIndex == -1)
			{
				Global.Logger.Write("Authentication (Basic): Invalid authorization parameter", LogLevel.Debug);
				Global.Logger.Write("Authentication (Basic): Failed", LogLevel.Debug);
				return await base.SendAsync(request, cancellationToken);
			}
			Logger.Write("Authentication (Basic): Extract user credentials", LogLevel.Trace);
			string username = usernamePassword.Substring(0, seperatorIndex);
			string password = usernamePassword.Substring(seperatorIndex + 1);

			IAuthenticationContext authContext = new AuthenticationContext { AuthenticationMode = EAuthenticationModes.Password };
			authContext.LoginCredentials.Name = username;
			authContext.LoginCredentials.Password = password;
			// The credentials and the context both point at the same server from ServiceContext.
			authContext.LoginCredentials.WMServer = ServiceContext.PrinemexServer;

			authContext.PrinemexServer = ServiceContext.PrinemexServer;

			try
			{
				// The returned connection is cast to the concrete Connection type to read
				// LoggedIn. If LoggedIn is false, no exception occurs and IsAuthenticated stays
				// false. The request then goes on unauthenticated without UnauthorizeRequest being
				// called.
				if (((Connection.Impl.Connection)PrinemexConnectionManager.GetPrinemexConnection(authContext)).LoggedIn)
				{
					authContext.IsAuthenticated = true;
				}
			}
			catch (Exception ex)
			{
				Global.Logger.Write("Authentication (Basic): Failed", LogLevel.Debug);
				Logger.WriteError(ex);

				// For the following exception we need to stop the workflow and return an error message.
				if (ex.HResult == MAX_LICENSES_REACHED_HRESULT)
				{
					// Throwing here leaves the handler entirely instead of passing the request on.
					// This is the only failure that does so.
					throw new MaxLicensesReachedException();
				}

				// All other login exceptions, including a failed cast above, end up here and the
				// request still continues down the pipeline.
				UnauthorizeRequest(request, authContext);

				return await base.SendAsync(request, cancellationToken);
			}

			if (authContext.IsAuthenticated)
			{
				// The principal has no roles (null), so role checks against it find none.
				IPrincipal principal = new GenericPrincipal(new BasicAuthenticationIdentity(authContext.LoginCredentials.Name, authContext.LoginCredentials.Password), null);
				Thread.CurrentPrincipal = principal;

				// The principal is set on both the thread and the request context, so code reading
				// either one sees the authenticated user.
				request.GetRequestContext().Principal = principal;

				AuthenticationContext.Current = authContext;
				Logger.Write(string.Format("Authentication (Basic): Succeeded for the user '{0}'", authContext.LoginCredentials?.GetDownLevelLogonName()), LogLevel.Debug);
			}

			return await base.SendAsync(request, cancellationToken);
		}
	}
}
