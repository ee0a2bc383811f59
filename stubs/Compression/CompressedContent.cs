// Stands in for CompressedContent of the Microsoft.AspNet.WebApi.MessageHandlers.Compression package, which no registry
// here serves: HTTP content that is another content compressed by an ICompressor, with Content-Encoding set.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNet.WebApi.MessageHandlers.Compression.Interfaces;

namespace Microsoft.AspNet.WebApi.MessageHandlers.Compression.Models
{
    /// <summary>The compressed form of an HTTP content.</summary>
    public class CompressedContent : HttpContent
    {
        private readonly HttpContent _originalContent;
        private readonly ICompressor _compressor;

        /// <summary>
        /// Wraps <paramref name="content"/>: same headers (but no Content-Length, which changes), plus
        /// Content-Encoding = the compressor's encoding type.
        /// </summary>
        public CompressedContent(HttpContent content, ICompressor compressor)
        {
            if (content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }
            if (compressor == null)
            {
                throw new ArgumentNullException(nameof(compressor));
            }

            _originalContent = content;
            _compressor = compressor;

            foreach (var header in content.Headers)
            {
                if (string.Equals(header.Key, "Content-Length", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            Headers.ContentEncoding.Add(compressor.EncodingType);
        }

        /// <inheritdoc />
        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            using (var source = await _originalContent.ReadAsStreamAsync().ConfigureAwait(false))
            {
                await _compressor.Compress(source, stream).ConfigureAwait(false);
            }
        }

        /// <inheritdoc />
        protected override bool TryComputeLength(out long length)
        {
            length = -1;
            return false;
        }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _originalContent.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
