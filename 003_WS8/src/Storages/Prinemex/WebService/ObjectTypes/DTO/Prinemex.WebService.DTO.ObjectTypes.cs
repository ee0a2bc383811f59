/*
 * Enums describing object types: which entity an object type applies to, its behaviour flags, the
 * rights on it, and how rights are reported.
 */
using System;
using System.Runtime.Serialization;

using Prinemex.WebService.Response.DTO;

namespace Prinemex.WebService.ObjectTypes.DTO
{
    [System.Runtime.Serialization.DataContract]
    public enum ObjectTypeEntityDTO
    {
        [System.Runtime.Serialization.EnumMember]
        DocumentAndMap = 0x0,
        [System.Runtime.Serialization.EnumMember]
        Document = 0x1,
        [System.Runtime.Serialization.EnumMember]
        Folder = 0x2,
        /// <summary>
        /// Value 10, which leaves a gap after Folder = 2.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        ObjectType = 0xA,
        /// <summary>
        /// FILE and DIRECTORY are aliases of Document and Folder with no EnumMember attribute, so
        /// they add no contract names.
        /// </summary>
        FILE = Document,
        DIRECTORY = Folder
    }

    [System.Runtime.Serialization.DataContract]
    [Flags]
    public enum ObjectTypeFlagsDTO
    {
        [System.Runtime.Serialization.EnumMember]
        Undefined = 0x0000,
        [System.Runtime.Serialization.EnumMember]
        Default = 0x0001,
        [System.Runtime.Serialization.EnumMember]
        Index = 0x0002,
        [System.Runtime.Serialization.EnumMember]
        Search = 0x0004,
        [System.Runtime.Serialization.EnumMember]
        TemplateUnits = 0x0008,
        [System.Runtime.Serialization.EnumMember]
        CheckInMakeVersion = 0x0010,
        [System.Runtime.Serialization.EnumMember]
        ArchivePreVersion = 0x0020,
        [System.Runtime.Serialization.EnumMember]
        CheckOutEditOnly = 0x0040,
        [System.Runtime.Serialization.EnumMember]
        ReadOnly = 0x0080,
        [System.Runtime.Serialization.EnumMember]
        ArchivedVersionable = 0x0100,
        [System.Runtime.Serialization.EnumMember]
        UseRights = 0x0200,
        [System.Runtime.Serialization.EnumMember]
        HSMObjectStores = 0x0400,
        /// <summary>
        /// Composite: Default | TemplateUnits | UseRights | HSMObjectStores = 0x1 + 0x8 + 0x200 +
        /// 0x400 = 0x609.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        DefaultFlags = 0x0609,
        [System.Runtime.Serialization.EnumMember]
        BinaryReadOnly = 0x0800,
        [System.Runtime.Serialization.EnumMember]
        WorkLockMakeVersion = 0x1000,
        [System.Runtime.Serialization.EnumMember]
        WorkLockEditOnly = 0x2000,
        [System.Runtime.Serialization.EnumMember]
        ArchivedEditable = 0x4000,
        [System.Runtime.Serialization.EnumMember]
        SystemType = 0x8000,
        /// <summary>
        /// Composite: SystemType | WorkLockEditOnly | UseRights | ReadOnly | TemplateUnits = 0x8000
        /// + 0x2000 + 0x200 + 0x80 + 0x8 = 0xA288.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Folder = 0xA288,
        /// <summary>
        /// Folder's bits plus BinaryReadOnly (0x800): 0xA288 | 0x800 = 0xAA88.
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        NodeLeaf = 0xAA88,
        /// <summary>
        /// Every bit from 0x8 through 0x8000, which is all flags except Default, Index and Search
        /// (0xFFFF minus 0x7).
        /// </summary>
        [System.Runtime.Serialization.EnumMember]
        Document = 0xFFF8,
    }

    [DataContract]
    [Flags]
    public enum ObjectTypeRightsDTO
    {
        /// <summary>
        /// Single-bit rights that combine with OR, e.g. Read | Edit = 0x5; no member uses 0x2.
        /// </summary>
        [EnumMember]
        Undefined = 0x00000000,
        [EnumMember]
        Read = 0x00000001,
        [EnumMember]
        Edit = 0x00000004,
        [EnumMember]
        Assign = 0x00000008,
        [EnumMember]
        Search = 0x00000010,
        [EnumMember]
        SeeRights = 0x00000020,
        [EnumMember]
        Delete = 0x00000040,
        [EnumMember]
        ChangeRights = 0x00000080
    }

    /// <summary>
    /// Flags which control the way the rights are discribed by any call, which uses or gets rights
    /// </summary>
    [DataContract]
    [Flags]
    public enum ObjectTypeRightsFlagsDTO
    {
        [EnumMember]
        NoRights = 0x0,
        [EnumMember]
        RequestingUser = 0x1
    }
}
