/*
 * Gates each request behind a shared access token. When the configured token is non-empty, the
 * request must carry a matching header value, or it is answered with 403 Forbidden and never
 * reaches inner handlers or the controller. An empty configured token turns the check off.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;
using System.Threading;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI.Response;

namespace Prinemex.WebService.WebAPI.Authentication.BasicAuthentication
{
	public class AccessTokenAuthenticationHandler : AuthenticationHandler
	{
		private const string ACCESS_TOKEN_HEADER = "WD-Access-Token";
		private const string MISSING_ACCESS_TOKEN_HEADER_ERROR = "The access token header 'WD-Access-Token' is missing.";
		private const string INVALID_ACCESS_TOKEN_ERROR = "An invalid access token was found.";

		public AccessTokenAuthenticationHandler(ILogging logger) : base(logger) { }

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			// The configured token is read again on each request instead of being kept in a field
			// of the handler.
			var accessToken = Global.WebAPIConfiguration.AccessToken;

			if (string.IsNullOrEmpty(accessToken))
			{
				return await base.SendAsync(request, cancellationToken);
			}

			Logger.Write("Authentication (AccessToken): Check request for access token", LogLevel.Trace);

			// A request with no such header gets the "missing" message. A header that is present
			// but has a null or empty value falls through to the checks below and gets the
			// "invalid" message.
			if (request.Headers == null || !request.Headers.Contains(ACCESS_TOKEN_HEADER))
			{
				Logger.Write("Authentication (AccessToken): No access token was found within the request", LogLevel.Debug);
				Logger.Write("Authentication (AccessToken): Failed", LogLevel.Debug);
				// The error response is returned without calling base.SendAsync, so the rest of
				// the pipeline is skipped.
				return await WebApiResponseHelper.CreateErrorResponseTask(request, HttpStatusCode.Forbidden, MISSING_ACCESS_TOKEN_HEADER_ERROR);
			}

			var headers = request.Headers.GetValues(ACCESS_TOKEN_HEADER);
			if (headers == null)
			{
				Logger.Write("Authentication (AccessToken): No access token was found within the request", LogLevel.Debug);
				Logger.Write("Authentication (AccessToken): Failed", LogLevel.Debug);
				return await WebApiResponseHelper.CreateErrorResponseTask(request, HttpStatusCode.Forbidden, INVALID_ACCESS_TOKEN_ERROR);
			}

			// Only the first value is checked. With values "abc" and "def", only "abc" is
			// compared.
			var tokenHeader = headers.FirstOrDefault();
			if (string.IsNullOrEmpty(tokenHeader))
			{
				Logger.Write("Authentication (AccessToken): No access token was found within the request", LogLevel.Debug);
				Logger.Write("Authentication (AccessToken): Failed", LogLevel.Debug);
				return await WebApiResponseHelper.CreateErrorResponseTask(request, HttpStatusCode.Forbidden, INVALID_ACCESS_TOKEN_ERROR);
			}

			// The C# string inequality used here is ordinal and case-sensitive, so "ABC" does not
			// match a configured "abc".
			if (tokenHeader != accessToken)
			{
				Logger.Write("Authentication (AccessToken): An invalid access token was found within the request", LogLevel.Debug);
				Logger.Write("Authentication (AccessToken): Failed", LogLevel.Debug);
				return await WebApiResponseHelper.CreateErrorResponseTask(request, HttpStatusCode.Forbidden, INVALID_ACCESS_TOKEN_ERROR);
			}

			return await base.SendAsync(request, cancellationToken);
		}
	}
}
