/*
 * An object with its attributes plus the identities, not full objects, of its object type and
 * parent object.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes;

namespace Prinemex.WebService.Objects
{
  public interface IWSObject : IWSObjectIdentity
  {
    Collection<IWSAttribute> Attributes { get; set; }
	  IWSObjectIdentity ObjectType { get; set; }
	  IWSObjectIdentity ParentPrinemexObject { get; set; }
  }
}
