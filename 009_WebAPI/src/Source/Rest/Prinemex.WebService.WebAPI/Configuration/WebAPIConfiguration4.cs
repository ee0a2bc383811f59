/*
 * Adds DefaultDomain, read from the application setting of that name on every access.
 */
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// <see cref="IWebAPIConfiguration4"/>
    /// </summary>
    public class WebAPIConfiguration4 : WebAPIConfiguration3, IWebAPIConfiguration4
    {
        /// <summary>
        /// <see cref="IWebAPIConfiguration4"/>
        /// </summary>
        public WebAPIConfiguration4(ILogging logger) : base(logger)
        {
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration4"/>
        /// </summary>
        public string DefaultDomain
        {
            get
            {
                // Returns null without a logged warning when the key is absent, because a missing
                // string converts to null.
                return ReadFromConfig<string>(nameof(DefaultDomain));
            }
        }
    }
}
