/*
 * Adds a numeric Id to the Name and Location inherited from LocationNameIdentityDTO.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace Prinemex.WebService.Common.DTO
{
    [DataContract]
    public class IdLocationNameIdentityDTO : LocationNameIdentityDTO
    {
        #region Public Properties

        [DataMember]
        public long Id { get; set; }

        #endregion
    }
}
