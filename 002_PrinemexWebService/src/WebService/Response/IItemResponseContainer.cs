/*
 * Response container carrying one object as its item.
 */
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Response
{
	public interface IItemResponseContainer : IResponseContainer
	{
		IWSObject Item { get; set; }
  }
}
