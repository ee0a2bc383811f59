/*
 * Declares an interface that adds no members of its own to IDetailParameter.
 */
namespace Prinemex.WebService.ObjectTypes
{
	using Prinemex.WebService.Objects;

	public interface IDetailObjectTypeParameter : IDetailParameter
	{
	}
}
