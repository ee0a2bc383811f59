/*
 * Base response with one error, a list of item response containers for errors, and a get-only
 * HasErrors; those item containers derive from this type in turn.
 */
using System.Collections.Generic;
using Prinemex.WebService.Common;
using Prinemex.WebService.Errors;

namespace Prinemex.WebService.Response
{
	public interface IResponseContainer : IParameterBase
	{
		IError Error { get; set; }
		IList<IItemResponseContainer> Errors { get; set; }
		bool HasErrors { get; }
	}
}
