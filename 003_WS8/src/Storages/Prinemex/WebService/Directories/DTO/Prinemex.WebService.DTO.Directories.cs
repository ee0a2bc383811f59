/*
 * Request and response contracts for directory operations. Each request has a required Item that
 * identifies the directory, plus optional switches and a ResponseDetails setting that controls the
 * reply. Copy and move also need a required Target. Create and update wrap their own identity
 * types, NewDirectoryDTO and ExistingDirectoryIdentityDTO, which carry an object type and plain
 * name-value attributes. The response side, DirectoryResponseDTO, returns the fuller
 * AttributeResponseDTO descriptions plus a parent reference.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Response;

namespace Prinemex.WebService.Directories.DTO
{
    [DataContract]
    public class DirectoryResponseDTO : IdLocationNameIdentityResponseDTO
    {
        /// <summary>
        /// Response attributes use the descriptive AttributeResponseDTO, unlike the name-value
        /// AttributeDTO used by requests.
        /// </summary>
        [DataMember]
        public Collection<AttributeResponseDTO> Attributes { get; set; }

        [DataMember]
        public ObjectTypeIdentityDTO ObjectType { get; set; }

        [DataMember]
        public IdLocationNameIdentityResponseDTO ParentPrinemexObject { get; set; }
    }

    [DataContract]
    public class CopyDirectoryDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        /// <summary>
        /// Uses the identity type that also carries an entity kind, unlike Item.
        /// </summary>
        [DataMember]
        [Required]
        public IdLocationNameEntityIdentityDTO Target { get; set; }

        [DataMember]
        public CopyDirectoryFlags Flags { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
    }

    [DataContract]
    public class CreateDirectoryDTO
    {
        [DataMember]
        [Required]
        public NewDirectoryDTO Item { get; set; }

        /// <summary>
        /// Defaults to false when unset.
        /// </summary>
        [DataMember]
        public bool CreateTree { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
    }

    [DataContract]
    public class DeleteDirectoryDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        /// <summary>
        /// Defaults to false when unset.
        /// </summary>
        [DataMember]
        public bool Recursive { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
    }

    [DataContract]
    public class ExistingDirectoryIdentityDTO : ExistingItemIdentityDTO
    {
        [DataMember]
        public ObjectTypeIdentityDTO ObjectType { get; set; }

        [DataMember]
        public Collection<AttributeDTO> Attributes { get; set; }
    }

    [DataContract]
    public class GetDirectoryDetailsDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        /// <summary>
        /// Uses WSAttributeFlags rather than AttributeFlagsDTO from the attributes contracts.
        /// </summary>
        [DataMember]
        public WSAttributeFlags AttributeFlags { get; set; }

        [DataMember]
        public Collection<String> Values { get; set; }
    }

    [DataContract]
    public class MoveDirectoryDTO
    {
        [DataMember]
        [Required]
        public IdLocationNameIdentityDTO Item { get; set; }

        [DataMember]
        [Required]
        public IdLocationNameEntityIdentityDTO Target { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
    }

    /// <summary>
    /// Same added members as ExistingDirectoryIdentityDTO, but built on the identity type for items
    /// that do not yet exist.
    /// </summary>
    [DataContract]
    public class NewDirectoryDTO : NewItemIdentityDTO
    {
        [DataMember]
        public ObjectTypeIdentityDTO ObjectType { get; set; }

        [DataMember]
        public Collection<AttributeDTO> Attributes { get; set; }
    }

    [DataContract]
    public class UpdateDirectoryDTO
    {
        [DataMember]
        [Required]
        public ExistingDirectoryIdentityDTO Item { get; set; }

        [DataMember]
        public ResponseDetailsType ResponseDetails { get; set; }
    }
}
