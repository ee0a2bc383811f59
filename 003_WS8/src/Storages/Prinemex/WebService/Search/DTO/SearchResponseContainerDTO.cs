using System;
using System.Collections.ObjectModel;
using System.Linq;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.Search.DTO
{
    /// <summary>
    /// A container for requested search result items and/or meta information.
    /// </summary>
    [DataContract]
    public class SearchResponseContainerDTO: ResponseContainerDTO
    {
        /// <summary>
        /// Actual SearchState
        /// </summary>
        [DataMember]
        [Required()]
        public SearchState State { get; set; }

        /// <summary>
        /// Id of the search result, get items from /SearchResult
        /// </summary>
        [DataMember]
        [Required()]
        public Guid ResultId { get; set; }


        /// <summary>
        /// Delivered items
        /// </summary>
        [DataMember]
        [Required()]
        public Collection<ItemResponseDTO> Result { get; set; }

        /// <summary>
        /// Actual item count, including uncollected items in background.
        /// </summary>
        [DataMember]
        [Required()]
        public Int64 Count { get; set; }

        /// <summary>
        /// <example>
        /// The routine collected 40000 results. 
        /// Obviously a lot of items still uncollected. 
        /// This information is to prepare the client to request more result later. 
        /// The SearchState will tell the client, when the results are completely available.
        /// </example>
        /// </summary>
        [DataMember]
        [Required()]
        public Boolean HasMoreResults { get; set; }
    }
}
