/*
 * Holds an object type's data: its id, name, catalog ids, display name, flags and member rights.
 * Id and Name read the internal ObjectTypeID and ObjectTypeName. ParentPrinemexObject, Location
 * and LocationComplete always read null. Most public setters throw NotImplementedException, so
 * values are given through the internal properties, ObjectType and Flags.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Rights.Impl;

namespace Prinemex.WebService.ObjectTypes.Impl
{
  internal class ObjectTypeData
  {
    #region Fields

    /// <summary>
    /// The collection is created once and is readonly, so Attributes always returns this same
    /// instance. Callers change it by adding items, because the Attributes setter throws.
    /// </summary>
    private readonly Collection<IWSAttribute> attributes = new Collection<IWSAttribute>();

    #endregion

    #region Properties
    internal ICollection<ObjectTypeMemberRights> MemberRights
    {
      get;
      set;
    }

    public Collection<IWSAttribute> Attributes
    {
      get { return attributes; }
      set { throw new System.NotImplementedException(); }
    }

    public IWSObjectIdentity ObjectType { get; set; }

    public IWSObjectIdentity ParentPrinemexObject
    {
      get { return null; }
      set { throw new System.NotImplementedException(); }
    }

    public string Location
    {
      get { return null; }
      set { throw new System.NotImplementedException(); }
    }

    internal Entity Entity
    {
      // Always reports the object-type entity; this property has no backing value.
      get { return Entity.ObjectType; }
    }

    public long Id
    {
      // Widens the int ObjectTypeID to long; for example, 42 reads as 42L.
      get { return this.ObjectTypeID; }
      set { throw new System.NotImplementedException(); }
    }

    internal int ObjectTypeID
    {
      get;
      set;
    }

    public string Name
    {
      get { return this.ObjectTypeName; }
      set { throw new System.NotImplementedException(); }
    }

    internal string ObjectTypeName
    {
      get;
      set;
    }

    internal int CatalogID
    {
      get;
      set;
    }

    internal int ReferenceCatalogID
    {
      get;
      set;
    }

    internal string DisplayName { get; set; }

    public string LocationComplete
    {
      get { return null; }
    }
    #endregion
    public ObjectTypeFlags Flags
    {
      get;
      set;
    }
    /// <summary>
    /// The body is empty, so calling this method changes no state.
    /// </summary>
    public void ExtractNameFromLocation() { }
  }
}
