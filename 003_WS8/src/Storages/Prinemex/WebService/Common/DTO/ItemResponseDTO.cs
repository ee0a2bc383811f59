using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.ObjectTypes.DTO;
using System.Collections.ObjectModel;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Common.DTO
{
    /// <summary>
    /// Scope in which location, entity and name is sufficient to get all other information of an item,
    /// the ItemResponseDTO is extended by the needed parent identities
    /// </summary>
    [DataContract]
    public class ItemResponseDTO: IdLocationNameEntityIdentityResponseDTO{
        /// <summary>
        /// resolved prinemex attributes of selected object, all available and required by the objecttype but may 
        /// empty string, see Values member
        /// </summary>
        [DataMember]
        public Collection<AttributeResponseDTO> Attributes { get; set; }

        /// <summary>
        /// In case of directories and documents an object type will be resolved. 
        /// This identifier should be inherited from 
        /// <see cref="ObjectTypeFullIdentityDTO"/> to make it unique
        /// </summary>
        [DataMember]
        public ObjectTypeIdentityDTO ObjectType { get; set; }

        /// <summary>
        /// The identity <see cref="IdLocationNameEntityIdentityResponseDTO"/> of the parent prinemex object
        /// </summary>
        [DataMember]
        public IdLocationNameEntityIdentityResponseDTO ParentPrinemexObject{ get; set; }

    }
}
