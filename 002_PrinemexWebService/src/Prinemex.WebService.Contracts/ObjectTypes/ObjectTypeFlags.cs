/*
 * Object-type flags: single bits run from 1 to 0x8000, and the composites below are written as
 * decimal sums of them.
 */
using System;

namespace Prinemex.WebService.ObjectTypes
{
  [Flags]
  public enum ObjectTypeFlags
  {
    Undefined = 0,

    Default = 1,

    Index = 2,

    Search = 4,

    TemplateUnits = 8,

    CheckInMakeVersion = 16,

    ArchivePreVersion = 32,

    CheckOutEditOnly = 64,

    ReadOnly = 128,

    ArchivedVersionable = 256,

    UseRights = 512,

    HSMObjectStores = 1024,

    /// <summary>
    /// 1545 is 1024 + 512 + 8 + 1, that is HSMObjectStores, UseRights, TemplateUnits and Default.
    /// </summary>
    DefaultFlags = 1545,

    BinaryReadOnly = 0x00000800,

    WorkLockMakeVersion = 0x00001000,

    WorkLockEditOnly = 0x00002000,
    ArchivedEditable = 0x00004000,

    SystemType = 0x00008000,

    /// <summary>
    /// 41608 is SystemType, WorkLockEditOnly, UseRights, ReadOnly and TemplateUnits; NodeLeaf adds
    /// BinaryReadOnly (2048) to reach 43656.
    /// </summary>
    Folder = 41608,

    NodeLeaf = 43656,

    /// <summary>
    /// 65528 is 0xFFF8, every bit from TemplateUnits (8) through SystemType (0x8000).
    /// </summary>
    Document = 65528,

    None = Undefined,
    Rechner_DL = UseRights
  }
}
