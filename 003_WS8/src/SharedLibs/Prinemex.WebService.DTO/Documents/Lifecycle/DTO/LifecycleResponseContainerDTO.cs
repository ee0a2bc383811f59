/*
 * Reply with lifecycle settings for the document and for its object type, each as a
 * LifecycleResponseDTO; only Document is Required.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Documents.Lifecycle.DTO
{
    [DataContract]
    public class LifecycleResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public LifecycleResponseDTO Document { get; set; }

        [DataMember]
        public LifecycleResponseDTO ObjectType { get; set; }

        /// <summary>
        /// Both parts are created up front, so ObjectType is present even when no object type
        /// settings are filled in.
        /// </summary>
        public LifecycleResponseContainerDTO()
        {
            Document = new LifecycleResponseDTO();
            ObjectType = new LifecycleResponseDTO();
        }
    }
}
