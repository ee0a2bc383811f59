/*
 * Adds download flags, such as check-out, to the item parameter.
 */
namespace Prinemex.WebService.Documents
{
	using System;

	using Prinemex.WebService.Common;

	public interface IDownloadParameter : IItemParameter
	{
		DownloadFlags Flags { get; set; }
	}
}
