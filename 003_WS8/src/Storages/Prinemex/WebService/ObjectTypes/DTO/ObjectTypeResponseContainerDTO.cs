using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.ObjectTypes.DTO
{
    /// <summary>
    /// A container for the object type of interest
    /// </summary>
    [DataContract]
    public class ObjectTypeResponseContainerDTO : ResponseContainerDTO
    {
        /// <summary>
        /// The found object type
        /// </summary>
        [DataMember]
        [Required()]
        public ObjectTypeResponseDTO Item { get; set; }
    }
}
