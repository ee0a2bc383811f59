using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.I18N.DTO
{
    /// <summary>
    /// Base class for a fully identifiable object type using the prinemex ident and 
    /// translated techname to localization dependant display name.
    /// </summary>
    [DataContract]
    public class ObjectTypeFullIdentityI18NDTO : ObjectTypeFullIdentityDTO
    {
        /// <summary>
        /// Localized display name
        /// </summary>
        [DataMember]
        [Required()]
        public String DisplayName { get; set; }
    }
}
