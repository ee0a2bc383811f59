using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;


using Prinemex.WebService.Errors.DTO;

namespace Prinemex.WebService.Response.DTO
{
    /// <summary>
    /// A container for any information needed in the responses to the client
    /// </summary>
    [DataContract]
    public class ResponseContainerDTO
    {
        /// <summary>
        /// This member will be filled, if only one error occurres - deprecated, don't use this error information member
        /// </summary>
        [DataMember]
        public ErrorResponseDTO Error { get; set; }

        /// <summary>
        /// This member will be filled, if only one or more errors occures during hte request/response operation
        /// </summary>
        [DataMember] 
        public Collection<ErrorResponseDTO> Errors { get; set; }

        /// <summary>
        /// Is true, if the member Error will be filled
        /// </summary>
        [DataMember]
        [Required()]
        public bool HasErrors { get; set; }
    }
}
