/*
 * Requests deletion of the document identified by the Required Item. Flags and ResponseDetails are
 * optional; when left unset, each holds its enum's zero value.
 */
#region

using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class DeleteDocumentDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        [DataMember]
        public DeleteDocumentFlags Flags { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
    }
}
