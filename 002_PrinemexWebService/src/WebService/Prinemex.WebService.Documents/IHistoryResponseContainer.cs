/*
 * Item response carrying history records and whether the caller may add new entries.
 */
namespace Prinemex.WebService.Documents
{
	using System.Collections.ObjectModel;
	using System.Xml.Serialization;
	using Prinemex.WebService.Response;

	public interface IHistoryResponseContainer : IItemResponseContainer
	{
		Collection<IHistoryItem> History { get; set; }

		bool CanAddNewEntries { get; set; }
	}
}
