/*
 * A message handler that compresses a response body after the rest of the pipeline has produced
 * it. CompressionConfig inserts it at position 0, so it sees each response after every later
 * handler has run. Compression happens only when the request carries a "compress" property that
 * converts to true and the first Accept-Encoding entry names the encoding of one of its
 * compressors; otherwise the response passes through unchanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Microsoft.AspNet.WebApi.MessageHandlers.Compression;
using Microsoft.AspNet.WebApi.MessageHandlers.Compression.Compressors;
using Microsoft.AspNet.WebApi.MessageHandlers.Compression.Interfaces;
using Microsoft.AspNet.WebApi.MessageHandlers.Compression.Models;

// http://aspnet.codeplex.com/wikipage?title=Web%20API%20Compression
// CompressionHandler.cs

namespace Prinemex.WebService.WebAPI.Compression
{
    /// <summary>
    /// The default CompressionHandler.
    /// </summary>
    public class CompressionHandler : DelegatingHandler
    {
        /// <summary>
        /// THe compressor list.
        /// </summary>
        private Collection<ICompressor> compressors;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompressionHandler"/> class.
        /// </summary>
        public CompressionHandler()
        {
            // Only these two compressors exist, so any other requested encoding leaves the body
            // uncompressed.
            this.compressors = new Collection<ICompressor>()
                                   {
                                       new GZipCompressor(),
                                       new DeflateCompressor()
                                   };
        }

        /// <summary>
        /// Send processing.
        /// </summary>
        /// <param name="request">The http request.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The http result.</returns>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // The inner handlers run first; compression works on the response they return.
            var response = await base.SendAsync(request, cancellationToken);
            // A response without a body has nothing to wrap.
            if (response.Content == null)
            {
                return response;
            }

            bool compress = false;
            // When the property is missing, compress stays false and nothing is compressed.
            if (request.Properties.ContainsKey("compress"))
            {
                // Convert.ToBoolean accepts a bool or the strings "true"/"false"; any other string
                // throws FormatException instead of being treated as false.
                compress = Convert.ToBoolean(request.Properties["compress"]);
            }

            if (compress)
            {
                if (request.Headers.AcceptEncoding != null)
                {
                    // Only the first entry is used, and quality values are ignored: "deflate,
                    // gzip" tries deflate only, even if gzip would match.
                    var acceptedEncoding = request.Headers.AcceptEncoding.FirstOrDefault();
                    if (acceptedEncoding != null)
                    {
                        // The encoding name is compared case-insensitively against each
                        // compressor's EncodingType.
                        var compressor = this.compressors
                            .FirstOrDefault(tempCompressor => tempCompressor.EncodingType
                            .Equals(acceptedEncoding.Value, StringComparison.InvariantCultureIgnoreCase));

                        if (compressor != null)
                        {
                            // The compressed content wraps the original rather than copying it.
                            response.Content = new CompressedContent(response.Content, compressor);
                        }
                    }
                }
            }

            return response;
        }
    }
}
