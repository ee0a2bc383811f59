using System.Collections.Generic;

namespace Prinemex.WebService.WebAPI.PlugIns
{
    /// <summary>
    /// <para>An interface which defines routes to be provided to the routing framework.</para>
    /// </summary>
    public interface IRouteProvider
    {
        /// <summary>
        /// The definition of routes to provide for the routing framework. Defines controller, route, url and parameters.
        /// </summary>
        IEnumerable<RouteSettings> RoutesSettings { get; }
    }
}
