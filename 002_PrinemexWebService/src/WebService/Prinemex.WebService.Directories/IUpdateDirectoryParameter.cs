/*
 * Declares an interface that adds no members of its own to IUpdateParameter.
 */
namespace Prinemex.WebService.Directories
{
	using Prinemex.WebService.Common;

	public interface IUpdateDirectoryParameter : IUpdateParameter
	{
	}
}
