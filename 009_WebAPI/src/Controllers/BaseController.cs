using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Mapping;

namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// Base controller class for all web API controllers.
    /// </summary>
    public abstract class BaseController : ApiController
    {
        /// <summary>
        /// Gets or sets the authentication context.
        /// </summary>
        /// <value>
        /// The authentication context.
        /// </value>
        public IAuthenticationContext AuthenticationContext { get; set; }

        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        protected ILogging Logger { get; set; }

        /// <summary>
        /// Gets or sets the mapping manager.
        /// </summary>
        /// <value>
        /// The mapping manager.
        /// </value>
        protected IMappingManager MappingManager { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseController"/> class.
        /// </summary>
        public BaseController() : base()
        {
            // Taken from the application-wide Global instances rather than DI, so every controller
            // shares them.
            this.Logger = Global.Logger;
            this.MappingManager = Global.MappingManager;
        }

        /// <summary>
        /// Initializes the controller which was instantiate.
        /// </summary>
        /// <param name="controllerContext">The controller context.</param>
        protected override void Initialize(System.Web.Http.Controllers.HttpControllerContext controllerContext)
        {
            // The cast keeps this block to controllers derived from BaseController.
            BaseController baseController = controllerContext.Controller as BaseController;
            if ((object)baseController != null)
            {
                try
                {
                    // A missing current context is not an error; the controller just keeps a null
                    // AuthenticationContext.
                    IAuthenticationContext authenticationContext = Prinemex.WebService.Authentication.Impl.AuthenticationContext.Current;
                    if (authenticationContext != null)
                    {
                        baseController.AuthenticationContext = authenticationContext;

                        // HttpContext.Current is null outside the ASP.NET pipeline, so the items
                        // are only stored when it exists.
                        if (HttpContext.Current != null)
                        {
                            // Items.Add throws if a key already exists for this request; the catch
                            // then resets AuthenticationContext to null although it had been set.
                            HttpContext.Current.Items.Add("##authContext##", authenticationContext);
                            HttpContext.Current.Items.Add("##requestContextLCID##", Context.Impl.RequestContext.Current.LCID);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged and swallowed so the request goes on without an
                    // authentication context.
                    Logger.Write("Error during setting the authentication context of the controller: " + ex.Message, LogLevel.ERROR);
                    baseController.AuthenticationContext = null;
                }
            }

            // Runs in every case, including after a failure above.
            base.Initialize(controllerContext);
        }

        /// <summary>
        /// Creates the response message.
        /// </summary>
        /// <typeparam name="T">The return type.</typeparam>
        /// <param name="request">The request.</param>
        /// <param name="content">The content.</param>
        /// <param name="status">The status code.</param>
        /// <param name="compressed">Compress the content or not.</param>
        /// <returns>The <see cref="HttpResponseMessage"/> instance.</returns>
        /// <exception cref="System.ArgumentNullException">request</exception>
        protected HttpResponseMessage CreateResponseMessage<T>(HttpRequestMessage request, T content, HttpStatusCode status = HttpStatusCode.OK, bool compressed = true)
        {
            // Properties.Add throws if "compress" is already present, so this may be called only
            // once per request.
            request.Properties.Add("compress", compressed);
            // CreateResponse negotiates the formatter and always yields 200, so the requested
            // status is set afterwards.
            HttpResponseMessage response = request.CreateResponse(content);
            response.StatusCode = status;

            return response;
        }
    }
}
