/*
 * Combinable field flags, one bit each; the enum declares no zero-valued member.
 */
using System;

namespace Prinemex.WebService.ObjectTypes.IndexMask
{
  [Flags]
  public enum EFieldFlags
  {
    MULTISELECTION = 1,
    COMBOBOX4SINGLESELLIST = 2,
    READONLY = 4,
    SEARCHONLY = 8,
    INDEXONLY = 16
  }
}
