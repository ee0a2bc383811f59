using System.Collections.ObjectModel;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Search.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Response containing the index mask data
    /// </summary>
    [DataContract]
    public class IndexMaskDataResponseContainerDTO : ResponseContainerDTO
    {
        /// <summary>
        /// Tab pages of the index mask
        /// </summary>
        [DataMember]
        [Required()]
        public Collection<IndexMaskTabPageDTO> TabPages { get; set; }
    }
}
