using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Search.Controllers.Search;

namespace Prinemex.WebService.Search.DTO
{
    /// <summary>
    /// Defines one search condition
    /// </summary>
    [DataContract]
    public class SearchConditionDTO
    {
        /// <summary>
        /// Name of index column (<see cref="SearchAttributeForeignKeys.Column"/> and <see cref="SearchAttributeSystemColumns.Column"/>).
        /// </summary>
        /// <example>
        /// For static type system column search page the index column has to be IDENT_ID (system columns name and column name are identical)
        /// condition.Value = <see cref="SearchAttributeSystemColumns.IndexId"/>
        /// For static type foreign key the column could be JNLEINTR (defined as column in FixedAttrKeysAttributes.Column, rsp.: in FixedAttrKeysAttributes.AttributeName, a pseudo attribute name can be used, too)
        /// condition.Value = <see cref="SearchAttributeForeignKeys.Credat"/>
        /// </example>
        [DataMember]
        public String Column { get; set; }

	    /// <summary>
        /// prinemex attribute name (inclusive the type specific prefix))
        /// </summary>
        /// <example>
        ///  A DocID index column has the name 'IDENT_KEY_DocID'
        ///  condition.Name = 'IDENT_KEY_DocID'
        /// </example>
        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// Canonical named attribute value, if conversion is necessary (<see cref="SearchAttributeForeignKeys.Credat"/>)
        /// </summary>
        [DataMember]
        public Object Value { get; set; }

        #region Search Condition items
        /// <summary>
        /// Comparator for condition
        /// </summary>
        [DataMember]
        [Required()]
        public SearchOperator SearchOperator { get; set; }

        /// <summary>
        /// use this elements for the in operators.
        /// </summary>
        [DataMember]
        public Collection<IdLocationNameEntityIdentityDTO> SubItems { get; set; }
        #endregion

        /// <summary>
        /// Automatically add wildcards to the searched value
        /// </summary>
        [DataMember]
        public Boolean AutoWildcards { get; set; }

        /// <summary>
        /// Relation of this condition with the next one (or parents brackets)
        /// </summary>
        [DataMember]
        public SearchRelation SearchRelation { get; set; }

        /// <summary>
        /// Number of opened brackets prior this search condition - must be less than 10
        /// </summary>
        [DataMember]
        public Int32 LeftBrackets { get; set; }

        /// <summary>
        /// Number of closed brackets after this condition - must be less than 10
        /// </summary>
        [DataMember]
        public Int32 RightBrackets { get; set; }

        /// <summary>
        /// Is the value searched case sensitive, this does not effect the column part of the search condition
        /// </summary>
        [DataMember]
        public Boolean CaseSensitive { get; set; }
    }


}
