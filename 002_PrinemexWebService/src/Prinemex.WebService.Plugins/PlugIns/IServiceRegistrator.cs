/*
 * Registers an implementer's services into a given Unity container.
 */
using Unity;

namespace Prinemex.WebService.PlugIns
{
	public interface IServiceRegistrator
	{
		void RegisterServices(IUnityContainer container);
	}
}
