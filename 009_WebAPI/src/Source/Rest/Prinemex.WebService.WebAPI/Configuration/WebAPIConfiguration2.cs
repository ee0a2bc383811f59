/*
 * Adds cache lifetime settings and fixed HTML preview folder names to the base configuration. The
 * three minute values are read from application settings on every access through ReadFromConfig. A
 * missing or non-numeric value gives 0 after a logged warning. The two path properties are
 * constants and do not read the configuration.
 */
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// <see cref="IWebAPIConfiguration2"/>
    /// </summary>
    public class WebAPIConfiguration2 : WebAPIConfiguration, IWebAPIConfiguration2
    {
        /// <summary>
        /// <see cref="IWebAPIConfiguration2"/>
        /// </summary>
        public WebAPIConfiguration2(ILogging logger) : base(logger)
        {
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration2"/>
        /// </summary>
        public int CacheUsersMinutes
        {
            get
            {
                // The key equals the property name, "CacheUsersMinutes", and the next two
                // properties follow the same pattern.
                return ReadFromConfig<int>(nameof(CacheUsersMinutes));
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration2"/>
        /// </summary>
        public int CacheUserGroupsMinutes
        {
            get
            {
                return ReadFromConfig<int>(nameof(CacheUserGroupsMinutes));
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration2"/>
        /// </summary>
        public int CacheHtmlPreviewsMinutes
        {
            get
            {
                return ReadFromConfig<int>(nameof(CacheHtmlPreviewsMinutes));
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration2"/>
        /// </summary>
        public string HtmlPreviewsCachePath
        {
            get
            {
                // This is a fixed relative folder name that no configuration key can change.
                return "PreviewCache";
            }
        }

        /// <summary>
        /// <see cref="IWebAPIConfiguration2"/>
        /// </summary>
        public string HtmlPreviewTemplatesPath
        {
            get
            {
                return "PreviewTemplate";
            }
        }
    }
}
