/*
 * Adds move flags, such as including versions, to the generic move parameter.
 */
namespace Prinemex.WebService.Documents
{
	using System;

	using Prinemex.WebService.Common;
	using Prinemex.WebService.Response;

	public interface IMoveDocumentParameter : IMoveParameter
	{
		MoveDocumentFlags Flags { get; set; }
	}
}
