using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Dispatcher;
using Swashbuckle.Swagger.Annotations;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.PlugIns;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Controllers;

namespace Prinemex.WebService.WebAPI.PlugIns
{
    /// <summary>
    /// Represents a plug-in controller.
    /// </summary>
    /// <remarks>Inheritors must be public, non-abstract types.</remarks>
    [WebAPIAuthorize]
    [SwaggerResponse(System.Net.HttpStatusCode.Unauthorized, "The request could not be authenticated")]
    [SwaggerResponse(System.Net.HttpStatusCode.Forbidden, "Forbidden")]
    [SwaggerResponse(System.Net.HttpStatusCode.BadRequest, "Invalid or missing parameters")]
    public abstract class PlugInBaseController : BaseController, IRouteProvider, IPlugInController
    {
        /// <summary>
        /// Set once in the constructor; derived classes change the requirement by overriding
        /// RequiredMinServerVersion, not this field.
        /// </summary>
        private readonly Version _requiredMinServerVersion;

        /// <summary>
        /// Gets the plug-in route settings.
        /// </summary>
        public abstract IEnumerable<RouteSettings> RoutesSettings { get; }

        /// <summary>
        /// Instances are also resolved at startup by PlugInConfig only to read RoutesSettings, so
        /// derived constructors run outside any request.
        /// </summary>
        public PlugInBaseController() : base()
        {
            _requiredMinServerVersion = new Version(6, 0, 0, 0);
        }

        #region GENERAL CHECKS

        /// <summary>
        /// Determines that the plug-in controller requests a minimum version of the prinemex server which is installed.
        /// It is recommended to override it if the plug-in is not able to work with any prinemex server version.
        /// </summary>
        public virtual Version RequiredMinServerVersion
        {
            get
            {
                return _requiredMinServerVersion;
            }
        }

        #endregion
    }
}
