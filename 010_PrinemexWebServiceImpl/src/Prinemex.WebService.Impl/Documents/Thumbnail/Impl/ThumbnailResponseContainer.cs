using System.IO;
using System.Runtime.Serialization;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Documents.Thumbnail.Impl
{
    /// <summary>
    /// Represents the serializable response container for thumbnail operations
    /// from where the thumbnail could be fetched.
    /// </summary>
    [DataContract]
    public class ThumbnailResponseContainer : ItemResponseContainer, IThumbnailResponseContainer
    {
        /// <summary>
        /// Gets or sets the content length.
        /// </summary>
        /// <value>
        /// The content length.
        /// </value>
        [DataMember]
        public long ContentLength { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail stream.
        /// </summary>
        /// <value>
        /// The thumbnail stream.
        /// </value>
        [DataMember]
        public Stream Stream { get; set; }
    }
}
