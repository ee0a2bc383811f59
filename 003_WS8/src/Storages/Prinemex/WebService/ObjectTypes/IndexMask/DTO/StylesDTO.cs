using System;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Style information of a mask page or element
    /// </summary>
    [DataContract]
    public class StylesDTO
    {
        /// <summary>
        /// Style for an attached image
        /// maybe deprecated, not in use
        /// </summary>
        [DataMember]
        public String BackgroundImage { get; set; }

        /// <summary>
        /// Background color of an element
        /// </summary>
        [DataMember]
        public String BackgroundColor { get; set; }

        /// <summary>
        /// Text color of an element
        /// </summary>
        [DataMember]
        public String TextColor { get; set; }
    }
}
