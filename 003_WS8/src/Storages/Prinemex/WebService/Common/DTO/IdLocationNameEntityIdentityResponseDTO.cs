using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Common.DTO
{
    /// <summary>
    /// A prinemex storage element item data transfer object response container
    /// </summary>
    [DataContract]
    public class IdLocationNameEntityIdentityResponseDTO : IdLocationNameIdentityResponseDTO
    {
        /// <summary>
        /// Prinemex base type - enumeration/internal numerical value
        /// </summary>
        [DataMember]
        [Required()]
        public BaseEntityDTO Entity { get; set; }
    }
}
