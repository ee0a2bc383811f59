/*
 * Four serialized data-contract values with aliases: Default and Detailed equal Always (0),
 * OnError is Failed (1) and OnSuccess is Succeeded (2).
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Response
{
    [DataContract]
    public enum ResponseDetailsType
    {
        [EnumMember]
        Always,
        [EnumMember]
        Failed,
        [EnumMember]
        Succeeded,
        [EnumMember]
        None,

        Default = Always,
        Detailed = Always,
        OnError = Failed,
        OnSuccess = Succeeded
    }
}
