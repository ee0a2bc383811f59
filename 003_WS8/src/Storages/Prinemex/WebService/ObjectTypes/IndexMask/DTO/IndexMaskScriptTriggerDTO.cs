using System;

using System.Runtime.Serialization;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Event
    /// </summary>
    [DataContract]
    public class IndexMaskScriptTriggerDTO
    {
        /// <summary>
        /// Onblur event for page and page element, is false for invisible element
        /// </summary>
        [DataMember]
        public Boolean OnBlur { get; set; }

        /// <summary>
        /// Onfocus event for page and page element, is false for invisible element
        /// </summary>
        [DataMember]
        public Boolean OnFocus { get; set; }

        /// <summary>
        /// Onchange event for every code and meta, false for normal fields, is false for invisible element
        /// </summary>
        [DataMember]
        public Boolean OnChange { get; set; }


        /// <summary>
        /// Not currently in use.
        /// </summary>
        [DataMember]
        public Boolean OnClick { get; set; }
    }
}
