/*
 * Reply giving the Required PreviewUrl string on top of ItemResponseContainerDTO.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Documents.HtmlPreview.DTO
{
    [DataContract]
    public class HtmlPreviewResponseContainerDTO : ItemResponseContainerDTO
    {
        [DataMember]
        [Required]
        public string PreviewUrl { get; set; }
    }
}
