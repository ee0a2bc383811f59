using System.ServiceModel;
using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.Directories.DTO.Impl
{
	/// <summary>
	/// Interface of the directories API (version 2).
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IDirectoriesControllerDTO2 : IDirectoriesControllerDTO
	{
		/// <summary>
		/// Gets the history of the specified directory.
		/// </summary>
		/// <param name="parameter">Defines the directory id to get the history of it.</param>
		/// <returns>A response container containing the history of the specified directory.</returns>
		[OperationContract(Name = "GetHistory")]
		HistoryResponseContainerDTO GetHistory(ItemContainerDTO parameter);

		/// <summary>
		/// Adds a history entry for the specified directory.
		/// </summary>
		/// <param name="parameter">Defines the history entry to add for the directory.</param>
		/// <returns>A response container containing the history of the specified directory.</returns>
		[OperationContract(Name = "AddHistoryEntry")]
		HistoryResponseContainerDTO AddHistoryEntry(HistoryItemContainerDTO parameter);
	}
}
