/*
 * Serializable data contract that reports the server's current time and web service version.
 */
using System;

using System.Runtime.Serialization;

namespace Prinemex.WebService.SystemDetails.Impl
{
    [DataContract]
    public class SystemDetails : ISystemDetails
    {
        [DataMember]
        public DateTime SystemDateTime { get; set; }

        [DataMember]
        public string WebserviceVersion { get; set; }
    }
}
