/*
 * Flags enum of member kinds; User | Group gives 3, while None and Unknown both equal Undefined
 * (0).
 */
using System;

namespace Prinemex.WebService.Members
{
  [Flags]
  public enum MemberTypes
  {
    Undefined = 0,

    User = 1,
    Group = 2,

    None = Undefined,
    Unknown = Undefined
  }
}
