/*
 * Adds a Recursive switch to the generic delete parameter for directories.
 */
namespace Prinemex.WebService.Directories
{
	using Prinemex.WebService.Common;

	public interface IDeleteDirectoryParameter : IDeleteParameter
	{
		bool Recursive { get; set; }
	}
}
