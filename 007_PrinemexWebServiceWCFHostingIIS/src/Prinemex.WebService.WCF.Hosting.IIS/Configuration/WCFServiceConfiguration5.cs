using Prinemex.WebService.Authentication;
using Prinemex.WebService.Configuration;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WCF.Service.Configuration;

namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    public partial class WCFServiceConfiguration5 : WCFServiceConfiguration4, IWCFServiceConfiguration5, IWebServiceConfiguration5
    {
        /// <summary>
        /// Creates a new instance of WCFServiceConfiguration5
        /// </summary>
        /// <param name="logger">Logging service.</param>
        public WCFServiceConfiguration5(ILogging logger) : base(logger)
        {
        }
    }
}
