using AutoMapper;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Swashbuckle.Examples;
using Swashbuckle.Swagger.Annotations;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Attributes.DTO.Impl;
using Prinemex.WebService.WebAPI.ApiExamples.Attributes;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Caching;
using Prinemex.WebService.WebAPI.Response;

namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// The attributes controller to retrieve the attributes.
    /// </summary>
    [WebAPIAuthorize]
    [SwaggerResponse(HttpStatusCode.Unauthorized, "The request could not be authenticated")]
    [SwaggerResponse(HttpStatusCode.Forbidden, "Forbidden")]
    [SwaggerResponse(HttpStatusCode.BadRequest, "Invalid or missing parameters")]
    [CacheControl]
    public sealed class AttributesController : BaseController
    {
        /// <summary>
        /// The attributes controller DTO interface.
        /// </summary>
        private IAttributesControllerDTO attributesController;

        /// <summary>
        /// Initializes a new instance of the <see cref="AttributesController"/> class.
        /// </summary>
        /// <param name="attributesController">The attributes controller.</param>
        /// <exception cref="System.ArgumentNullException">attributesController.</exception>
        public AttributesController(IAttributesControllerDTO attributesController)
        {
            // Fails at construction when the container supplies no DTO layer, rather than on the
            // first request.
            this.attributesController = attributesController ?? throw new ArgumentNullException(nameof(attributesController));
        }

        /// <summary>
        ///  Retrieves the attributes (client attributes/filter attributes).
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>The attributes.</returns>
        [HttpPost]
        [SwaggerRequestExample(typeof(AttributeFlagsValuesDTO), typeof(AttributeFlagsValuesDTOExamples))]
        [SwaggerResponseExample(HttpStatusCode.OK, typeof(GetAttributesResponseContainerDTOExamples))]
        [ResponseType(typeof(GetAttributesResponseContainerDTO))]
        public HttpResponseMessage GetAttributes(AttributeFlagsValuesDTO parameter)
        {
            // The body-bound parameter is passed on unchanged; this action makes no null or
            // validity check of its own.
            var responseContainer = this.attributesController.GetAttributes(parameter);

            // The status is 200 whatever the container holds, and the response is marked for
            // compression, because only the defaults of CreateResponseMessage apply.
            return CreateResponseMessage(this.Request, responseContainer);
        }

        /// <summary>
        /// Gets all attributes including the attributes of the fixed sub folder type <see cref="SubFolderType.Attributtinformation" />.
        /// </summary>
        /// <returns>The all attributes.</returns>
        [HttpGet, HttpPost]
        [SwaggerResponseExample(HttpStatusCode.OK, typeof(GetAllAttributesResponseContainerDTOExample))]
        [ResponseType(typeof(GetAllAttributesResponseContainerDTO))]
        public HttpResponseMessage GetAllAttributes()
        {
            // Reachable by GET and POST alike; it takes no input, so both verbs result in the same
            // call.
            var responseContainer = this.attributesController.GetAllAttributes();

            return CreateResponseMessage(this.Request, responseContainer);
        }
    }
}
