/*
 * Adds a response detail level to the item parameter for delete calls.
 */
namespace Prinemex.WebService.Common
{
	using Prinemex.WebService.Response;

	public interface IDeleteParameter : IItemParameter
	{
		ResponseDetailsType ResponseDetails { get; set; }
	}
}
