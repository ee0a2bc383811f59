using System;
using System.Collections.ObjectModel;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Prinemex.WebService.ObjectTypes.IndexMask.DTO;

namespace Prinemex.WebService.ObjectTypes.IndexMask.DTO
{
    /// <summary>
    /// Describes one mask page
    /// </summary>
    [DataContract]
    public class IndexMaskTabPageDTO
    {
        /// <summary>
        /// Id, Name and Title are Required, but the constructor leaves them at 0 and null until the
        /// producer assigns them.
        /// </summary>
        public IndexMaskTabPageDTO()
            : base()
        {
            // Elements starts empty so elements can be added directly, and a page without elements
            // serializes an empty list. DataContractSerializer deserialization skips this
            // constructor, so an omitted Elements member stays null.
            this.Elements = new Collection<IndexMaskElementDTO>();
        }

        /// <summary>
        /// Identifier
        /// </summary>
        [DataMember]
        [Required()]
        public Int32 Id { get; set; }

        /// <summary>
        /// name
        /// </summary>
        [DataMember]
        [Required()]
        public String Name { get; set; }

        /// <summary>
        /// Title of the Mask page
        /// </summary>
        [DataMember]
        [Required()]
        public String Title { get; set; }

        /// <summary>
        /// Which event to be generated .js
        /// Not supported yet.
        /// </summary>
        [DataMember]
        public IndexMaskScriptTriggerDTO ScriptTrigger { get; set; }
        
        /// <summary>
        /// Element list of the page
        /// </summary>
        [DataMember]
        public Collection<IndexMaskElementDTO> Elements { get; set; }

        /// <summary>
        /// Styles to be set on the element, newline delimited styles, if defined in .xml
        /// </summary>
        [DataMember]
        public StylesDTO Styles { get; set; }
    }
}
