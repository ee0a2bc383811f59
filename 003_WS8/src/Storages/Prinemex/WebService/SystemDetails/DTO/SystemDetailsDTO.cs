using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.SystemDetails.DTO
{
    /// <summary>
    /// Returns system details of the webservice host.
    /// </summary>
    [DataContract]
    public class SystemDetailsDTO
    
    {
        /// <summary>
        /// The local system's datetime
        /// </summary>
        [DataMember]
        [Required()]
        public DateTime SystemDateTime { get; set; }

        /// <summary>
        /// Webservice version
        /// </summary>
        [DataMember]
        [Required()]
        public string WebserviceVersion { get; set; }

        /// <summary>
        /// The defined default prinemex domain
        /// </summary>
        [DataMember]
        public string DefaultDomain { get; set; }
        
        /// <summary>
        /// The supported authentication modes
        /// </summary>
        [DataMember]
        public AuthenticationModesDTO AuthenticationModes { get; set; }
    }

    /// <summary>
    /// Returns the response container filled with <see cref="SystemDetailsDTO"/>.
    /// </summary>
    [DataContract]

    public class SystemDetailsResponseContainerDTO : ResponseContainerDTO
    {
        /// <summary>
        /// This is the details payload of the response. It is Required, but nothing creates it by
        /// default, so it stays null until assigned. A container built only to carry Errors
        /// serializes it as null.
        /// </summary>
        [DataMember]
        [Required()]
        public SystemDetailsDTO SystemDetails { get; set; }
    }
}
