/*
 * Adds a ShouldDownload switch to the item parameter for locking a document.
 */
namespace Prinemex.WebService.Documents
{
	using Prinemex.WebService.Common;

	public interface IWorkLockDocumentParameter : IItemParameter
	{
		bool ShouldDownload { get; set; }
	}
}
