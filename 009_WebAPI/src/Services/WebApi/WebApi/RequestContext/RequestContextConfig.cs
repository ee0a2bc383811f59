using System.Web.Http;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.RequestContext
{
    /// <summary>
    /// Registers the handling of the web service request context (<see cref="Context.Impl.RequestContext"/>).
    /// </summary>
    public static class RequestContextConfig
    {
        /// <summary>
        /// Adds the <see cref="RequestContextHandler"/> to the message handlers of the configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        public static void Register(HttpConfiguration config)
        {
            Global.WriteStartupLog("Add the request context handler...", LogLevel.Trace);
            config.MessageHandlers.Add(new RequestContextHandler());
        }
    }
}
