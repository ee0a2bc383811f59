/*
 * Sends plain HTTP requests through the shared fixture's helpers and checks the Web API's answers
 * by status code, headers and JSON body. The tests cover anonymous calls, Basic sign-in, bearer
 * and query-string tokens, ETag revalidation, gzip, CORS preflight, validation and exception error
 * bodies, and the request log the fixture exposes. Apart from the running site they share through
 * the xUnit collection, each test stands alone.
 */
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>
    /// The Web API site started as the README starts it: start-up, system details, sign-in, tokens and the
    /// request pipeline.
    /// </summary>
    [Collection("site")]
    public class WebApiTests
    {
        /// <summary>
        /// Shared fixture injected by xUnit; every request in these tests is built and sent through
        /// it.
        /// </summary>
        private readonly SiteFixture site;

        public WebApiTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void StartedSiteShowsItsVersionAndTheCaller()
        {
            // The pages are requested without credentials, so the user info page must report an
            // unauthenticated caller.
            Assert.Contains("Version 8.0.0.0", SiteFixture.Body(site.Get("Default.aspx")));
            Assert.Contains("IsAuthenticated:False", SiteFixture.Body(site.Get("Pages/UserInfo.aspx")));
        }

        [Fact]
        public void SystemDetailsAnswerAnonymously()
        {
            // No user or password is passed, so an OK answer shows this action allows anonymous
            // callers.
            var response = site.Get("systemDetails/GetSystemDetails");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var details = JObject.Parse(SiteFixture.Body(response))["SystemDetails"];
            Assert.Equal("8.0.0.0", (string)details["WebserviceVersion"]);
        }

        [Fact]
        public void KnownUserIsSignedInAndAWrongPasswordGets401()
        {
            // A correct password yields IsValidUser true and the caller's name.
            var valid = JObject.Parse(SiteFixture.Body(site.Get("authentication/IsValidUser", "bob", "bob123")));
            Assert.True((bool)valid["IsValidUser"]);
            Assert.Equal("bob", (string)valid["UserName"]);

            // A wrong password is refused with 401 plus a Basic challenge in WWW-Authenticate. A
            // request with no credentials at all is also refused with 401.
            var refused = site.Get("authentication/IsValidUser", "bob", "wrong");
            Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
            Assert.Contains(refused.Headers.WwwAuthenticate, h => h.Scheme == "Basic");

            Assert.Equal(HttpStatusCode.Unauthorized, site.Get("authentication/IsValidUser").StatusCode);
        }

        [Fact]
        public void IssuedTokenValidatesAndAuthenticatesALaterRequest()
        {
            // The token is issued after Basic sign-in. Appending one character must make
            // validation fail with 401 rather than return IsValid false.
            string token = (string)JObject.Parse(SiteFixture.Body(site.Get("authentication/GetAuthenticationToken", "alice", "alice123")))["Token"];

            Assert.True((bool)JObject.Parse(SiteFixture.Body(site.Get("authentication/ValidateToken?token=" + token)))["IsValid"]);
            Assert.Equal(HttpStatusCode.Unauthorized, site.Get("authentication/ValidateToken?token=" + token + "x").StatusCode);

            // The same token sent as a Bearer header, with no Basic credentials, must sign that
            // same user in.
            var request = site.Request(HttpMethod.Get, "authentication/IsValidUser");
            request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", token);
            Assert.Equal("alice", (string)JObject.Parse(SiteFixture.Body(site.Send(request)))["UserName"]);

            // The access_token query parameter is checked as well: a tampered token there is
            // refused with 401.
            Assert.Equal(HttpStatusCode.Unauthorized, site.Get("authentication/IsValidUser?access_token=" + token + "x").StatusCode);
        }

        [Fact]
        public void UnchangedDataAnswers304ForItsETag()
        {
            // The first response must carry an ETag. Repeating the request with that tag in
            // If-None-Match while the data is unchanged must give 304.
            var first = site.Get("attributes/GetAllAttributes", "admin", "admin");
            Assert.NotNull(first.Headers.ETag);

            var request = site.Request(HttpMethod.Get, "attributes/GetAllAttributes", "admin", "admin");
            request.Headers.IfNoneMatch.Add(first.Headers.ETag);
            Assert.Equal(HttpStatusCode.NotModified, site.Send(request).StatusCode);
        }

        [Fact]
        public void ResponsesAreCompressedWhenAsked()
        {
            var request = site.Request(HttpMethod.Get, "attributes/GetAllAttributes", "admin", "admin");
            // Asking for gzip must make the server set Content-Encoding to gzip. The body is
            // decompressed here and must parse as non-empty JSON.
            request.Headers.AcceptEncoding.ParseAdd("gzip");
            var response = site.Send(request);

            Assert.Contains("gzip", response.Content.Headers.ContentEncoding);
            using (var gzip = new GZipStream(response.Content.ReadAsStreamAsync().Result, CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip))
            {
                Assert.NotEmpty(JToken.Parse(reader.ReadToEnd()));
            }
        }

        [Fact]
        public void CorsPreflightIsAnswered()
        {
            // An OPTIONS request with Origin and Access-Control-Request-Method is a CORS
            // preflight. No credentials are sent; the reply must echo the origin and list POST
            // among the allowed methods.
            var request = site.Request(HttpMethod.Options, "directories/Create");
            request.Headers.Add("Origin", "http://example.org");
            request.Headers.Add("Access-Control-Request-Method", "POST");
            var response = site.Send(request);

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains("POST", string.Join(",", response.Headers.GetValues("Access-Control-Allow-Methods")));
            Assert.Equal("http://example.org", string.Join(",", response.Headers.GetValues("Access-Control-Allow-Origin")));
        }

        [Fact]
        public void ABodyTheValidatorRefusesGets400WithItsMessage()
        {
            // Posts a directory with an empty name. The C# literal's four backslashes become two
            // in the JSON text and one in the parsed Location. The validator must refuse the body
            // with 400 and put its message under Error.Message.
            var response = site.PostJson("directories/Create", "{\"Item\":{\"Name\":\"\",\"Location\":\"\\\\\"}}");

            Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
            Assert.Contains("'Name' must not be empty", (string)JObject.Parse(SiteFixture.Body(response))["Error"]["Message"]);
        }

        [Fact]
        public void AnExceptionAnswersWithTheFiltersErrorBody()
        {
            // Id 0 with no location or name fails inside the action. The exception filter turns
            // that failure into a 500 whose body has the same Error.Message shape as validation
            // errors.
            var response = site.Get("documents/GetDetails/0", "admin", "admin");

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("Id or Location and Name must be filled", (string)JObject.Parse(SiteFixture.Body(response))["Error"]["Message"]);
        }

        [Fact]
        public void RequestsAreLogged()
        {
            site.Get("systemDetails/GetSystemDetails");

            Assert.Matches("GET http://[^ ]*/systemDetails/GetSystemDetails", site.WebApiLog);
        }
    }
}
