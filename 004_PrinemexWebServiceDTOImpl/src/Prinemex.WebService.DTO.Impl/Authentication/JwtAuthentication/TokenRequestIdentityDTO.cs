/*
 * Adds a serialized password to the user identity DTO for token requests.
 */
using System.Runtime.Serialization;
using Prinemex.WebService.Authentication.DTO.Impl;

namespace Prinemex.WebService.DTO.Impl.Authentication.JwtAuthentication
{
    [DataContract]
    public class TokenRequestIdentityDTO : UserIdentityDTO
    {
        [DataMember]
        public string Password { get; set; }
    }
}
