using Prinemex.WebService.Configuration;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    /// <summary>
    /// Adds the JWT lifetime and the preview main template settings.
    /// </summary>
    public class WCFServiceConfiguration6 : WCFServiceConfiguration5, Prinemex.WebService.WCF.Service.Configuration.IWCFServiceConfiguration6, IWebServiceConfiguration6
    {
        /// <summary>
        /// Creates a new instance of WCFServiceConfiguration6
        /// </summary>
        /// <param name="logger">Logging service.</param>
        public WCFServiceConfiguration6(ILogging logger) : base(logger)
        {
        }


        /// <summary>
        /// Refreshment time for the json web token (jwt)
        /// </summary>
        public int? JwtTimeToLiveMinutes
        {
            // Read as int? so that a missing or invalid value gives null rather than 0. Callers
            // can then tell "not configured" apart from zero.
            get { return this.ReadFromConfig<int?>("JwtTimeToLiveMinutes"); }
        }

        /// <summary>
        /// html preview template - main part
        /// This page defines the layout of a preview. The content is inserted by the return json.
        /// An example html page is included ("sample.html"). If you want to support another branding, you can manipulate this file.
        /// It is highly recommended to store the main template in the default template folder ("PreviewTemplate") and
        /// define the relative path as value of this app setting (e.g. PreviewTemplate\sample.html)
        /// </summary>
        public string HtmlPreviewMainTemplate
        {
            // A missing key reads as null.
            get { return this.ReadFromConfig<string>("HtmlPreviewMainTemplate"); }
        }
    }
}
