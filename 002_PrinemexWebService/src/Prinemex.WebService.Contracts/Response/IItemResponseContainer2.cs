/*
 * Item response that also carries the item's indexing details.
 */
using Prinemex.WebService.Indexing;

namespace Prinemex.WebService.Response
{
	public interface IItemResponseContainer2 : IItemResponseContainer
	{
		IIndexingDetails IndexingDetails { get; set; }
	}
}
