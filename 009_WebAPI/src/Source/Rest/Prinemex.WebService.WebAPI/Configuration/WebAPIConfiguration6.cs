/*
 * Adds the JWT lifetime and the main HTML preview template name, both read from application
 * settings on every access.
 */
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// <see cref="IWebAPIConfiguration6"/>
    /// </summary>
    public class WebAPIConfiguration6 : WebAPIConfiguration5, IWebAPIConfiguration6
    {
        /// <summary>
        /// <see cref="IWebAPIConfiguration6"/>
        /// </summary>
        public WebAPIConfiguration6(ILogging logger) : base(logger)
        {
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration6"/>
        /// </summary>
        public int? JwtTimeToLiveMinutes
        {
            get
            {
                // Because the type is nullable, a missing or non-numeric value gives null after a
                // logged warning, while "60" gives 60.
                return ReadFromConfig<int?>(nameof(JwtTimeToLiveMinutes));
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration6"/>
        /// </summary>
        public string HtmlPreviewMainTemplate
        {
            get
            {
                // Null, with no logged warning, when the key is absent.
                return ReadFromConfig<string>(nameof(HtmlPreviewMainTemplate));
            }
        }
    }
}
