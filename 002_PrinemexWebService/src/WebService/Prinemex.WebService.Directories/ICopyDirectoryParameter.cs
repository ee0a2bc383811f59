/*
 * Adds directory copy flags to the generic copy parameter.
 */
namespace Prinemex.WebService.Directories
{
	using System;

	using Prinemex.WebService.Common;

	public interface ICopyDirectoryParameter : ICopyParameter
	{
		CopyDirectoryFlags Flags { get; set; }
	}
}
