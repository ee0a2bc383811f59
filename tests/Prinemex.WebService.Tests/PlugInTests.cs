/*
 * Calls the example plug-in's route as bob and checks the greeting built from the user's full name
 * and a positive UserID. It then calls the route with no credentials and expects 401.
 */
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>The example plug-in (examples/ExamplePlugIn), loaded from PLUGIN_PATH at start.</summary>
    [Collection("site")]
    public class PlugInTests
    {
        private readonly SiteFixture site;

        public PlugInTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void PlugInRouteServiceAndMappingWorkBehindTheSameAuthentication()
        {
            var greeting = JObject.Parse(SiteFixture.Body(site.Get("example/Greet", "bob", "bob123")));
            Assert.Equal("Hello, Bob Baker!", (string)greeting["Greeting"]);
            Assert.True((long)greeting["UserID"] > 0);

            // Without an Authorization header, the plug-in route is refused in the same way as the
            // built-in routes.
            Assert.Equal(HttpStatusCode.Unauthorized, site.Get("example/Greet").StatusCode);
        }
    }
}
