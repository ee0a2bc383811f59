/*
 * Adds the supported authentication modes to the SystemDetails2 contract as one more data member.
 */
using System.Runtime.Serialization;

using Prinemex.WebService.Authentication;

namespace Prinemex.WebService.SystemDetails.Impl
{
    [DataContract]
    public class SystemDetails3 : SystemDetails2, ISystemDetails3
    {
        [DataMember]
        public EAuthenticationModes AuthenticationModes { get; set; }
    }
}
