/*
 * Sends new rights for one document: Item names it and DocumentRights lists request-side rights
 * entries. There are no inheritable rights for documents.
 */
#region

using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Rights.DTO;

#endregion

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class UpdateDocumentRightsDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        [DataMember]
        [Required]
        public Collection<FileMemberRightsRequestDTO> DocumentRights { get; set; }

        #region Constructors and Destructors

        /// <summary>
        /// Only DocumentRights is created here; Item stays null until the caller sets it.
        /// </summary>
        public UpdateDocumentRightsDTO()
        {
            DocumentRights = new Collection<FileMemberRightsRequestDTO>();
        }

        #endregion
    }
}
