// Stands in for GZipCompressor and DeflateCompressor of the Microsoft.AspNet.WebApi.MessageHandlers.Compression package,
// which no registry here serves. They compress with System.IO.Compression.
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Microsoft.AspNet.WebApi.MessageHandlers.Compression.Interfaces;

namespace Microsoft.AspNet.WebApi.MessageHandlers.Compression.Compressors
{
    /// <summary>Compresses through a System.IO.Compression stream.</summary>
    public abstract class BaseCompressor : ICompressor
    {
        /// <inheritdoc />
        public abstract string EncodingType { get; }

        /// <summary>A compressing stream that writes to <paramref name="destination"/> and leaves it open.</summary>
        protected abstract Stream CreateCompressionStream(Stream destination);

        /// <inheritdoc />
        public async Task Compress(Stream source, Stream destination)
        {
            using (var compressionStream = CreateCompressionStream(destination))
            {
                await source.CopyToAsync(compressionStream).ConfigureAwait(false);
                await compressionStream.FlushAsync().ConfigureAwait(false);
            }
        }
    }

    /// <summary>The "gzip" content coding.</summary>
    public class GZipCompressor : BaseCompressor
    {
        /// <inheritdoc />
        public override string EncodingType
        {
            get { return "gzip"; }
        }

        /// <inheritdoc />
        protected override Stream CreateCompressionStream(Stream destination)
        {
            return new GZipStream(destination, CompressionMode.Compress, true);
        }
    }

    /// <summary>The "deflate" content coding.</summary>
    public class DeflateCompressor : BaseCompressor
    {
        /// <inheritdoc />
        public override string EncodingType
        {
            get { return "deflate"; }
        }

        /// <inheritdoc />
        protected override Stream CreateCompressionStream(Stream destination)
        {
            return new DeflateStream(destination, CompressionMode.Compress, true);
        }
    }
}
