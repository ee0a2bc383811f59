/*
 * Root of the identity chain: it carries only Name, which every derived identity also serializes.
 */
#region

using System.Runtime.Serialization;

#endregion

namespace Prinemex.WebService.Common.DTO
{
    [DataContract]
    public class NameIdentityDTO
    {
        #region Public Properties

        [DataMember]
        public string Name { get; set; }

        #endregion
    }
}
