using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Logging
{
	/// <summary>
	/// Checks the current configuration for http headers and save the request headers to the ServiceContext.Current.Headers property
	/// which will logged by log4net. 
	/// </summary>
	public class InitializeLog4NetHttpHeadersPropertyHandler : DelegatingHandler
	{
		/// <summary>
		/// Names are compared lower-cased, so "Authorization" in any casing is never copied into
		/// the log.
		/// </summary>
		private readonly IList<string> blackList = new List<string>()
		{
			"authorization"
		};

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			// A cancelled request skips header collection but is still passed on.
			if (cancellationToken.IsCancellationRequested)
			{
				return await base.SendAsync(request, cancellationToken);
			}

			// Headers are only collected when the log level is at least Info.
			if (Context.Impl.ServiceContext.LogLevel >= LogLevel.Info)
			{

				if (Context.Impl.RequestContext.Current is Context.IRequestContext4 contextEx)
				{
					string logHttpHeaders = Global.WebAPIConfiguration.LogHttpHeaders;
					if (!String.IsNullOrWhiteSpace(logHttpHeaders))
					{
						// "X-Request-Id, Accept" gives "X-Request-Id" and "Accept"; empty entries
						// between commas are dropped.
						string[] headerList = logHttpHeaders.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim())
							.ToArray();

						var result = GetHeadersFromRequest(request, headerList);
						if (result != null)
						{
							foreach (KeyValuePair<string, string> pair in result)
							{
								// A property that is already set is never overwritten by a header.
								if (!contextEx.LogProperties.ContainsKey(pair.Key))
								{
									contextEx.LogProperties.Add(pair.Key, pair.Value);
								}
							}
						}
					}
				}
			}

			return await base.SendAsync(request, cancellationToken);
		}

		/// <summary>
		/// Gets all desired headers from the current http request.
		/// </summary>
		/// <param name="request">The http request.</param>
		/// <param name="headers">The names of the headers to get from request.</param>
		/// <returns>Returns a collection of key/value pairs. Every pair is one http header from the current request.</returns>
		private IEnumerable<KeyValuePair<string, string>> GetHeadersFromRequest(HttpRequestMessage request, string[] headers)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			if (headers == null)
			{
				throw new ArgumentNullException(nameof(headers));
			}

			IList<KeyValuePair<string, string>> headerList = new List<KeyValuePair<string, string>>();
			foreach (var header in headers)
			{
				if (request.Headers.Contains(header) && !blackList.Contains(header.ToLower()))
				{
					// Only the first value of a repeated header is kept.
					headerList.Add(new KeyValuePair<string, string>(header, request.Headers.GetValues(header).First()));
				}
			}

			return headerList;
		}
	}
}
