using System.Collections.ObjectModel;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.ObjectTypes.DTO.Impl;
using Swashbuckle.Swagger.Annotations;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Caching;
using Prinemex.WebService.ObjectTypes.IndexMask.DTO;

namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// Controller to get object types.
    /// </summary>
    [WebAPIAuthorize]
    [CacheControl]
    [SwaggerResponse(HttpStatusCode.Unauthorized, "The request could not be authenticated")]
    [SwaggerResponse(HttpStatusCode.Forbidden, "Forbidden")]
    [SwaggerResponse(HttpStatusCode.BadRequest, "Invalid or missing parameters")]
    public sealed class ObjectTypesController : BaseController
    {
        /// <summary>
        /// The DTO controller for object types.
        /// </summary>
        private IObjectTypesControllerDTO objectTypesControllerDTO;

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectTypesController"/> class.
        /// </summary>
        /// <param name="objectTypesControllerDTO">The DTO controller.</param>
        public ObjectTypesController(IObjectTypesControllerDTO objectTypesControllerDTO)
        {
            // The DTO controller is not null-checked. A null one fails only when an action runs.
            this.objectTypesControllerDTO = objectTypesControllerDTO;
        }

        /// <summary>
        /// Gets an index mask data response container.
        /// </summary>
        /// <returns>The http request result.</returns>
        [ResponseType(typeof(IndexMaskDataResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage GetIndexMaskData([FromBody] GetIndexMaskDataDTO parameter)
        {
            // POST carries the query in the body. A missing body binds a null parameter, which is
            // passed on unchecked.
            return this.CreateResponseMessage(
                this.Request,
                this.objectTypesControllerDTO.GetIndexMaskData(parameter),
                HttpStatusCode.OK);
        }

        /// <summary>
        /// Reads a object types response container.
        /// </summary>
        /// <returns>The http request result.</returns>
        [ResponseType(typeof(ObjectTypeResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage GetObjectType([FromBody] GetObjectTypeDTO parameter)
        {
            // This is a read despite the POST: the lookup parameters travel in the body.
            return this.CreateResponseMessage(
                this.Request,
                this.objectTypesControllerDTO.GetObjectType(parameter),
                HttpStatusCode.OK);
        }

        /// <summary>
        /// Reads a object types response container.
        /// </summary>
        /// <returns>The http request result.</returns>
        [ResponseType(typeof(Collection<ObjectTypeResponseContainerDTO>))]
        [HttpGet]
        public HttpResponseMessage GetObjectTypes()
        {
            // The only parameterless read here, so it is a GET. Success is always 200, and errors
            // arrive as exceptions mapped by the exception filter.
            return this.CreateResponseMessage(
                this.Request,
                this.objectTypesControllerDTO.GetObjectTypes(),
                HttpStatusCode.OK);
        }
    }
}
