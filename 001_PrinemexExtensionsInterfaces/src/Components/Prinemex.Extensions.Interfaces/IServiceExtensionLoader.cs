/*
 * Asynchronously supplies a service extension of a requested class type that implements
 * IServiceExtension.
 */
using System.Threading.Tasks;

namespace Prinemex.WebService.Extensions
{
    public interface IServiceExtensionLoader
    {
        Task<T> GetServiceExtension<T>() where
           T : class, IServiceExtension;
    }
}
