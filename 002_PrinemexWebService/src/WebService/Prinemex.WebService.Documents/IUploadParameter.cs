/*
 * Pairs the item parameter with upload flags and the content stream to upload.
 */
namespace Prinemex.WebService.Documents
{
	using System;
	using System.IO;
	using System.Xml.Serialization;

	using Prinemex.WebService.Common;

	public interface IUploadParameter : IItemParameter
	{
		UploadFlags Flags { get; set; }
		Stream Stream { get; set; }
	}
}
