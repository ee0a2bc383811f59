/*
 * Item response that also returns an item identity after a directory work lock or unlock.
 */
namespace Prinemex.WebService.Directories
{
	using Prinemex.WebService.Objects;
	using Prinemex.WebService.Response;

	public interface IWorkLockDirectoryResponseContainer : IItemResponseContainer
	{
		IWSObjectIdentity ItemIdentity { get; set; }
	}
}
