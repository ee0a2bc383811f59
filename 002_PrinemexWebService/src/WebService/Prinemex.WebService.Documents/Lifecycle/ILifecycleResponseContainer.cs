/*
 * Returns lifecycle responses for the document and for its object type, which makes four period
 * sets in total.
 */
namespace Prinemex.WebService.Documents.Lifecycle
{
	using Prinemex.WebService.Response;

	public interface ILifecycleResponseContainer  : IResponseContainer
	{
		ILifecycleResponse Document { get; set; }
		ILifecycleResponse ObjectType { get; set; }
	}
}
