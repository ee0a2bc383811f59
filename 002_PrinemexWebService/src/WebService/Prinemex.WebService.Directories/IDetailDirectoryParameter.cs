/*
 * Declares an interface that adds no members of its own to IDetailParameter.
 */
namespace Prinemex.WebService.Directories
{
	using Prinemex.WebService.Objects;

	public interface IDetailDirectoryParameter : IDetailParameter
	{
	}
}
