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
        NoCount = 8
    }
}
