using System;
using System.Collections.ObjectModel;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.ObjectTypes.DTO
{
    /// <summary>
    /// A template for a request to obtain document indexes etc.
    /// </summary>
    [DataContract]
    public class GetObjectTypeDTO
    {
        /// <summary>
        /// This member must always be filled
        /// </summary>
        [DataMember]
        [Required()]
        public ObjectTypeIdentityDTO Item { get; set; }
        

        /// <summary>
        /// Optional filters to be used to reduce the result size.
        /// </summary>
        [DataMember]
        public WSAttributeFlags AttributeFlags { get; set; }


        /// <summary>
        /// Optional filter to request only items with the given rights
        /// </summary>
        [DataMember]
        public ObjectTypeRightsFlagsDTO RightsFlags { get; set; }


        /// <summary>
        /// Canonic value of the requested information
        /// </summary>
        [DataMember]
        public Collection<String> Values { get; set; } 
    }
}
