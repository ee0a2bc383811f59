/*
 * Adds work-locking and unlocking of a directory. Unlock needs only the item identity and returns
 * the same container type as lock.
 */
namespace Prinemex.WebService.Directories
{
	using System.ServiceModel;

	using Prinemex.WebService.Common;
	using Prinemex.WebService.Documents;

	[ServiceContract]
	public interface IDirectoriesController3 : IDirectoriesController2
	{
		[OperationContract(Name = "WorkLockDirectory")]
		IWorkLockDirectoryResponseContainer WorkLock(IWorkLockDirectoryParameter parameter);

		[OperationContract(Name = "WorkUnlockDirectory")]
		IWorkLockDirectoryResponseContainer UndoWorkLock(IItemParameter parameter);
	}
}
