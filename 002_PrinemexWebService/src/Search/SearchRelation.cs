/*
 * How a condition connects to others: And, Or, GroupBy or Having, with None an alias of Undefined
 * (0).
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Search
{
    [DataContract]
    public enum SearchRelation
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        And = 1,
        [EnumMember]
        Or = 2,
        [EnumMember]
        GroupBy = 3,
        [EnumMember]
        Having = 4,

        None = Undefined
    }
}
