/*
 * Response envelopes for token handling: one returns an issued token string, and the other returns
 * whether a token is valid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.DTO.Authentication.JwtAuthentication
{
    [DataContract]
    public class JwtResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public String Token { get; set; }
    }

    [DataContract]
    public class JwtValidationResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public Boolean IsValid { get; set; }
    }
}
