/*
 * Sort direction; Ascending is 0, so an unset field reads as Ascending.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Search
{
    [DataContract]
    public enum SortDirection
    {
        [EnumMember]
        Ascending = 0,
        [EnumMember]
        Descending = 1
    }
}
