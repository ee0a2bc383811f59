/*
 * Extends the system details contract with the server's default domain.
 */
using System.Runtime.Serialization;

namespace Prinemex.WebService.SystemDetails.Impl
{
    [DataContract]
    public class SystemDetails2 : SystemDetails, ISystemDetails2
    {
        [DataMember]
        public string DefaultDomain { get; set; }
    }
}
