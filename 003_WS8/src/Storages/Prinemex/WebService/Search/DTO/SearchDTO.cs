using System;
using System.Collections.ObjectModel;
using Prinemex.WebService.Search.Controllers.Search;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;


namespace Prinemex.WebService.Search.DTO
{
    /// <summary>
    /// A search request to start optionally a prinemex search.
    /// A search can be resulted in PublicResults (not user owned) and Results (owned by each user).
    /// 
    /// </summary>
    [DataContract]
    public class SearchDTO
    {

        /// <summary>
        /// The search mode
        /// </summary>
        [DataMember]
        [Required()]
        public SearchMode Mode { get; set; }

        /// <summary>
        /// The entity type to search for
        /// </summary>
        [DataMember]
        [Required()]
        public BaseEntityDTO Entity { get; set; }

        /// <summary>
        /// filter conditions
        /// </summary>
        [DataMember()]
        [Required()]
        public Collection<SearchConditionDTO> Conditions { get; set; }

        /// <summary>
        /// Optional sort attribute and flag, each result will be sorted - even the precalculated.
        /// </summary>
        [DataMember]
        public SortConditionDTO Sorting { get; set; }

        /// <summary>
        /// DTO to select for large search results only these attributes to be returned
        /// </summary>
        [DataMember]
        public SearchAttributeFlagsDTO AttributeFlags { get; set; }

        /// <summary>
        /// If set the search result select the DISTINCT values of this search attributes 
        /// </summary>
        /// <example>
        /// you want to detect all document type with a special set of indexes.
        /// Such list consists any parameter with the following specification:
        /// - attribute based : ident_value_addr1, ident_value_city
        /// - address based   : ident_value_citycode => xtrnwincrxtrncomid.wpadr1, xtrnwincrxtrncomid.wpcity
        /// - document based  : ident_id, ident_docname, ident_key_customer_id, ...
        /// </example>
        [DataMember]
        public Collection<String> Values { get; set; }

        /// <summary>
        /// Limits the number of rows, keep this amount small for large table searches!
        /// </summary>
        [DataMember]
        public Int32 Limit { get; set; }
    }
}
