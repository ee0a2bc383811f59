/*
 * Adds delete flags, such as including versions, to the generic delete parameter.
 */
namespace Prinemex.WebService.Documents
{
	using System;

	using Prinemex.WebService.Common;
	using Prinemex.WebService.Response;

	public interface IDeleteDocumentParameter : IDeleteParameter
	{
		DeleteDocumentFlags Flags { get; set; }
	}
}
