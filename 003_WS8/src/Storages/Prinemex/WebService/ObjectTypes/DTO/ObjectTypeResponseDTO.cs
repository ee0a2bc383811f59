using System;
using System.Collections.ObjectModel;

using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.I18N.DTO;

namespace Prinemex.WebService.ObjectTypes.DTO
{
    /// <summary>
    /// The found object type and its attributes and rights. From now on only document types are supported.
    /// </summary>
    [DataContract]
    public class ObjectTypeResponseDTO: ObjectTypeFullIdentityI18NDTO
    {
        public ObjectTypeResponseDTO():base(){
            // Entity is fixed to ObjectType for every instance. A producer that needs another
            // entity value must overwrite it after construction.
            this.Entity = ObjectTypeEntityDTO.ObjectType;
            // ObjectType starts as an empty identity so the Required member is non-null. Its
            // DisplayName, Entity and identifiers stay unset until the producer fills them.
            this.ObjectType = new ObjectTypeFullIdentityI18NDTO();
        }

        /// <summary>
        /// optional attribute list of the object type
        /// </summary>
        [DataMember]
        public Collection<AttributeResponseDTO> Attributes { get; set; }

        /// <summary>
        /// Contains at least one object type. Will be superfluous and migrated resp. replaced.
        /// </summary>
        [DataMember]
        [Required()]
        public ObjectTypeFullIdentityI18NDTO ObjectType { get; set; }

        /// <summary>
        /// The rights on this object type
        /// </summary>
        [DataMember]
        public Collection<ObjectTypeMemberRightsResponseDTO> Rights { get; set; }

        /// <summary>
        /// Returns the technical flags of the found object type
        /// </summary>
        [DataMember]
        [Required()]
        public ObjectTypeFlagsDTO Flags { get; set; }
    }
}
