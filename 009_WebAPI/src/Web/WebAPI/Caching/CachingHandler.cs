/*
 * Adds ETag-based conditional GET support as an HTTP message handler. The handler first lets the
 * inner pipeline produce the response, then hashes its content with the injected generator and
 * attaches the hash as a strong ETag. If the request's first If-None-Match tag equals that hash,
 * the response becomes 304 Not Modified with no body. Only successful responses are tagged, only
 * while caching headers are enabled, and never when Cache-Control carries no-store, such as one
 * set by CacheControlAttribute inside the pipeline.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Prinemex.WebService.Caching;
using Prinemex.WebService.WebAPI.Common;
using Prinemex.WebService.WebAPI.Configuration;

namespace Prinemex.WebService.WebAPI.Caching
{
    /// <summary>
    /// Provides caching by setting an ETag on the response message.
    /// </summary>
    internal class CachingHandler : DelegatingHandler
    {
        /// <summary>
        /// Hash source for every response; the constructor guarantees it is non-null.
        /// </summary>
        private IDataHashTagGenerator _dataHashTagGenerator;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataHashTagGenerator">The IHasTagGenerator, e.g. MD5 implementation</param>
        internal CachingHandler(IDataHashTagGenerator dataHashTagGenerator)
        {
            _dataHashTagGenerator = dataHashTagGenerator ?? throw new ArgumentNullException("dataHashTagGenerator");
        }

        /// <summary>
        /// Sends the async.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The inner handlers and the action filters run first, so all later checks see the
            // finished response, including its Cache-Control header.
            HttpResponseMessage response = await base.SendAsync(request, cancellationToken);

            // Error responses such as 404 or 500 are returned untouched and get no ETag.
            if (!response.IsSuccessStatusCode)
            {
                return response;
            }

            // This is the same global switch that CacheControlAttribute reads.
            if (Global.WebAPIConfiguration.EnableCachingHeaders)
            {
                if ((response.Headers == null) || (response.Headers.CacheControl == null) || !response.Headers.CacheControl.NoStore)
                {
                    string dataHashTag = _dataHashTagGenerator.CreateHash(response.Content);
                    // The tag must be a quoted string, and false makes it strong; for example,
                    // hash abc123 gives the header ETag: "abc123".
                    EntityTagHeaderValue entityTag = new EntityTagHeaderValue("\"" + dataHashTag + "\"", false);
                    HttpHeaderValueCollection<EntityTagHeaderValue> valueCollection = request.Headers.IfNoneMatch;

                    // Only the first If-None-Match value is compared: for If-None-Match: "x",
                    // "abc123", the first tag "x" does not match and the full response is sent.
                    if (valueCollection != null && valueCollection.Count > 0 && 
                        valueCollection.First().Tag.Equals(entityTag.Tag, StringComparison.InvariantCulture))
                    {
                        response.StatusCode = System.Net.HttpStatusCode.NotModified;
                        // The content is dropped after it was already hashed, so the 304 carries
                        // no body.
                        response.Content = null;
                    }

                    // The ETag is set on both 200 and 304, so the client always gets the current
                    // tag back.
                    response.Headers.ETag = entityTag;
                    // Exposing the header lets cross-origin scripts read the ETag.
                    Common.Utils.TryAddHeaderValue(response.Headers, "Access-Control-Expose-Headers", new string[] { "ETag" });
                }
            }

            return response;
        }
    }
}
