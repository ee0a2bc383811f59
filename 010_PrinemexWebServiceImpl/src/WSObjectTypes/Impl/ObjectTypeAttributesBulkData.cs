/*
 * Holds one row of object-type attribute data in internal settable properties: the attribute,
 * catalog and object-type ids, the attribute's name and its default value.
 */
namespace Prinemex.WebService.ObjectTypes.Impl
{
  internal class ObjectTypeAttributesBulkData
  {
    #region Properties

    internal int AttrID
    {
      get;
      set;
    }

    internal int CatalogID
    {
      get;
      set;
    }

    internal string DefaultValue
    {
      get;
      set;
    }

    internal string Name
    {
      get;
      set;
    }

    internal int ObjectTypeAttrID
    {
      get;
      set;
    }

    internal int ObjectTypeID
    {
      get;
      set;
    }
    #endregion
  }
}
