/*
 * Declares an interface that adds no members of its own to IItemParameter.
 */
namespace Prinemex.WebService.Directories
{
	using Prinemex.WebService.Common;

	public interface IWorkLockDirectoryParameter : IItemParameter
	{
	}
}
