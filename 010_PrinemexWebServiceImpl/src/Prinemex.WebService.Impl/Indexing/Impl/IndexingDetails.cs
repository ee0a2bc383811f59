using System.Runtime.Serialization;

namespace Prinemex.WebService.Indexing.Impl
{
    /// <summary>
    /// Serializable information about indexing.
    /// </summary>
    [DataContract]
    public class IndexingDetails : IIndexingDetails
    {
        /// <summary>
        /// Gets or sets a value indicating whether an index event is required.
        /// </summary>
        /// <value>
        ///   <c>true</c> if an index event is required; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IndexEventRequired { get; set; }
    }
}
