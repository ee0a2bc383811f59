using System;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Attributes
{
    [DataContract]
    [Flags]
    public enum WSAttributeFlags
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        Objecttype = 2,
        [EnumMember]
        Parent = 4,
        [EnumMember]
        ValuesOnly = 8,
        [EnumMember]
        Values = 16,
        [EnumMember]
        System = 32,
        [EnumMember]
        IndexmaskData = 64,
        [EnumMember]
        OnlySearchable = 128,
        [EnumMember]
        NonSortable = 256,
        [EnumMember]
        Virtual = 512,
        [EnumMember]
        Global = 1024,
        [EnumMember]
        Relational = 2048,
        [EnumMember]
        TypeSpecific = 4096,
        [EnumMember]
        CustomData = 8192
    }
}
