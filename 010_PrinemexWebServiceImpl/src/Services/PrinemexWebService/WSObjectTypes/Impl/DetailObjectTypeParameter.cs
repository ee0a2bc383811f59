/*
 * Carries one object-type parameter as a data contract: the identity of the item it refers to,
 * that item's attribute flags and a list of string values.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

using Prinemex.WebService.Attributes;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.ObjectTypes.Impl
{
  /// <summary>
  /// Parameterberschreibung object type additional informations
  /// </summary>
  [DataContract]
  public class DetailObjectTypeParameter : IDetailObjectTypeParameter
  {
    [DataMember]
    public IWSObjectIdentity Item
    {
      get;
      set;
    }

    [DataMember]
    public WSAttributeFlags AttributeFlags
    {
      get;
      set;
    }

    /// <summary>
    /// Values has no initializer, so it stays null until it is set.
    /// </summary>
    [DataMember]
    public Collection<string> Values { get; set; }
  }
}
