using Prinemex.WebService.WCF.Service.Configuration;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    /// <summary>
    /// Adds the default domain setting to the inherited settings.
    /// </summary>
    public class WCFServiceConfiguration4 : WCFServiceConfiguration3, IWCFServiceConfiguration4, IWebServiceConfiguration4
    {
        /// <summary>
        /// Creates a new instance of WCFServiceConfiguration4
        /// </summary>
        /// <param name="logger">Logging service.</param>
        public WCFServiceConfiguration4(ILogging logger) : base(logger)
        {
        }

        /// <summary>
        /// prinemex system-server-domain to prefix given user-accounts if they don't contain a specific domain-definition.
        /// e.g. "acbc" prefixes "guest" to "acbc\guest, but given user account "root\guest" is untouched.
        /// </summary>
        public string DefaultDomain
        {
            // A missing key reads as null. The prefixing described above is done by whatever uses
            // this value, not here.
            get { return this.ReadFromConfig<string>("DefaultDomain"); }
        }
    }
}
