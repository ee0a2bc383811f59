/*
 * A user or group record, told apart by MemberType and keyed by Id, equatable and cloneable;
 * Members holds its nested members.
 */
using System;
using System.Collections.Generic;

namespace Prinemex.WebService.Members
{
  public interface IMember : IEquatable<IMember>, ICloneable
  {
    MemberTypes MemberType { get; set; }

    long Id { get; set; }

    string Domain { get; set; }
    string FullName { get; set; }
    string Name { get; set; }

    ICollection<IMember> Members { get; set; }
  }
}
