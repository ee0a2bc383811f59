using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.ObjectTypes.DTO
{
    /// <summary>
    /// Base class for a fully identifiable object type using the prinemex ident
    /// </summary>
    [DataContract]
    public class ObjectTypeFullIdentityDTO : IdNameIdentityDTO
    {
        /// <summary>
        /// Object type specific identifier
        /// </summary>
        [DataMember]
        [Required()]
        public ObjectTypeEntityDTO Entity { get; set; }
    }
}
