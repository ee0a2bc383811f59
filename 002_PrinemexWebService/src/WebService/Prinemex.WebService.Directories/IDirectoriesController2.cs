/*
 * Extends the directory contract with reading a directory's history and adding a history entry
 * with a comment.
 */
namespace Prinemex.WebService.Directories
{
	using System.ServiceModel;

	using Prinemex.WebService.Common;
	using Prinemex.WebService.Documents;

	[ServiceContract]
	public interface IDirectoriesController2 : IDirectoriesController
	{
		[OperationContract(Name = "GetHistory")]
		IHistoryResponseContainer GetHistory(IItemParameter parameter);

		[OperationContract(Name = "AddHistoryEntry")]
		IHistoryResponseContainer AddHistoryEntry(IHistoryItemParameter parameter);
	}
}
