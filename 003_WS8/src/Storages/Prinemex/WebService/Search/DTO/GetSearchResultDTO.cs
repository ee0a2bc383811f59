using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Prinemex.WebService.Search.DTO
{
    /// <summary>
    /// Data transfer object to get the search result.
    /// </summary>
    [DataContract]
    public class GetSearchResultDTO
    {
        /// <summary>
        /// Search id received by a POST to /Search
        /// </summary>
        [DataMember]
        [Required()]
        public Guid SearchId { get; set; }

        /// <summary>
        /// Amount of Result ressources to be delivered.
        /// </summary>
        /// <example>
        /// If you are searching for '*' your query could result in a large result set - set an amount to receive a reasonable set of informations.
        /// </example>
        [DataMember]
        [Required()]
        public Int32 Amount { get; set; }

        /// <summary>
        /// Start getting result at offset
        /// </summary>
        [DataMember]
        public Int32 Offset { get; set; }

        /// <summary>
        /// Dispose the search result automatically after the requested items have been delivered
        /// </summary>
        [DataMember]
        public Boolean DisposeResult { get; set; }
    }
}
