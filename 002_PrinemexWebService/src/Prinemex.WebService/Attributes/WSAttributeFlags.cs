/*
 * Declares data-contract bit flags for choosing attribute sets and options. Each named base value
 * above Default is a different power of two, from 2 to 1048576, so members combine with bitwise OR
 * without overlap, and bit 1 belongs to no member.
 */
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
        CustomData = 8192,
        [EnumMember]
        BasicData = 16384,
        [EnumMember]
        Content = 32768,
        [EnumMember]
        ObjectSpecificAttributes = 65536,
        [EnumMember]
        VariableNames = 131072,
        [EnumMember]
        AllAttributes = 262144,
        [EnumMember]
        ReadOnly = 524288,
        [EnumMember]
        Required = 1048576,

        // Other names of the flags above (no EnumMember: they share the value of the member they name).
        None = Default,
        /// <summary>
        /// Where several names share a value, .NET does not specify which name Enum.ToString
        /// returns, so text made from these values may show either name.
        /// </summary>
        ObjectType = Objecttype,
        ObjectTypes = Objecttype,
        IncludeAdditionalAttributes2 = Objecttype,
        SingleValues = ValuesOnly,
        WMAttrFlagSystem = System,
        WMAttrFlagVirtual = Virtual,
        WMAttrFlagGlobal = Global,
        WMAttrFlagSubObjectsAttributes = Relational,
        WMAttrFlagObjectFamily = TypeSpecific,
        CustomDataAttributes = CustomData,

        // Combinations
        Profile = Objecttype | BasicData | ObjectSpecificAttributes,
        /// <summary>
        /// As numbers, Profile is 2 | 16384 | 65536 = 81922 and All is 2 | 16384 | 32768 | 262144 =
        /// 311298; test for a whole combination with (value &amp; All) == All.
        /// </summary>
        All = Objecttype | BasicData | Content | AllAttributes
    }
}
