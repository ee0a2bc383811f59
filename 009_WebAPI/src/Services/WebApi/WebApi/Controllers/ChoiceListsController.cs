using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Swashbuckle.Swagger.Annotations;
using Prinemex.WebService.ChoiceLists.DTO;
using Prinemex.WebService.ChoiceLists.DTO.Impl;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Caching;

namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// Controller to get choicelists.
    /// </summary>
    [WebAPIAuthorize]
    [CacheControl]
    [SwaggerResponse(HttpStatusCode.Unauthorized, "The request could not be authenticated")]
    [SwaggerResponse(HttpStatusCode.Forbidden, "Forbidden")]
    [SwaggerResponse(HttpStatusCode.BadRequest, "Invalid or missing parameters")]
    public class ChoiceListsController : BaseController
    {
        /// <summary>
        /// The DTO controller for choicelists.
        /// </summary>
        private IChoiceListsControllerDTO choiceListsControllerDTO;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChoiceListsController"/> class.
        /// </summary>
        /// <param name="choiceListsControllerDTO">The DTO controller.</param>
        public ChoiceListsController(IChoiceListsControllerDTO choiceListsControllerDTO)
        {
            // The DTO controller is not null-checked. A null one fails only when an action runs.
            this.choiceListsControllerDTO = choiceListsControllerDTO;
        }

        /// <summary>
        /// Reads a choicelists response container.
        /// </summary>
        /// <returns>The http request result.</returns>
        [ResponseType(typeof(ChoiceListsResponseContainerDTO))]
        [HttpGet]
        [CacheControl(MaxAge = 60)]
        public HttpResponseMessage GetChoiceLists()
        {
            // Success is always 200. Failures from the DTO call surface as exceptions, which
            // WebServiceExceptionFilter turns into status codes.
            return this.CreateResponseMessage(
                this.Request,
                this.choiceListsControllerDTO.GetChoiceLists(),
                HttpStatusCode.OK);
        }
    }
}
