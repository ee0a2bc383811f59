using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.SystemDetails.DTO;
using Prinemex.WebService.SystemDetails.DTO.Impl;
using Swashbuckle.Swagger.Annotations;
using Prinemex.WebService.WebAPI.Caching;

namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// Controller to get the server version and platform.
    /// </summary>
    [CacheControl]
    public class SystemDetailsController : BaseController
    {
        /// <summary>
        /// The systemmetails DTO controller.
        /// </summary>
        private ISystemDetailsControllerDTO _systemDetailsControllerDTO;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemDetailsController"/> class.
        /// </summary>
        /// <param name="systemDetailsControllerDTO">The systemmetails DTO controller.</param>
        public SystemDetailsController(ISystemDetailsControllerDTO systemDetailsControllerDTO)
        {
            // Unlike the other controllers here, this one has no WebAPIAuthorize attribute.
            _systemDetailsControllerDTO = systemDetailsControllerDTO;
        }

        /// <summary>
        /// Gets the system details.
        /// </summary>
        /// <returns>The http response message.</returns>
        [ResponseType(typeof(SystemDetailsResponseContainerDTO))]
        [HttpGet]
        public HttpResponseMessage GetSystemDetails()
        {
            SystemDetailsResponseContainerDTO systemDetailsContainer = this._systemDetailsControllerDTO.GetSystemDetails();

            // CreateResponse negotiates the body format from the request, unlike the
            // CreateResponseMessage used by the other controllers.
            HttpResponseMessage response = this.Request.CreateResponse(systemDetailsContainer);
            response.StatusCode = HttpStatusCode.OK;

            return response;
        }
    }
}
