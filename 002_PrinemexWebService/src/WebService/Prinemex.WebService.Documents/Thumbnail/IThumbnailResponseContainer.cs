/*
 * Item response carrying thumbnail content as a stream together with its content length.
 */
namespace Prinemex.WebService.Documents.Thumbnail
{
	using System.IO;
	using System.ServiceModel.Channels;
	using System.Xml.Serialization;

	using Prinemex.WebService.Response;

	public interface IThumbnailResponseContainer : IItemResponseContainer
	{
		long ContentLength { get; set; }

		Stream Stream { get; set; }
	}
}
