using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI.Response;

namespace Prinemex.WebService.WebAPI.Logging
{
	/// <summary>
	/// Values gathered for one request. Only the body, the response headers and the status code are
	/// written out, by WriteToLog.
	/// </summary>
	public class LogEntry
	{
		/// <summary>
		/// Name of the machine hosting log entry
		/// </summary>
		public string Machine
		{
			get;
			set;
		}

		/// <summary>
		/// Content of the request body that was sent by the client
		/// </summary>
		public string RequestContentBody
		{
			get;
			set;
		}

		/// <summary>
		/// Target path on the server to where the request was sent
		/// </summary>
		public string RequestUri
		{
			get;
			set;
		}

		/// <summary>
		/// Http method (e.g. GET, POST, PUT, DELETE)
		/// </summary>
		public string RequestMethod
		{
			get;
			set;
		}

		/// <summary>
		/// ASP.NET route that matched the request
		/// </summary>
		public string RequestRouteTemplate
		{
			get;
			set;
		}

		/// <summary>
		/// The status code of the response
		/// </summary>
		public int ResponseStatusCode
		{
			get;
			set;
		}

		/// <summary>
		/// The response headers as a string
		/// </summary>
		public string ResponseHeaders
		{
			get;
			set;
		}
	}

	/// <summary>
	/// A message handler to track user request about http verb, ressource route, user login, server and length.
	/// Overview:
	/// - Log Level ERROR will be logged with ex.Message from catch-block and stack trace as exception specific.
	/// - Log Level DEBUG will be logged with request start, request body from formatter, action parameters, http response, request end + elapsed time.
	/// - Log Level INFO will be logged with request start and request end + elapsed time.
	/// </summary>
	public class LoggingHandler : DelegatingHandler
	{
		/// <summary>
		/// Error id of the 500 response returned when the inner pipeline or the response logging
		/// fails.
		/// </summary>
		private const int CATCH_EXCEPTION_ERROR_ID = 10030;

		private readonly ILogging logger;

		public LoggingHandler(ILogging logger)
		{
			this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
		}

		#region Methods

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{

			// Below Info nothing is logged and the request passes through untouched.
			if (Context.Impl.ServiceContext.LogLevel < LogLevel.Info)
			{
				return await base.SendAsync(request, cancellationToken);
			}

			LogEntry logEntry = this.CreateLogEntryFromRequest(request);
			if (logEntry == null)
			{
				return await base.SendAsync(request, cancellationToken);
			}

			// Routes whose template starts with "swagger" (case-sensitive) are not logged.
			if (logEntry.RequestRouteTemplate.StartsWith("swagger"))
			{
				return await base.SendAsync(request, cancellationToken);
			}

			this.logger.Write($"{logEntry.RequestMethod} {logEntry.RequestUri}", LogLevel.Info);

			// The body is only read at exactly Debug level.
			if (Context.Impl.ServiceContext.LogLevel == LogLevel.Debug)
			{
				if (request.Content != null && request.Content.Headers != null && request.Content.Headers.ContentType != null)
				{
					string contentType = request.Content.Headers.ContentType.MediaType.ToLower();
					// Check if the content type is a stream to prevent invalid memory stream actions. 
					if (contentType.Contains("multipart") || contentType.Contains("form-data") || contentType.Contains("stream"))
					{
						logEntry.RequestContentBody = "Binary content will not be shown here.";
					}
					else
					{
						await request.Content.ReadAsStringAsync().ContinueWith(task => { logEntry.RequestContentBody = task.Result; }, cancellationToken);
					}
				}
			}


			// Actually wait will be performed by controller execution right before.
			return await base.SendAsync(request, cancellationToken).ContinueWith(task =>
			{
				HttpResponseMessage response = null;
				try
				{
					// task.Result rethrows a failure of the inner pipeline wrapped in an
					// AggregateException. The catch then answers with 500 instead of propagating,
					// and a failure while logging a successful response also turns it into a 500.
					response = task.Result;
					logEntry.ResponseStatusCode = (int)response.StatusCode;
					// Response headers are read at Debug or above.
					if (Context.Impl.ServiceContext.LogLevel >= LogLevel.Debug)
					{
						logEntry.ResponseHeaders = this.GetResponseHeaders(response);
					}
					this.WriteToLog(logEntry);
				}
				catch (Exception ex)
				{
					this.logger.WriteError(ex);
					response = WebApiResponseHelper.CreateErrorResponse(request, System.Net.HttpStatusCode.InternalServerError, ex.Message, CATCH_EXCEPTION_ERROR_ID, Errors.ErrorType.Undefined);
				}
				return response;
			}, cancellationToken);
		}

		private string GetResponseHeaders(HttpResponseMessage response)
		{
			if (response == null)
			{
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder();
			if (response.Headers != null)
			{
				foreach (var header in response.Headers)
				{
					// Produces e.g. "Cache-Control=no-cache ## Vary=Accept;Origin ## "; multiple
					// values of one header are joined with ";".
					sb.Append(String.Format("{0}={1} ## ", header.Key, String.Join(";", header.Value)));
				}
			}
			return sb.ToString();
		}

		private void WriteToLog(LogEntry logEntry)
		{
			if (!String.IsNullOrEmpty(logEntry.RequestContentBody))
			{
				logger.Write("RequestContentBody: " + logEntry.RequestContentBody, LogLevel.Debug);
			}

			if (!String.IsNullOrEmpty(logEntry.ResponseHeaders))
			{
				logger.Write("ResponseHeaders: " + logEntry.ResponseHeaders, LogLevel.Debug);
			}

			// The status code is always written at Info, even when body and headers are empty.
			logger.Write("ResponseStatusCode: " + logEntry.ResponseStatusCode, LogLevel.Info);
		}

		private LogEntry CreateLogEntryFromRequest(HttpRequestMessage request)
		{
			if (request == null)
			{
				return null;
			}

			var routeData = request.GetRouteData();
			LogEntry logEntry = new LogEntry
			{
				Machine = Environment.MachineName,
				RequestRouteTemplate = routeData.Route.RouteTemplate,
				RequestMethod = request.Method.Method,
				RequestUri = request.RequestUri.ToString()
			};

			return logEntry;
		}

		#endregion
	}
}
