using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;

namespace Prinemex.WebService.WebAPI.ExceptionHandling
{
    /// <summary>
    /// An ActionResult to return for error requests.
    /// </summary>
    public class WebServiceErrorResult : IHttpActionResult
    {
        /// <summary>
        /// Gets or sets the Request.
        /// </summary>
        public HttpRequestMessage Request { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// The async execution task.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The async task with the http response message.</returns>
        public Task<HttpResponseMessage> ExecuteAsync(CancellationToken cancellationToken)
        {
            // The status is always 500. Content is sent as plain text with the request attached.
            return Task.FromResult(new HttpResponseMessage(HttpStatusCode.InternalServerError)
            {
                Content = new StringContent(this.Content),
                RequestMessage = this.Request
            });
        }
    }
}
