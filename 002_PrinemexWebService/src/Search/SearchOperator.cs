/*
 * Operators for a search condition, serialized as the data-contract values 0 through 25, followed
 * by alias names without [EnumMember] that reuse those numbers. The values are sequential, not bit
 * flags, so they cannot be combined: Equal | NotEqual is 1 | 2 = 3, which is Lesser. Undefined is
 * 0, the value of an unset field.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Search
{
    [DataContract]
    public enum SearchOperator
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Equal = 1,
        [EnumMember]
        NotEqual = 2,
        [EnumMember]
        Lesser = 3,
        [EnumMember]
        Greater = 4,
        [EnumMember]
        LesserEqual = 5,
        [EnumMember]
        GreaterEqual = 6,
        [EnumMember]
        StringLike = 7,
        [EnumMember]
        BitSet = 8,
        [EnumMember]
        BitNotSet = 9,
        [EnumMember]
        In = 10,
        [EnumMember]
        NotIn = 11,
        [EnumMember]
        Exists = 12,
        [EnumMember]
        NotExists = 13,
        [EnumMember]
        StringNotLike = 14,
        [EnumMember]
        InSubTree = 15,
        [EnumMember]
        NotInSubTree = 16,
        [EnumMember]
        SetExactMatch = 17,
        [EnumMember]
        NotSetExactMatch = 18,
        [EnumMember]
        SetMatchesAny = 19,
        [EnumMember]
        NotSetMatchesAny = 20,
        [EnumMember]
        SetMatchesAll = 21,
        [EnumMember]
        NotSetMatchesAll = 22,
        [EnumMember]
        FulltextSpecial = 23,
        [EnumMember]
        Between = 24,
        [EnumMember]
        BetweenEqual = 25,

        /// <summary>
        /// Each alias is the same number as its base value, so a switch with case labels on both an
        /// alias and its base will not compile; for example Contains is SetMatchesAny (19), and
        /// LikeCaseSensitive is just StringLike (7), not a separate operator.
        /// </summary>
        EqualTo = Equal,
        NotEqualTo = NotEqual,
        LessThan = Lesser,
        GreaterThan = Greater,
        LessThanOrEqualTo = LesserEqual,
        GreaterThanOrEqualTo = GreaterEqual,
        LikeCaseSensitive = StringLike,
        NotLikeCaseSensitive = StringNotLike,
        InArray = In,
        NotInArray = NotIn,
        Contains = SetMatchesAny,
        NotContains = NotSetMatchesAny,
        ContainsAll = SetMatchesAll,
        NotContainsAll = NotSetMatchesAll,
        Range = BetweenEqual,
        RangeExclusive = Between
    }
}
