/*
 * Plain enum naming the preview image format, from Undefined through Png as 0 to 3, with
 * upper-case aliases.
 */
namespace Prinemex.WebService.Documents.HtmlPreview
{
	using System.Runtime.Serialization;

	[DataContract]
	public enum GraphicType
	{
		[EnumMember]
		Undefined = 0,
		[EnumMember]
		Jpeg = 1,
		[EnumMember]
		Gif = 2,
		[EnumMember]
		Png = 3,

		@default = Undefined,
		JPEG = Jpeg,
		GIF = Gif,
		PNG = Png
	}
}
