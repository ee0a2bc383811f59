/*
 * Data contracts describing attributes: the name-value pairs sent in requests, the fuller
 * descriptions returned by the service, and the flags for choosing which attributes to fetch.
 * AttributeResponseDTO is the shared unit for every list of attributes in a response.
 * GetAllAttributesResponseContainerDTO groups those lists into four collections, while
 * GetAttributesResponseContainerDTO returns one flat list. AttributeFlagsDTO is a bit set, so
 * callers can combine several kinds in one value.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Attributes.DTO
{
    [DataContract]
    public class AttributeDTO : NameValuePairDTO
    {
    }

    /// <summary>
    /// Request part that pairs a required flag set with an optional list of strings.
    /// </summary>
    [DataContract]
    public class AttributeFlagsValuesDTO
    {
        [DataMember]
        [Required]
        public AttributeFlagsDTO AttributeFlags { get; set; }

        [DataMember]
        public Collection<String> Values { get; set; }
    }

    [DataContract]
    public class AttributeResponseDTO
    {
        [DataMember]
        [Required]
        public String Name { get; set; }

        [DataMember]
        [Required]
        public String DisplayName { get; set; }

        /// <summary>
        /// Typed as Object, so the serialized shape depends on the runtime value; Type and
        /// UnderlyingType describe it.
        /// </summary>
        [DataMember]
        public Object Value { get; set; }

        [DataMember]
        [Required]
        public WSValueType Type { get; set; }

        [DataMember]
        public WSValueType? UnderlyingType { get; set; }

        [DataMember]
        public String Column { get; set; }

        [DataMember]
        [Required]
        public Boolean IsSystem { get; set; }

        [DataMember]
        public Boolean IsSortable { get; set; }

        [DataMember]
        public VectorDetailsDTO VectorDetails { get; set; }

        [DataMember]
        public TypeSpecificDetailsDTO TypeSpecificDetails { get; set; }

        [DataMember]
        public Int32? MaxSize { get; set; }

        [DataMember]
        public Boolean AlwaysModifiable { get; set; }

        [DataMember]
        public Int32? PreDigits { get; set; }

        [DataMember]
        public Int32? PostDigits { get; set; }
    }

    /// <summary>
    /// Each member sets a single bit, so members combine with bitwise OR, e.g. System | NonSortable
    /// = 0x20 | 0x100 = 0x120; Default (0) means no bit is set.
    /// </summary>
    [DataContract]
    [Flags]
    public enum AttributeFlagsDTO
    {
        [EnumMember]
        Default = 0x00000000,
        [EnumMember]
        System = 0x00000020,
        [EnumMember]
        NonSortable = 0x00000100,
        [EnumMember]
        Virtual = 0x00000200,
        [EnumMember]
        Global = 0x00000400,
        [EnumMember]
        Relational = 0x00000800,
        [EnumMember]
        TypeSpecific = 0x00001000,
        [EnumMember]
        CustomData = 0x00002000,
        /// <summary>
        /// LONGNAME_ONLY is an alias with the same value, 0, and has no EnumMember attribute, so it
        /// is not a name of its own in the data contract.
        /// </summary>
        LONGNAME_ONLY = Default
    }

    [DataContract]
    public class GetAllAttributesResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public Collection<AttributeResponseDTO> RelationalAttributes { get; set; }

        [DataMember]
        [Required]
        public Collection<AttributeResponseDTO> SystemAttributes { get; set; }

        /// <summary>
        /// Unlike the other three groups, this one holds object-type containers rather than
        /// attributes directly.
        /// </summary>
        [DataMember]
        [Required]
        public Collection<ObjectTypeResponseContainerDTO> TypeSpecificAttributes { get; set; }

        [DataMember]
        [Required]
        public Collection<AttributeResponseDTO> VirtualAttributes { get; set; }
    }

    [DataContract]
    public class GetAttributesResponseContainerDTO : ResponseContainerDTO
    {
        [DataMember]
        [Required]
        public Collection<AttributeResponseDTO> Attributes { get; set; }
    }

    /// <summary>
    /// Empty internal class that adds no type to the public contract.
    /// </summary>
    internal class NamespaceDoc
    {
    }

    [DataContract]
    public class TypeSpecificDetailsDTO
    {
        [DataMember]
        [Required]
        public Boolean OnceEditable { get; set; }
    }

    [DataContract]
    public class VectorDetailsDTO
    {
        /// <summary>
        /// The type is nullable, but [Required] makes a null value fail DataAnnotations validation.
        /// </summary>
        [DataMember]
        [Required]
        public Int32? EntriesLimit { get; set; }
    }
}
