/*
 * Adds a CreateTree switch to the generic creation parameter for directories.
 */
namespace Prinemex.WebService.Directories
{
	using Prinemex.WebService.Common;

	public interface ICreateDirectoryParameter : ICreationParameter
	{
		bool CreateTree { get; set; }
	}
}
