using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Prinemex.WebService.Search.DTO
{
    /// <summary>
    /// Defines the sorting of a search result
    /// </summary>
    [DataContract]
    public class SortConditionDTO
    {
        /// <summary>
        /// prinemex name of the attribute where to search for - not db name
        /// </summary>
        [DataMember]
        [Required()]
        public String AttributeName { get; set; }

        /// <summary>
        /// Sort direction
        /// </summary>
        [DataMember]
        [Required()]
        public SortDirection Direction { get; set; }
        
    }
}
