using System.ServiceModel;
using Prinemex.WebService.Common.DTO;

namespace Prinemex.WebService.Directories.DTO.Impl
{
	/// <summary>
	/// Interface of the directories API (version 3).
	/// </summary>
	[ServiceContract(Namespace = "www.dms-vendor.example")]
	public interface IDirectoriesControllerDTO3 : IDirectoriesControllerDTO2
	{
		/// <summary>
		/// Edit/Lock the specified directory and all child objects.
		/// </summary>
		/// <param name="parameter">Defines the directory to lock.</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "WorkLockDirectory")]
		WorkLockDirectoryResponseContainerDTO WorkLockDirectory(WorkLockDirectoryDTO parameter);

		/// <summary>
		/// Undo edit/lock of the specified directory and all child objects.
		/// </summary>
		/// <param name="parameter">Defines the directory to undo-lock.</param>
		/// <returns>A directory response container.</returns>
		[OperationContract(Name = "UndoWorkLockDirectory")]
		WorkLockDirectoryResponseContainerDTO UndoWorkLockDirectory(ItemContainerDTO parameter);
	}
}
