/*
 * Wraps a single IdLocationNameIdentityDTO as Item, and is the base that the document and history
 * item containers extend.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace Prinemex.WebService.Common.DTO
{
    [DataContract]
    public class ItemContainerDTO
    {
        #region Public Properties

        [DataMember]
        public IdLocationNameIdentityDTO Item { get; set; }

        #endregion
    }
}
