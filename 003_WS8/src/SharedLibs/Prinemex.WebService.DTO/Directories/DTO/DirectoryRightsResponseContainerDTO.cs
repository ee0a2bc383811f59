/*
 * Reply for a directory's rights. Item holds the directory's identity, DirectoryRights holds the
 * rights set on the directory itself, and two further collections hold inheritable rights, one for
 * documents and one for directories. It extends ResponseContainerDTO, so these members are sent
 * along with the base reply members.
 */
#region

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.Rights.DTO;

#endregion

namespace Prinemex.WebService.Directories.DTO
{
    [DataContract]
    public class DirectoryRightsResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameEntityIdentityResponseDTO Item { get; set; }

        [DataMember]
        [Required]
        public Collection<DirectoryMemberRightsResponseDTO> DirectoryRights { get; set; }

        [DataMember]
        [Required]
        public Collection<FileMemberRightsResponseDTO> InheritableDocumentRights { get; set; }

        [DataMember]
        [Required]
        public Collection<DirectoryMemberRightsResponseDTO> InheritableDirectoryRights { get; set; }

        #region Constructors and Destructors

        /// <summary>
        /// Every member is created up front, so code filling the reply can add to the collections
        /// and set Item fields without null checks. An empty collection then means no entries
        /// rather than a missing list.
        /// </summary>
        public DirectoryRightsResponseContainerDTO()
        {
            Item = new IdLocationNameEntityIdentityResponseDTO();
            DirectoryRights = new Collection<DirectoryMemberRightsResponseDTO>();
            InheritableDocumentRights = new Collection<FileMemberRightsResponseDTO>();
            InheritableDirectoryRights = new Collection<DirectoryMemberRightsResponseDTO>();
        }

        #endregion
    }
}
