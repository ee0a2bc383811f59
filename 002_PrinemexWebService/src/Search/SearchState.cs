/*
 * Search progress values 0 to 3 with aliases. The alias Synchronous here is Extracting (3), while
 * SearchMode.Synchronous is 1, so the two enums do not map onto each other by name.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Search
{
    [DataContract]
    public enum SearchState
    {
        [EnumMember]
        Searching = 0,
        [EnumMember]
        Finished = 1,
        [EnumMember]
        Error = 2,
        [EnumMember]
        Extracting = 3,

        New = Searching,
        Pending = Searching,
        Initializing = Searching,
        Ready = Finished,
        Failed = Error,
        Synchronous = Extracting
    }
}
