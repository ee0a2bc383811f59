/*
 * Extends the search condition data contract with a CaseSensitive data member, keeping every
 * inherited field.
 */
using Prinemex.WebService;
using Prinemex.WebService.Objects;
using System.Runtime.Serialization;
using Prinemex.WebService.Impl;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.Database;

namespace Prinemex.WebService.Search.Impl
{
    [DataContract]
    public class SearchCondition2 : SearchCondition, ISearchCondition2
    {
        public SearchCondition2()
        {
        }

        [DataMember]
        public bool CaseSensitive
        {
            get; set;
        }
    }
}
