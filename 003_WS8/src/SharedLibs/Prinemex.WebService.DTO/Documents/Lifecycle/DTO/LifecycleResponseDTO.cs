/*
 * Pairs two LifecycleParameterDTO sets, Archived and Editable, for one owner in a lifecycle reply.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Documents.Lifecycle.DTO
{
    [DataContract]
    public class LifecycleResponseDTO
    {
        [DataMember]
        [Required]
        public LifecycleParameterDTO Archived { get; set; }

        [DataMember]
        [Required]
        public LifecycleParameterDTO Editable { get; set; }

        #region Constructors and Destructors

        /// <summary>
        /// Because both sets are created here, a new LifecycleResponseContainerDTO already holds
        /// four parameter sets, two per part.
        /// </summary>
        public LifecycleResponseDTO()
        {
            Archived = new LifecycleParameterDTO();
            Editable = new LifecycleParameterDTO();
        }

        #endregion
    }
}
