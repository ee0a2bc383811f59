/*
 * Extends a source-and-target parameter with the response detail level wanted for a copy.
 */
namespace Prinemex.WebService.Common
{
	using Prinemex.WebService.Response;

	public interface ICopyParameter : ISourceTargetParameter
	{
		ResponseDetailsType ResponseDetails { get; set; }
	}
}
