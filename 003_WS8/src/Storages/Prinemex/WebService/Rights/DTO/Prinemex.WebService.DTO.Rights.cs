/*
 * Rights bit sets for directories and files. Both share the values for Read (0x1), SetRight (0x4),
 * IndexWrite (0x8) and Subscribe (0x100). Bits 0x10 and 0x80 mean different things in each enum,
 * so a raw value has to be read with the right enum. Example: Read | FileCreate on a directory =
 * 0x21.
 */
using System;
using System.Runtime.Serialization;

namespace Prinemex.WebService.Rights.DTO
{
    [DataContract]
    [Flags]
    public enum DirectoryRightsDTO
    {
        [EnumMember]
        Undefined = 0x00000000,
        [EnumMember]
        Read = 0x00000001,
        [EnumMember]
        SetRight = 0x00000004,
        [EnumMember]
        IndexWrite = 0x00000008,
        [EnumMember]
        DirectoryWrite = 0x00000010,
        [EnumMember]
        FileCreate = 0x00000020,
        [EnumMember]
        DirectoryCreate = 0x00000040,
        [EnumMember]
        ProhibitListDirectory = 0x00000080,
        [EnumMember]
        Subscribe = 0x00000100,
    }

    [DataContract]
    [Flags]
    public enum FileRightsDTO
    {
        [EnumMember]
        Undefined = 0x00000000,
        [EnumMember]
        Read = 0x00000001,
        [EnumMember]
        SetRight = 0x00000004,
        [EnumMember]
        IndexWrite = 0x00000008,
        /// <summary>
        /// Same bit, 0x10, as DirectoryWrite in DirectoryRightsDTO.
        /// </summary>
        [EnumMember]
        FileWrite = 0x00000010,
        /// <summary>
        /// Same bit, 0x80, as ProhibitListDirectory in DirectoryRightsDTO.
        /// </summary>
        [EnumMember]
        ProhibitDataRead = 0x00000080,
        [EnumMember]
        Subscribe = 0x00000100,
    }
}
