using System.Linq;
using Prinemex.WebService.WCF.Service.Configuration;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    /// <summary>
    /// Adds the client language, host URL and access token settings.
    /// </summary>
    public class WCFServiceConfiguration3 : WCFServiceConfiguration2, IWCFServiceConfiguration3, IWebServiceConfiguration3 
    {
        /// <summary>
        /// Creates a new instance of WCFServiceConfiguration3
        /// </summary>
        /// <param name="logger">Logging service.</param>
        public WCFServiceConfiguration3(ILogging logger) : base(logger)
        {
        }

        /// <summary>
        /// TRUE: evaluates the language of the client from the http header and uses the prefered object type language.
        /// FALSE: the object type language from the data dictionary is used
        /// </summary>
        public bool EvaluateClientLanguage
        {
            // A missing or invalid value reads as false, which selects the data dictionary
            // language.
            get { return this.ReadFromConfig<bool>("EvaluateClientLanguage"); }
        }

        /// <summary>
        /// URL of the web service, e.g. http://localhost/prinemex.webservice
        /// If this value is not set, the URL is created automatically
        /// 
        /// Attention: Prinemex extensions use the URL to create objects libraries, surfaces (URL query params!),
        /// multiframes (context menus etc.), ...
        /// </summary>
        public string Host
        {
            // A missing key reads as null, which is the "not set" case described above.
            get { return this.ReadFromConfig<string>("Host"); }
        }
        /// <summary>
        /// this access token is mandatory if the relevant service method yet doesn't implement authorization.
        /// 
        /// Otherwise you ignore this value
        /// </summary>
        public string AccessToken
        {
            // A missing key reads as null, like every string setting here.
            get { return this.ReadFromConfig<string>("AccessToken"); }
        }

    }
}
