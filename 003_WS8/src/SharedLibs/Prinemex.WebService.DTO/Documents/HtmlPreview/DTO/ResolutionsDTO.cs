/*
 * Width and Height pair, used as HtmlPreviewDTO.Resolution; as ints, both default to zero when not
 * set.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Documents.HtmlPreview.DTO
{
    [DataContract]
    public class ResolutionDTO
    {
        [DataMember]
        [Required]
        public int Width { get; set; }

        [DataMember]
        [Required]
        public int Height { get; set; }
    }
}
