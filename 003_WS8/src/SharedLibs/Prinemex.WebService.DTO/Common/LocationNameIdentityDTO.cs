/*
 * Adds Location to the inherited Name; both the Id-carrying identity and the new-item identity
 * derive from it.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace Prinemex.WebService.Common.DTO
{
    [DataContract]
    public class LocationNameIdentityDTO : NameIdentityDTO
    {
        #region Public Properties

        [DataMember]
        public string Location { get; set; }

        #endregion
    }
}
