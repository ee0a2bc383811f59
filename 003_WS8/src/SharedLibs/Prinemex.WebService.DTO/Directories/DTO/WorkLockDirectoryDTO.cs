/*
 * Names, through the Required Item, the single directory a work lock request is about; it has no
 * other options.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;

#endregion

namespace Prinemex.WebService.Directories.DTO
{
    [DataContract]
    public class WorkLockDirectoryDTO
    {
        #region Public Properties

        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        #endregion
    }
}
