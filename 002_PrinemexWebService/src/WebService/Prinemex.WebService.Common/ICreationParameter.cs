/*
 * Carries what a create call needs: the inherited item identity, the object type to create, its
 * initial attributes and the response detail level.
 */
namespace Prinemex.WebService.Common
{
	using System.Collections.ObjectModel;
	using System.Xml.Serialization;

	using Prinemex.WebService.Attributes;
	using Prinemex.WebService.Objects;
	using Prinemex.WebService.Response;

	public interface ICreationParameter : IItemParameter
	{
		ResponseDetailsType ResponseDetails { get; set; }
		IWSObjectIdentity ObjectType { get; set; }
		Collection<IWSAttribute> Attributes { get; set; }
	}
}
