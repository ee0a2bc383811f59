/*
 * Requests moving the document in Item to Target, shaped like CopyDocumentDTO but using
 * MoveDocumentFlags. ResponseDetails is written with the Response namespace qualifier because that
 * namespace is not imported here.
 */
#region

using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class MoveDocumentDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }
        
        [DataMember]
        [Required]
        public IdLocationNameEntityIdentityDTO Target { get; set; }

        [DataMember]
        public MoveDocumentFlags Flags { get; set; }

        [DataMember]
        public Response.ResponseDetailsType ResponseDetails { get; set; }
    }
}
