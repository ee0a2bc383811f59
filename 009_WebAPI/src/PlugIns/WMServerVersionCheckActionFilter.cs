using System;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;

namespace Prinemex.WebService.WebAPI.PlugIns
{
    /// <summary>
    /// Filter class to check the requested minimum prinemex server version against the actually installed.
    /// If the installed version is lower than the requested then error 10210 will be raised.
    /// </summary>
    public class WMServerVersionCheckActionFilter : ActionFilterAttribute
    {
        /// <summary>
        /// The requested or plug-in application prinemex server version.
        /// </summary>
        private Version requiredServerVersion;


        /// <summary>
        /// Initializes a new instance of the <see cref="WMServerVersionCheckActionFilter"/> class.
        /// </summary>
        public WMServerVersionCheckActionFilter()
        {
            // Null means the requirement is taken from the plug-in controller on the first action.
            this.requiredServerVersion = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WMServerVersionCheckActionFilter"/> class.
        /// </summary>
        /// <param name="serverVersion">The requested or plug-in application prinemex server version.</param>
        /// <exception cref="System.ArgumentException">'serverVersion' cannot be null or whitespace;serverVersion</exception>
        public WMServerVersionCheckActionFilter(string serverVersion)
        {
            if (string.IsNullOrWhiteSpace(serverVersion))
            {
                throw new ArgumentException("'serverVersion' cannot be null or whitespace.", "serverVersion");
            }

            this.requiredServerVersion = new Version(serverVersion);
        }


        /// <summary>
        /// Executed before the action for which this filter was defined executes.
        /// </summary>
        /// <param name="actionContext">The action context.</param>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            base.OnActionExecuting(actionContext);

            // Server details are looked up once and kept in Global for all later requests.
            if (Global.WMServerDetails == null)
            {
                Global.WMServerDetails = PrinemexServerTools.GetPrinemexServerDetails();
            }

            PlugInBaseController plugInBaseController = actionContext.ControllerContext.Controller as PlugInBaseController;

            // A version given to the constructor wins; otherwise the controller's
            // RequiredMinServerVersion is copied into this filter and kept for later calls.
            if ((this.requiredServerVersion == null) && ((object)plugInBaseController != null))
            {
                this.requiredServerVersion = plugInBaseController.RequiredMinServerVersion;
            }

            if ((this.requiredServerVersion != null) && (this.requiredServerVersion > Global.WMServerDetails.WMServerVersion))
            {
                IWebServiceErrorFactory webServiceErrorFactory = new WebServiceErrorFactory();
                IWebServiceError webServiceError = webServiceErrorFactory.CreateWebServiceError(ErrorCodes.UnsupportedPrinemexServerVersion, requiredServerVersion.ToString());

                // The installed version is appended so the message states both versions.
                webServiceError.Message = webServiceError.Message + string.Format(" Found prinemex server version: {0}", Global.WMServerDetails.WMServerVersion.ToString());

                // Throwing here stops the action from running.
                throw new WebServiceException(webServiceError);
            }
        }
    }
}
