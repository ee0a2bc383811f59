/*
 * Adds document copy flags to the generic copy parameter.
 */
namespace Prinemex.WebService.Documents
{
	using System;

	using Prinemex.WebService.Common;

	public interface ICopyDocumentParameter : ICopyParameter
	{
		CopyDocumentFlags Flags { get; set; }
	}
}
