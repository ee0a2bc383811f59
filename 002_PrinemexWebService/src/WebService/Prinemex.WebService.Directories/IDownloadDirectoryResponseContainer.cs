/*
 * Item response that carries a directory download as a stream together with its content length.
 */
namespace Prinemex.WebService.Directories
{
	using System.IO;
	using System.Xml.Serialization;
	using System.ServiceModel.Channels;

	using Prinemex.WebService.Response;

	public interface IDownloadDirectoryResponseContainer : IItemResponseContainer
	{
		long ContentLength { get; set; }

		Stream Stream { get; set; }
	}
}
