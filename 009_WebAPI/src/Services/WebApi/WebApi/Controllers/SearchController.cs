using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using Prinemex.WebService.Response.DTO;
using Prinemex.WebService.Search;
using Prinemex.WebService.Search.DTO;
using Prinemex.WebService.Search.DTO.Impl;
using Swashbuckle.Swagger.Annotations;
using Prinemex.WebService.WebAPI.Authentication;
using Prinemex.WebService.WebAPI.Caching;

namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// Controller to handle searches.
    /// </summary>
    [WebAPIAuthorize]
    [CacheControl(MaxAge = 10)]
    [SwaggerResponse(HttpStatusCode.Unauthorized, "The request could not be authenticated")]
    [SwaggerResponse(HttpStatusCode.Forbidden, "Forbidden")]
    [SwaggerResponse(HttpStatusCode.BadRequest, "Invalid or missing parameters")]
    public sealed class SearchController : BaseController
    {
        /// <summary>
        /// The DTO controller for searches.
        /// </summary>
        private ISearchControllerDTO searchControllerDTO;

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchController"/> class.
        /// </summary>
        /// <param name="searchControllerDTO">The DTO controller.</param>
        public SearchController(ISearchControllerDTO searchControllerDTO)
        {
            // The DTO controller is not null-checked. A null one fails only when an action runs.
            this.searchControllerDTO = searchControllerDTO;
        }

        /// <summary>
        /// Performs a search.
        /// </summary>
        /// <param name="parameter">The search.</param>
        /// <returns>The http request result.</returns>
        [ResponseType(typeof(SearchResponseContainerDTO))]
        [HttpPost]
        public async Task<HttpResponseMessage> Search([FromBody]SearchDTO parameter)
        {
            SearchResponseContainerDTO searchResponse = null;
            // Query is tested before AsyncQuery, so a mode with both flags runs the synchronous
            // search. A mode with neither flag sends 200 with a null container. A missing body
            // makes parameter null, and reading Mode then throws, which the exception filter
            // answers with 500.
            if (parameter.Mode.HasFlag(SearchMode.Query))
            {
                searchResponse = this.searchControllerDTO.Search(parameter);
            }
            else if (parameter.Mode.HasFlag(SearchMode.AsyncQuery))
            {
                searchResponse = await this.searchControllerDTO.SearchAsync(parameter);
            }

            return this.CreateResponseMessage(this.Request, searchResponse, HttpStatusCode.OK);
        }

        /// <summary>
        /// Moves a search cursor.
        /// </summary>
        /// <param name="parameter">The search cursor movement.</param>
        /// <returns>The http request result.</returns>
        [ResponseType(typeof(SearchResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage GetResult([FromBody]GetSearchResultDTO parameter)
        {
            // Moves the cursor of a search created by Search. Success is always 200.
            return this.CreateResponseMessage(
                this.Request,
                this.searchControllerDTO.GetResult(parameter),
                HttpStatusCode.OK);
        }

        /// <summary>
        /// Disposes a search.
        /// </summary>
        /// <param name="parameter">The search.</param>
        /// <returns>The http request result.</returns>
        [ResponseType(typeof(ResponseContainerDTO))]
        [HttpPost]
        public HttpResponseMessage DisposeSearch([FromBody]DisposeSearchDTO parameter)
        {
            // Releases a search created by Search. Success is always 200, and errors arrive as
            // exceptions mapped by the exception filter.
            return this.CreateResponseMessage(
                this.Request,
                this.searchControllerDTO.DisposeSearch(parameter),
                HttpStatusCode.OK);
        }
    }
}
