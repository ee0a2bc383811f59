// Stands in for ICompressor of the Microsoft.AspNet.WebApi.MessageHandlers.Compression package, which no registry here serves.
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.AspNet.WebApi.MessageHandlers.Compression.Interfaces
{
    /// <summary>A content coding (gzip, deflate) that compresses a stream.</summary>
    public interface ICompressor
    {
        /// <summary>The content coding's name as used in Accept-Encoding / Content-Encoding.</summary>
        string EncodingType { get; }

        /// <summary>Writes the compressed bytes of <paramref name="source"/> to <paramref name="destination"/> (left open).</summary>
        Task Compress(Stream source, Stream destination);
    }
}
