using System.Web.Hosting;
using Prinemex.WebService.WCF.Service.Configuration;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    /// <summary>
    /// Adds cache lifetimes and preview paths to the base settings. The lifetimes come from
    /// appSettings; the two preview paths are fixed.
    /// </summary>
    public class WCFServiceConfiguration2 : WCFServiceConfiguration, IWCFServiceConfiguration2, IWebServiceConfiguration2
    {
        /// <summary>
        /// Creates a new instance of WCFServiceConfiguration2
        /// </summary>
        /// <param name="logger">Logging service.</param>
        public WCFServiceConfiguration2(ILogging logger) : base(logger)
        {
        }

        /// <summary>
        /// Cache-Time-To-Live of prinemex-User-Objects
        /// </summary>
        public int CacheUsersMinutes
        {
            // A missing or non-numeric value reads as 0 minutes; the same holds for the other
            // cache lifetimes.
            get { return this.ReadFromConfig<int>("CacheUsersMinutes"); }
        }

        /// <summary>
        /// Cache-Time-To-Live of prinemex-UserGroup-Objects
        /// </summary>
        public int CacheUserGroupsMinutes
        {
            get { return this.ReadFromConfig<int>("CacheUserGroupsMinutes"); }
        }

        /// <summary>
        /// cache-Time-To-Live of generated HTML-Previews
        /// </summary>
        public int CacheHtmlPreviewsMinutes
        {
            get { return this.ReadFromConfig<int>("CacheHtmlPreviewsMinutes"); }
        }

        /// <summary>
        /// Storage-Path of cached HTML-Previews
        /// </summary>
        public string HtmlPreviewsCachePath
        {
            get
            {
                // A fixed folder name, not read from appSettings; the templates path below is
                // fixed the same way.
                return "PreviewCache";
            }
        }

        /// <summary>
        /// Storage-Path for html-Preview templates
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
