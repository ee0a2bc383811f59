using System.Web.Http;

namespace Prinemex.WebService.WebAPI.Compression
{
    /// <summary>
    /// Registers the compressino handler.
    /// </summary>
    public static class CompressionConfig
    {
        /// <summary>
        /// Registers the global compression handler.
        /// </summary>
        /// <param name="config">The http configuratino to register.</param>
        public static void Register(HttpConfiguration config)
        {
            // Index 0 makes this the outermost handler, so it sees the final response of every
            // other handler.
            config.MessageHandlers.Insert(0, new CompressionHandler());
        }
    }
}
