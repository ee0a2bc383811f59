using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Prinemex.WebService.WebAPI.Response
{
    /// <summary>
    /// Sets the caching headers of a response that no <see cref="Caching.CacheControlAttribute"/> has set:
    /// <c>Cache-Control: no-cache</c> and <c>Pragma: no-cache</c>, so that clients and proxies revalidate every
    /// answer of the service (with the ETag of the caching handler) instead of reusing a stored one.
    /// </summary>
    public class ResponseHeaderHandler : DelegatingHandler
    {
        /// <summary>
        /// Sends the request to the inner handler and completes the headers of its response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The response.</returns>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            HttpResponseMessage response = await base.SendAsync(request, cancellationToken);

            if (response != null && response.Headers.CacheControl == null)
            {
                response.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true };
                response.Headers.Pragma.Add(new NameValueHeaderValue("no-cache"));
            }

            return response;
        }
    }
}
