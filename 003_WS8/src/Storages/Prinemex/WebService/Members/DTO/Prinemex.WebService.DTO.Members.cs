/*
 * Kinds of member, with Undefined (0) as the value of an unset field.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Members.DTO
{
    [DataContract]
    public enum MemberTypesDTO
    {
        [EnumMember]
        Undefined,
        [EnumMember]
        User,
        [EnumMember]
        Group
    }
}
