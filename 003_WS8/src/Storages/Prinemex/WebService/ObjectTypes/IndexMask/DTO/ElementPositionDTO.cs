using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Describes the x-y-position within one a mask page
    /// </summary>
    [DataContract]
    public class ElementPositionDTO
    {
        /// <summary>
        /// The distance to the left edge of the mask page
        /// </summary>
        [DataMember]
        [Required()]
        public Int32 X { get; set; }

        /// <summary>
        /// The distance to the upper edge of the mask page
        /// </summary>
        [DataMember]
        [Required()]
        public Int32 Y { get; set; }
    }
}
