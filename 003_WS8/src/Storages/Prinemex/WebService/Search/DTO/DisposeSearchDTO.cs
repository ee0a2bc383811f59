using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Prinemex.WebService.Search.DTO
{

    /// <summary>
    /// A DTO to finalize the search result.
    /// </summary>
    [DataContract]
    public class DisposeSearchDTO
    {
        /// <summary>
        /// Searchresult id to be disposed
        /// </summary>
        [DataMember]
        [Required()]
        public Guid ResultId { get; set; }
    }
}
