/*
 * Reply to a directory work lock, carrying a directory identity in Item on top of
 * ResponseContainerDTO. The constructor is empty, so Item stays null until it is set, unlike
 * containers that create their members up front.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Directories.DTO
{
    [DataContract]
    public class WorkLockDirectoryResponseContainerDTO : ResponseContainerDTO
    {
        #region Constructors and Destructors

        public WorkLockDirectoryResponseContainerDTO()
        {

        }

        #endregion
        #region Public Properties

        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        #endregion
    }
}
