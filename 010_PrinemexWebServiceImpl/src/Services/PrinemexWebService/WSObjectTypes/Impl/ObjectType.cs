/*
 * Describes an object type as an internationalized web-service object with its per-member rights
 * and its type flags, both held as plain settable properties.
 */
using System.Collections.Generic;

using Prinemex.WebService.I18N.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Rights;
using Prinemex.WebService.Rights.Impl;

namespace Prinemex.WebService.ObjectTypes.Impl
{
  public class ObjectType : WSObjectI18N
  {
    #region Properties
    public ICollection<ObjectTypeMemberRights> Rights
    {
      get;
      set;
    }

    public ObjectTypeFlags Flags
    {
      get;
      set;

    }
    #endregion Properties
  }
}
