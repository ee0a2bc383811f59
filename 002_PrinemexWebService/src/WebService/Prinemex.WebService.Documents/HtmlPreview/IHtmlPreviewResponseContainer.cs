/*
 * Item response that carries a preview URL string.
 */
namespace Prinemex.WebService.Documents.HtmlPreview
{
	using System.Xml.Serialization;

	using Prinemex.WebService.Response;

	public interface IHtmlPreviewResponseContainer : IItemResponseContainer
	{
		string PreviewUrl { get; set; } 
	}
}
