/*
 * Adds the comment text for a new history entry to the item parameter.
 */
namespace Prinemex.WebService.Documents
{
	using Prinemex.WebService.Common;
	using Prinemex.WebService.Objects;

	public interface IHistoryItemParameter : IItemParameter
	{
		string HistoryComment { get; set; }
	}
}
