using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Search.DTO;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Request to get the index mask data of an object type
    /// </summary>
    [DataContract]
    public class GetIndexMaskDataDTO
    {
        /// <summary>
        /// Required by prinemex document type
        /// </summary>
        [DataMember]
        [Required()]
        public ObjectTypeIdentityDTO Item { get; set; }

        /// <summary>
        /// Transfer special indexes only
        /// </summary>
        [DataMember]
        public EIndexMaskModesDTO IndexMaskMode { get; set; }
    }
}
