using System.Runtime.Serialization;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Authentication.JwtAuthentication;

namespace Prinemex.WebService.Impl.Authentication.JwtAuthentication
{

    /// <summary>
    /// Token request impl of the <see cref="ITokenRequestIdentity"/> interface.
    /// </summary>
    [DataContract]
    public class TokenRequestIdentity : UserIdentity, ITokenRequestIdentity
    {
        /// <summary>
        /// Gets the object containing the data describing the password.
        /// </summary>
        [DataMember]
        public string Password { get; set; }
    }
}
