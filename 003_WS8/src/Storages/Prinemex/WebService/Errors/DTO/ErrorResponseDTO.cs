using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.Errors.DTO
{
    /// <summary>
    /// Transportable error descriptor
    /// </summary>
    [DataContract]
    public class ErrorResponseDTO
    {
        /// <summary>
        /// The item the error refers to
        /// </summary>
        [DataMember]
        public IdLocationNameEntityIdentityDTO Item { get; set; }

        /// <summary>
        /// Less generic error description
        /// </summary>
        [DataMember]
        public String Message { get; set; }

        /// <summary>
        /// Errorcode from WSExceptions class will be mapped to a http stats code
        /// </summary>
        [DataMember]
        [Required()]
        public Int32 ErrorCode { get; set; }
    }
}
