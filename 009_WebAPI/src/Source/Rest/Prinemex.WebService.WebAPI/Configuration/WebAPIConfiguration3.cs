/*
 * Adds three settings, each read from application settings on every access. EvaluateClientLanguage
 * yields false, with a logged warning, when it is missing or not a boolean. Host and AccessToken
 * are returned as raw strings, and are null without a warning when their key is absent.
 */
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// <see cref="IWebAPIConfiguration3"/>
    /// </summary>
    public class WebAPIConfiguration3 : WebAPIConfiguration2, IWebAPIConfiguration3
    {
        /// <summary>
        /// <see cref="IWebAPIConfiguration3"/>
        /// </summary>
        public WebAPIConfiguration3(ILogging logger) : base(logger)
        {
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration3"/>
        /// </summary>
        public bool EvaluateClientLanguage
        {
            get
            {
                return ReadFromConfig<bool>(nameof(EvaluateClientLanguage));
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration3"/>
        /// </summary>
        public string Host
        {
            get
            {
                return ReadFromConfig<string>(nameof(Host));
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration3"/>
        /// </summary>
        public string AccessToken
        {
            get
            {
                // The value is returned exactly as stored in the configuration; nothing here
                // checks or transforms it.
                return ReadFromConfig<string>(nameof(AccessToken));
            }
        }
    }
}
