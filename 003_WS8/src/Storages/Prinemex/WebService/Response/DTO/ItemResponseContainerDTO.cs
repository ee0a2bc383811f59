using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.Response.DTO
{
    /// <summary>
    /// A container
    /// </summary>
    [DataContract]
    public class ItemResponseContainerDTO : ResponseContainerDTO
    {
        /// <summary>
        /// The item for a request
        /// </summary>
        [DataMember]
        [Required()]
        public ItemResponseDTO Item { get; set; }
    }
}
