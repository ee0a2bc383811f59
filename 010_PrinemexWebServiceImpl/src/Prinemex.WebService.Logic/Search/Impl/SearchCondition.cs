/*
 * Data contract describing one search criterion: column and name, a value of any type, an
 * operator, a relation, and left and right bracket counts. SubItems and AutoWildcards lack
 * DataMember, so data contract serialization does not carry them. FulltextSearchHelper replaces
 * Value with the parsed string and may overwrite SearchOperator.
 */
using Prinemex.WebService;
using Prinemex.WebService.Objects;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Prinemex.WebService.Impl;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;

namespace Prinemex.WebService.Search.Impl
{
    [DataContract]
    public class SearchCondition : ISearchCondition
    {
        public SearchCondition()
        {

        }

        [DataMember]
        public string Column
        {
            get; set;
        }

        [DataMember]
        public string Name
        {
            get; set;
        }

        [DataMember]
        public object Value
        {
            get; set;
        }

        [DataMember]
        public SearchOperator SearchOperator
        {
            get; set;
        }

        public Collection<IWSObjectIdentity> SubItems
        {
            get; set;
        }

        public bool AutoWildcards
        {
            get; set;
        }

        [DataMember]
        public SearchRelation SearchRelation
        {
            get; set;
        }

        [DataMember]
        public int LeftBrackets
        {
            get; set;
        }

        [DataMember]
        public int RightBrackets
        {
            get; set;
        }
    }
}
