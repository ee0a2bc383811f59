/*
 * Exercises the site's SOAP services through generated client proxies, one per .svc endpoint. Each
 * proxy is built from Settings and given Basic credentials by SignedIn before its call. The
 * directory-and-document test chains its calls: the ids returned by the create and upload steps
 * feed the download, details, listing and search steps that follow. The last test finds the
 * solution root by walking up from the test output folder, then runs the example client under mono
 * against the same site.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using Prinemex.WebService.Attributes.DTO;
using Prinemex.WebService.Common.DTO;
using Prinemex.WebService.Directories.DTO;
using Prinemex.WebService.Documents;
using Prinemex.WebService.ObjectTypes.DTO;
using Prinemex.WebService.Search;
using Prinemex.WebService.Search.DTO;
using Prinemex.WebService.WCF.Clients.Attributes;
using Prinemex.WebService.WCF.Clients.Authentication;
using Prinemex.WebService.WCF.Clients.Binary;
using Prinemex.WebService.WCF.Clients.ChoiceLists;
using Prinemex.WebService.WCF.Clients.Directories;
using Prinemex.WebService.WCF.Clients.Documents;
using Prinemex.WebService.WCF.Clients.ObjectTypes;
using Prinemex.WebService.WCF.Clients.Search;
using Prinemex.WebService.WCF.Clients.SystemDetails;
using Prinemex.WebService.WCF.Contracts;
using Xunit;
using DownloadDocumentDTO = Prinemex.WebService.WCF.Contracts.Binary.DownloadDocumentDTO;
using UploadDocumentDTO = Prinemex.WebService.WCF.Contracts.Binary.UploadDocumentDTO;

namespace Prinemex.WebService.Tests
{
    /// <summary>Each WCF service of the /wcf site, called through the 005 client proxies, and the example.</summary>
    [Collection("site")]
    public class WcfTests
    {
        /// <summary>
        /// Injected by xUnit as the shared fixture of the "site" collection; the tests here reach
        /// the site only through the static SiteFixture.Port, not through this field.
        /// </summary>
        private readonly SiteFixture site;

        public WcfTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Builds basic HTTP binding settings for one .svc endpoint under /wcf/ on the fixture's
        /// port. TransportCredentialOnly with Basic sends the user name and password in the HTTP
        /// header over plain http. Streamed mode lets the binary service pass upload and download
        /// bodies as streams. MaxReceivedMessageSize is raised to int.MaxValue so large replies are
        /// not rejected by WCF's default limit.
        /// </summary>
        private static ServiceEndpointSettings Settings(string service, bool streamed = false)
        {
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.TransportCredentialOnly)
            {
                MaxReceivedMessageSize = int.MaxValue,
                TransferMode = streamed ? TransferMode.Streamed : TransferMode.Buffered
            };
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Basic;
            return new ServiceEndpointSettings(binding, new EndpointAddress("http://127.0.0.1:" + SiteFixture.Port + "/wcf/" + service));
        }

        /// <summary>
        /// Sets the user name and password on a proxy and returns it, so construction, sign-in and
        /// the call fit in one expression. This must run before the first call, because WCF locks
        /// client credentials once the channel is opened. ClientCredentials is reached through
        /// dynamic because the constraint only guarantees ICommunicationObject, so a type without
        /// that property fails at run time. The credentials default to the admin account.
        /// </summary>
        private static T SignedIn<T>(T client, string user = "admin", string password = "admin")
            where T : ICommunicationObject
        {
            var credentials = ((dynamic)client).ClientCredentials as ClientCredentials;
            credentials.UserName.UserName = user;
            credentials.UserName.Password = password;
            return client;
        }

        [Fact]
        public void SystemDetailsAndSignIn()
        {
            Assert.Equal("8.0.0.0", SignedIn(new SystemDetailsControllerClient(Settings("SystemDetails.svc"))).GetSystemDetails().SystemDetails.WebserviceVersion);

            Assert.Equal("bob", SignedIn(new AuthenticationControllerClient(Settings("Authentication.svc")), "bob", "bob123").IsValidUser().UserName);
            // A wrong password must make the call itself fail; ThrowsAny accepts whatever
            // exception type the proxy raises for the refused request.
            Assert.ThrowsAny<Exception>(() => SignedIn(new AuthenticationControllerClient(Settings("Authentication.svc")), "bob", "wrong").IsValidUser());
        }

        [Fact]
        public void AttributesObjectTypesAndChoiceLists()
        {
            // These checks only read existing definitions, so they assume the site already holds
            // an Invoice object type and a Departments choice list.
            var attributes = SignedIn(new AttributesControllerClient(Settings("Attributes.svc"))).GetAllAttributes();
            Assert.NotEmpty(attributes.SystemAttributes);

            var types = SignedIn(new ObjectTypesControllerClient(Settings("ObjectTypes.svc"))).GetObjectTypes();
            Assert.Contains("Invoice", types.Select(t => t.Item.Name));

            var lists = SignedIn(new ChoiceListsControllerClient(Settings("ChoiceLists.svc"))).GetChoiceLists();
            Assert.Contains("Departments", lists.ChoiceLists.Select(l => l.Name));
        }

        [Fact]
        public void DirectoryDocumentContentAndSearch()
        {
            // Creates directory W1 at the root. Its id is reused by the listing step, and its
            // backslash-separated path is reused as the upload location.
            var directory = SignedIn(new DirectoriesControllerClient(Settings("Directories.svc"))).Create(new CreateDirectoryDTO
            {
                Item = new NewDirectoryDTO { Location = "\\", Name = "W1" }
            });
            Assert.False(directory.HasErrors);

            // Uploads through the streamed binding; CreateObject asks for a new document inside
            // W1, and the returned id identifies it in every later step.
            var uploaded = SignedIn(new BinaryControllerClient(Settings("Binary.svc", true))).Upload(new UploadDocumentDTO
            {
                Item = new IdLocationNameIdentityDTO { Location = "\\W1", Name = "w.txt" },
                Flags = UploadFlags.CreateObject,
                Stream = new MemoryStream(Encoding.UTF8.GetBytes("over soap"))
            });
            Assert.False(uploaded.HasErrors);

            // Downloads by id alone, leaving Location and Name empty. The stream is read back as
            // text and compared with the uploaded bytes.
            var downloaded = SignedIn(new BinaryControllerClient(Settings("Binary.svc", true))).Download(new DownloadDocumentDTO
            {
                Item = new IdLocationNameIdentityDTO { Id = uploaded.Item.Id }
            });
            Assert.Equal("over soap", new StreamReader(downloaded.Stream).ReadToEnd());

            Assert.Equal("w.txt", SignedIn(new DocumentsControllerClient(Settings("Documents.svc"))).GetDetails(uploaded.Item.Id).Item.Name);

            var sub = SignedIn(new DirectoriesControllerClient(Settings("Directories.svc"))).GetSubObjects(new GetSubObjectsDTO
            {
                Item = new IdLocationNameIdentityDTO { Id = directory.Item.Id },
                Entity = ItemEntityDTO.DocumentAndMap
            });
            // Listing W1 by id must return exactly the one uploaded document, so the assertion
            // holds only while the directory holds nothing else.
            Assert.Equal(new[] { "w.txt" }, sub.Select(s => s.Item.Name));

            // A synchronous document search on column szLongName equal to the file name; Single
            // throws if more than one document matches, so exactly one hit with the uploaded id is
            // required.
            var found = SignedIn(new SearchControllerClient(Settings("Search.svc"))).Search(new SearchDTO
            {
                Mode = SearchMode.Synchronous,
                Entity = Prinemex.WebService.Search.DTO.BaseEntityDTO.Document,
                Conditions = new Collection<SearchConditionDTO> { new SearchConditionDTO { Column = "szLongName", Value = "w.txt", SearchOperator = SearchOperator.Equal } }
            });
            Assert.Equal(uploaded.Item.Id, found.Result.Single().Id);
        }

        [Fact]
        public void TheExampleCallsTheRunningSite()
        {
            // Walks up from the test binaries until a folder holds the solution file. If none
            // does, GetDirectoryName eventually returns null and Path.Combine throws.
            string repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(repo, "Prinemex.WebService.slnx")))
            {
                repo = Path.GetDirectoryName(repo);
            }

            // Runs the built example executable under mono, passing the base /wcf/ address, a user
            // name and a password as arguments. Output is redirected so it can be read below.
            var info = new ProcessStartInfo("mono", Path.Combine(repo, "examples/WcfClientExample/bin/Debug/net48/WcfClientExample.exe") +
                " http://127.0.0.1:" + SiteFixture.Port + "/wcf/ alice alice123")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(info))
            {
                // Reads all output before waiting, so the child cannot block on a full output pipe
                // while the test waits for it to exit.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // Success needs exit code 0 plus output lines for the sign-in, a matching download
                // and a single search hit.
                Assert.Equal(0, process.ExitCode);
                Assert.Contains("Signed in as alice (Alice Archer)", output);
                Assert.Contains("same content", output);
                Assert.Contains("1 hit(s)", output);
            }
        }
    }
}
