// An example plug-in of the Prinemex web service: the Web API loads every assembly under PLUGIN_PATH at start,
// runs its IServiceRegistrator and IMappingConfiguration, and maps the routes of its PlugInBaseController behind the
// same authentication chain as the service's own routes.
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.PlugIns;
using Prinemex.WebService.WebAPI.PlugIns;
using Unity;

namespace Prinemex.WebService.ExamplePlugIn
{
    /// <summary>
    /// The body returned by Greet. UserID is left to AutoMapper's same-name mapping from the user
    /// container, while Greeting is filled in afterwards by the greeting service.
    /// </summary>
    public class GreetingDTO
    {
        public string Greeting { get; set; }

        public long UserID { get; set; }
    }

    public interface IGreetingService
    {
        string Greet(string fullUserName);
    }

    public class GreetingService : IGreetingService
    {
        public string Greet(string fullUserName)
        {
            return "Hello, " + fullUserName + "!";
        }
    }

    /// <summary>
    /// Unity resolves ExampleController's constructor arguments from the container, so without this
    /// registration the IGreetingService argument could not be built.
    /// </summary>
    public class ExampleServiceRegistrator : IServiceRegistrator
    {
        public void RegisterServices(IUnityContainer container)
        {
            container.RegisterType<IGreetingService, GreetingService>();
        }
    }

    public class ExampleMappingConfiguration : IMappingConfiguration
    {
        public void ConfigureMappings(IMapperConfigurationExpression config)
        {
            // Greeting is ignored because the source has no member for it, which keeps the map
            // from reporting it as unmapped. The controller sets it after mapping.
            config.CreateMap<IUserDetailsResponseContainer, GreetingDTO>()
                .ForMember(d => d.Greeting, opt => opt.Ignore());
        }
    }

    public class ExampleController : PlugInBaseController
    {
        private readonly IAuthenticationController authenticationController;
        private readonly IGreetingService greetingService;

        public ExampleController(IAuthenticationController authenticationController, IGreetingService greetingService)
        {
            this.authenticationController = authenticationController;
            this.greetingService = greetingService;
        }

        /// <summary>
        /// The one route fixes the controller to "Example" and takes the action from the URL, so a
        /// GET of example/Greet reaches Greet.
        /// </summary>
        public override IEnumerable<RouteSettings> RoutesSettings
        {
            get
            {
                yield return new RouteSettings
                {
                    Name = "ExamplePlugIn",
                    RouteTemplate = "example/{action}",
                    Defaults = new { controller = "Example" }
                };
            }
        }

        [HttpGet]
        public HttpResponseMessage Greet()
        {
            // One user container feeds both the mapped UserID and the full name given to the
            // greeting service.
            IUserDetailsResponseContainer user = authenticationController.IsValidUser();
            GreetingDTO greeting = MappingManager.Mapper.Map<GreetingDTO>(user);
            // For example, a full user name of "Admin" gives "Hello, Admin!".
            greeting.Greeting = greetingService.Greet(user.FullUserName);
            return CreateResponseMessage(Request, greeting, HttpStatusCode.OK);
        }
    }
}
