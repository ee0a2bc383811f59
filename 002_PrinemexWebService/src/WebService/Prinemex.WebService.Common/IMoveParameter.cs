/*
 * Extends a source-and-target parameter with the response detail level for move calls.
 */
namespace Prinemex.WebService.Common
{
	using Prinemex.WebService.Response;

	public interface IMoveParameter : ISourceTargetParameter
	{
		ResponseDetailsType ResponseDetails { get; set; }
	}
}
