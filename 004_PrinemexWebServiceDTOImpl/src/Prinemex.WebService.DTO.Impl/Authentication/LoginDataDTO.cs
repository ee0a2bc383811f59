/*
 * Adds a serialized password data member to the user identity DTO.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.Authentication.DTO.Impl
{
    [DataContract]
    public class LoginDataDTO : UserIdentityDTO
    {
        [DataMember]
        public string Password { get; set; }
    }
}
