/*
 * Sends new rights for one directory: the directory in Item, the rights on the directory itself,
 * and inheritable rights for documents and directories. It uses request-side rights types rather
 * than the response-side ones found in DirectoryRightsResponseContainerDTO.
 */
#region

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Rights.DTO;

#endregion

namespace Prinemex.WebService.Directories.DTO
{
    [DataContract]
    public class UpdateDirectoryRightsDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        [DataMember]
        [Required]
        public Collection<DirectoryMemberRightsRequestDTO> DirectoryRights { get; set; }

        [DataMember]
        [Required]
        public Collection<InheritableFileMemberRightsRequestDTO> InheritableDocumentRights { get; set; }

        [DataMember]
        [Required]
        public Collection<InheritableDirectoryMemberRightsRequestDTO> InheritableDirectoryRights { get; set; }

        #region Constructors and Destructors

        /// <summary>
        /// Unlike in the reply container, Item is not created here, so it stays null until the
        /// caller sets it. The three collections start empty, so callers can add entries straight
        /// away.
        /// </summary>
        public UpdateDirectoryRightsDTO()
        {
            DirectoryRights = new Collection<DirectoryMemberRightsRequestDTO>();
            InheritableDocumentRights = new Collection<InheritableFileMemberRightsRequestDTO>();
            InheritableDirectoryRights = new Collection<InheritableDirectoryMemberRightsRequestDTO>();
        }

        #endregion
    }
}
