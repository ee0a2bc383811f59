using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Contains the size of an element
    /// </summary>
    [DataContract]
    public class ElementSizeDTO
    {
        /// <summary>
        /// A width >= 0 will be acceptable
        /// </summary>
        [DataMember]
        [Required()]
        public Int32 Width { get; set; }

        /// <summary>
        /// A height >= 0 will be acceptable
        /// </summary>
        [DataMember]
        [Required()]
        public Int32 Height { get; set; }
    }
}
