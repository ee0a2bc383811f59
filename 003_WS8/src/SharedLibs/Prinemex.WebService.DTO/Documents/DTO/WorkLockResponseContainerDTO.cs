/*
 * Reply to a document work lock, carrying a document identity in Item on top of
 * ResponseContainerDTO. Its empty constructor leaves Item null until it is set.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Documents.DTO
{
    [DataContract]
    public class WorkLockResponseContainerDTO : ResponseContainerDTO
    {
        #region Constructors and Destructors

        public WorkLockResponseContainerDTO()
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
