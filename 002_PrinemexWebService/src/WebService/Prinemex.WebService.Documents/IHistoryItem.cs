/*
 * One history record: when it happened, who created it, the action taken and a comment.
 */
namespace Prinemex.WebService.Documents
{
	using System;
	using System.Xml.Serialization;

	public interface IHistoryItem
	{
		DateTime HistoryDate { get; set; }
		string HistoryCreatorName { get; set; }
		string HistoryAction { get; set; }
		string HistoryComment { get; set; }
	}
}
