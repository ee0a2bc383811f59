/*
 * Authentication modes as bit flags, so one value can carry several, e.g. Basic | Token = 3;
 * Undefined (0) means none.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Authentication.DTO
{
    [DataContract]
    [Flags]
    public enum AuthenticationModesDTO
    {
        [EnumMember]
        Undefined = 0,
        [EnumMember]
        Basic = 1 << 0,
        [EnumMember]
        Token = 1 << 1,
        [EnumMember]
        Windows = 1 << 2,
        [EnumMember]
        Anonymous = 1 << 3,
    }
}
