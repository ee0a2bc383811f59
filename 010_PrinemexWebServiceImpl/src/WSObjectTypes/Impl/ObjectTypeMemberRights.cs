/*
 * Holds one member's rights on an object type, built by translating a web-service access mask into
 * ObjectTypeRights flags through SetRights. The stored value is exposed as a raw int and checked
 * for the See bit.
 */
using System;

using Prinemex.WebService.Rights;
using Prinemex.WebService.Rights.Impl;

namespace Prinemex.WebService.ObjectTypes.Impl
{
  public class ObjectTypeMemberRights : MemberRights
  {
    #region Properties
    public ObjectTypeRights Rights
    {
      get;
      set;
    }
    #endregion Properties

    public override WSAccessRights ConvertToWSAccessRights()
    {
      throw new NotImplementedException();
    }
    public void SetRights(WSAccessRights accessRights)
    {
      Rights = ConvertToObjectTypeRights(accessRights);
    }
    /// <summary>
    /// FullControl skips all other checks. Otherwise each web-service flag that is present adds its
    /// own object-type flag. For example, Read plus Delete gives See plus Delete, and an empty mask
    /// stays None.
    /// </summary>
    public ObjectTypeRights ConvertToObjectTypeRights(WSAccessRights accessRights)
    {
      ObjectTypeRights objectTypeRights = ObjectTypeRights.None;

      if (accessRights.HasFlag(WSAccessRights.FullControl))
      {
        objectTypeRights = ObjectTypeRights.FullControl;
      }
      else
      {
        if (accessRights.HasFlag(WSAccessRights.Change))
        {
          objectTypeRights |= ObjectTypeRights.SeeRights;
        }

        if (accessRights.HasFlag(WSAccessRights.Read))
        {
          objectTypeRights |= ObjectTypeRights.See;
        }

        if (accessRights.HasFlag(WSAccessRights.Insert))
        {
          objectTypeRights |= ObjectTypeRights.Change;
        }

        if (accessRights.HasFlag(WSAccessRights.Delete))
        {
          objectTypeRights |= ObjectTypeRights.Delete;
        }
        
        if (accessRights.HasFlag(WSAccessRights.ChangeRights))
        {
          objectTypeRights |= ObjectTypeRights.ChangeRights;
        }
      }

      return objectTypeRights;
    }
    /// <summary>
    /// Returns the enum's underlying value, which reflects whatever the last SetRights call stored.
    /// </summary>
    public override int GetRightsFlags()
    {
      return (int)Rights;
    }
    /// <summary>
    /// A member counts as valid only when the See bit is set in Rights, so a None value fails.
    /// </summary>
    public override bool HasValidRights()
    {
      return this.Rights.HasFlag(ObjectTypeRights.See);
    }
  }
}
