/*
 * Reply with one document's rights: its identity in Item and its rights entries in DocumentRights.
 * Unlike the directory version, it has no inheritable rights.
 */
#region

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.Rights.DTO;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class DocumentRightsResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameEntityIdentityResponseDTO Item { get; set; }

        [DataMember]
        [Required]
        public Collection<FileMemberRightsResponseDTO> DocumentRights { get; set; }

        #region Constructors and Destructors

        /// <summary>
        /// Item and an empty DocumentRights are created here, so code can add rights entries to a
        /// fresh reply without null checks.
        /// </summary>
        public DocumentRightsResponseContainerDTO()
        {
            Item = new IdLocationNameEntityIdentityResponseDTO();
            DocumentRights = new Collection<FileMemberRightsResponseDTO>();
        }

        #endregion
    }
}
