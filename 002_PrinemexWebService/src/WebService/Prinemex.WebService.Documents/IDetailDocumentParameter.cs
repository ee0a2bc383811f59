/*
 * Declares an interface that adds no members of its own to IDetailParameter.
 */
namespace Prinemex.WebService.Documents
{
	using Prinemex.WebService.Objects;

	public interface IDetailDocumentParameter : IDetailParameter
	{
	}
}
