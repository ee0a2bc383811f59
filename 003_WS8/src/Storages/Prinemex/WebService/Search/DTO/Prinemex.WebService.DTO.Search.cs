/*
 * Search contracts: entity kinds with the same names and values as the common BaseEntityDTO, but
 * declared as a separate type, and flags for choosing attributes.
 */
using System;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.Search.DTO
{
    /// <summary>
    /// Separate type from Common.DTO.BaseEntityDTO, so converting between the two needs a cast even
    /// though every value matches.
    /// </summary>
    [DataContract]
    public enum BaseEntityDTO
    {
        [EnumMember]
        DocumentAndMap,
        [EnumMember]
        Document,
        [EnumMember]
        Folder,
        [EnumMember]
        CustomData = 35,
        [EnumMember]
        Event = 38,
        [EnumMember]
        NodeLeaf = 49,
        [EnumMember]
        Node,
        [EnumMember]
        Leaf,
        File = Document
    }

    /// <summary>
    /// Bits combine, e.g. Values | System = 0x10 | 0x20 = 0x30; Default (0) sets none.
    /// </summary>
    [DataContract]
    [Flags]
    public enum SearchAttributeFlagsDTO
    {
        [EnumMember]
        Default = 0x00,
        [EnumMember]
        Objecttype = 0x02,
        [EnumMember]
        ValuesOnly = 0x08,
        [EnumMember]
        Values = 0x10,
        [EnumMember]
        System = 0x20,
        [EnumMember]
        OnlySearchable = 0x80,
    }
}
