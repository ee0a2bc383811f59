/*
 * Response container whose single item is an IWSObjectI18N carrying display names.
 */
using Prinemex.WebService.Response;

namespace Prinemex.WebService.I18N
{
	public interface IItemResponseContainerI18N : IResponseContainer
	{
		IWSObjectI18N Item { get; set; }
	}
}
