/*
 * Flags enum for how a search runs, whose bits combine; for example Asynchronous | NoCount |
 * NoCache = 2 + 8 + 4 = 14. The Query and lower-case aliases lack [EnumMember] and share values
 * with the serialized names.
 */
using System;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Search
{
    [Flags]
    [DataContract]
    public enum SearchMode
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Synchronous = 1,
        [EnumMember]
        Asynchronous = 2,
        [EnumMember]
        NoCache = 4,
        [EnumMember]
        NoCount = 8,
        [EnumMember]
        exactResultCount = 16,

        Query = Synchronous,
        synchronous = Synchronous,
        AsyncQuery = Asynchronous,
        asynchronous = Asynchronous
    }
}
