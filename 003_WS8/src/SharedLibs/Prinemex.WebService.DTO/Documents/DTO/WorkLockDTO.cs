/*
 * Requests a work lock on the document in Item. ShouldDownload is an optional switch that defaults
 * to false.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class WorkLockDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        [DataMember]
        public bool ShouldDownload { get; set; }
    }
}
