/*
 * Adds a file name to the item parameter for downloading a folder.
 */
namespace Prinemex.WebService.Directories
{
	using Prinemex.WebService.Common;

	public interface IDownloadFolderParameter : IItemParameter
	{
		string Filename { get; set; }
	}
}
