using System.Web.Http;

namespace Prinemex.WebService.WebAPI.Caching
{
    /// <summary>
    /// Provides a Register function that registers the CachingHandler.
    /// </summary>
    public static class CachingConfig
    {
        /// <summary type="Register">
        /// Registers the CachingHandler.
        /// </summary>
        /// <param name="config">the HttpConfiguration</param>
        public static void Register(HttpConfiguration config)
        {
            // The handler runs for every request; a null Global.HashTagGenerator makes the
            // constructor throw here at registration.
            config.MessageHandlers.Add(new CachingHandler(Global.HashTagGenerator));
        }
    }
}
