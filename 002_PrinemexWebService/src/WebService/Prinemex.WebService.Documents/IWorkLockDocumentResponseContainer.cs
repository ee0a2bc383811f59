/*
 * Item response that also carries an item identity after a document lock or unlock.
 */
namespace Prinemex.WebService.Documents
{
	using Prinemex.WebService.Objects;
	using Prinemex.WebService.Response;

	public interface IWorkLockDocumentResponseContainer : IItemResponseContainer
	{
		IWSObjectIdentity ItemIdentity { get; set; }
	}
}
