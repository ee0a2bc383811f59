/*
 * Drives the folder endpoints of the started site over HTTP and parses each JSON answer with
 * JToken. Each test creates its own root-level folder (D1, D2) so their folders don't collide on
 * the one site the "site" collection shares. The first test builds a small tree and checks
 * browsing after move, copy, delete and update. The second uploads a file, adds a history entry,
 * sets and clears a work lock and unzips the folder download.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>Folders created, browsed, changed and downloaded through the started site.</summary>
    [Collection("site")]
    public class DirectoriesTests
    {
        private readonly SiteFixture site;

        public DirectoriesTests(SiteFixture site)
        {
            this.site = site;
        }

        /// <summary>
        /// Posts with PostJson's default admin credentials and parses the body whatever the status
        /// code.
        /// </summary>
        private JToken Post(string path, string json)
        {
            return JToken.Parse(SiteFixture.Body(site.PostJson(path, json)));
        }

        /// <summary>
        /// Lists the names directly inside a root-level folder, sorted so the assertions don't
        /// depend on the order the server returns.
        /// </summary>
        private string[] SubObjects(string folder)
        {
            return Post("directories/GetSubObjects", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"" + folder + "\"}}")
                .Select(c => (string)c["Item"]["Name"]).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void TreeChangesAsAskedAndBrowsingShowsIt()
        {
            Post("directories/Create", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"D1\"}}");
            var created = Post("directories/CreateBulk", "[{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"A\"}},{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"B\"}},{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"C\"}}]");
            Assert.All(created, c => Assert.False((bool)c["HasErrors"]));
            Assert.Equal(new[] { "A", "B", "C" }, SubObjects("D1"));

            // Starting from A, B and C in D1: A moves into B, and C is copied into B and then
            // deleted from D1. That leaves only B in D1, with A and C inside B.
            Post("directories/Move", "{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"A\"},\"Target\":{\"Location\":\"\\\\D1\",\"Name\":\"B\",\"Entity\":2}}");
            Post("directories/Copy", "{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"C\"},\"Target\":{\"Location\":\"\\\\D1\",\"Name\":\"B\",\"Entity\":2}}");
            Post("directories/Delete", "{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"C\"}}");
            Assert.Equal(new[] { "B" }, SubObjects("D1"));

            var inB = Post("directories/GetSubObjects", "{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"B\"}}").Select(c => (string)c["Item"]["Name"]).OrderBy(n => n);
            Assert.Equal(new[] { "A", "C" }, inB);

            Post("directories/Update", "{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"B\",\"Attributes\":[{\"Name\":\"Description\",\"Value\":\"kept\"}]}}");
            var details = Post("directories/GetDetails", "{\"Item\":{\"Location\":\"\\\\D1\",\"Name\":\"B\"},\"AttributeFlags\":16384,\"Values\":[\"Description\"]}");
            // The JSONPath filter picks the Description value wherever an Attributes array appears
            // in the answer.
            Assert.Contains("kept", details.SelectTokens("$..Attributes[?(@.Name=='Description')].Value").Select(v => (string)v));

            // A GET with only a bare id in the path is expected to be refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, site.Get("directories/GetDetails/0", "admin", "admin").StatusCode);
        }

        [Fact]
        public void HistoryGrowsWorkLockIsSetAndClearedAndTheFolderDownloadsAsZip()
        {
            Post("directories/Create", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"D2\"}}");
            // The query string carries the target, where %5C is an encoded backslash so the
            // location is \D2, and the file goes as a multipart part named "file".
            var upload = site.Request(System.Net.Http.HttpMethod.Post, "documents/Upload?Item.Location=%5CD2&Item.Name=note.txt&Flags=CreateObject", "admin", "admin");
            var form = new System.Net.Http.MultipartFormDataContent();
            form.Add(new System.Net.Http.ByteArrayContent(System.Text.Encoding.UTF8.GetBytes("folder note")), "file", "note.txt");
            upload.Content = form;
            Assert.Equal(HttpStatusCode.OK, site.Send(upload).StatusCode);

            Post("directories/AddHistoryEntry", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"D2\"},\"HistoryComment\":\"reviewed\"}");
            var history = JToken.Parse(SiteFixture.Body(site.Get("directories/GetHistory?Item.Location=%5C&Item.Name=D2", "admin", "admin")));
            Assert.Contains("reviewed", history["History"].Select(h => (string)h["HistoryComment"]));

            Assert.False((bool)Post("directories/WorkLock", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"D2\"}}")["HasErrors"]);
            Assert.False((bool)Post("directories/UndoWorkLock", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"D2\"}}")["HasErrors"]);

            var zip = site.Get("directories/Download?Item.Location=%5C&Item.Name=D2", "admin", "admin");
            // The download is read as a zip archive in which note.txt must appear exactly once,
            // holding the uploaded text.
            using (var archive = new ZipArchive(new MemoryStream(zip.Content.ReadAsByteArrayAsync().Result)))
            using (var reader = new StreamReader(archive.Entries.Single(e => e.Name == "note.txt").Open()))
            {
                Assert.Equal("folder note", reader.ReadToEnd());
            }
        }
    }
}
