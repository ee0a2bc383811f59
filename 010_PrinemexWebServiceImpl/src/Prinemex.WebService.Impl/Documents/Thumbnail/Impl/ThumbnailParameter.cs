using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;
using Unity;
using System.Runtime.Serialization;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Documents.Thumbnail.Impl
{
    /// <summary>
    /// Represents the serializable parameter for the thumbnail operation.
    /// </summary>
    [DataContract]
    public class ThumbnailParameter : IThumbnailParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailParameter"/> class.
        /// </summary>
        [InjectionConstructor]
        public ThumbnailParameter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ThumbnailParameter"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public ThumbnailParameter(IWSObjectIdentity document) : this()
        {
            // A document that is not a WSObjectIdentity leaves Item null instead of throwing,
            // because the as-cast yields null.
            Item = document as WSObjectIdentity;
        }

        /// <summary>
        /// Gets or sets the identity of the corresponding object for which the operation is performed.
        /// </summary>
        [DataMember]
        public WSObjectIdentity Item { get; set; }
        /// <summary>
        /// Both properties share one value. Setting it through IItemParameter with any other
        /// IWSObjectIdentity implementation stores null.
        /// </summary>
        [DataMember]
        IWSObjectIdentity IItemParameter.Item
        {
            get { return Item; }
            set { Item = value as WSObjectIdentity; }
        }
    }
}
