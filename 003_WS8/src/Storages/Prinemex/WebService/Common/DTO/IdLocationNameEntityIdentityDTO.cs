using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Accessors.DTO;

namespace Prinemex.WebService.Common.DTO
{
    /// <summary>
    /// Base class of all fully identified prinemex objects which can have more than one identifier
    /// </summary>
    /// <example>
    /// you can identify cabinets, directories, documents, directorytemplates and related objecttype by
    /// a) accessing a prinemex item - cabinets, directories, directory templates (dirtmpl), documents by their unique identifier
    /// b) accessing a prinemex item - cabinets, directories, directory templates (dirtmpl), documents by their storage location and name
    /// c) accessing a prinemex object type - document types, directory types, querry types by its unique identifier
    /// d) accessing a prinemex object type - document types, directory types, querry types by its prinemex specific entity base and the name
    /// </example>
    [DataContract]
    public class IdLocationNameEntityIdentityDTO : IdLocationNameIdentityDTO
    {
        /// <summary>
        /// The identfier is type specific - only storage types are accessible: 
        /// </summary>
        [DataMember]
        public BaseEntityDTO Entity { get; set; }
    }
}
