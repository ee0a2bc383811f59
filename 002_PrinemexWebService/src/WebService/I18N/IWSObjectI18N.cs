/*
 * Counterpart of IWSObject whose object type and parent identities carry display names; it derives
 * from the identity contract, not from IWSObject, so it cannot stand in for one.
 */
using System.Collections.ObjectModel;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.I18N
{
	public interface IWSObjectI18N : IWSObjectIdentityI18N
	{
		Collection<IWSAttribute> Attributes { get; set; }
		IWSObjectIdentityI18N ObjectType { get; set; }
		IWSObjectIdentityI18N ParentPrinemexObject { get; set; }
	}
}
