/*
 * Declares an interface that adds no members of its own to IItemParameter.
 */
namespace Prinemex.WebService.Documents.Thumbnail
{
	using Prinemex.WebService.Common;

	public interface IThumbnailParameter : IItemParameter
	{
	}
}
