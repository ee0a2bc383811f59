/*
 * Drives the document endpoints of the started site as admin. Each test works in its own root
 * folder (F1, F2, F3) so the tests don't see each other's documents on the shared site. Documents
 * are created either from JSON, with an object type and index values, or by multipart upload. They
 * are then changed, listed, downloaded singly and as a zip, versioned, locked, given history,
 * previewed and thumbnailed. Answers are read with JSONPath so the checks don't depend on where in
 * the response a value sits.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>Documents, their index values, content, versions and extras through the started site.</summary>
    [Collection("site")]
    public class DocumentsTests
    {
        private readonly SiteFixture site;

        public DocumentsTests(SiteFixture site)
        {
            this.site = site;
        }

        private JToken Post(string path, string json)
        {
            return JToken.Parse(SiteFixture.Body(site.PostJson(path, json)));
        }

        /// <summary>
        /// Sends content as a multipart part named "file" to documents/Upload; query holds the
        /// target and flags such as CreateObject or CreateNewVersion.
        /// </summary>
        private HttpResponseMessage Upload(string query, string content)
        {
            var request = site.Request(HttpMethod.Post, "documents/Upload?" + query, "admin", "admin");
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(content)), "file", "upload.txt");
            request.Content = form;
            return site.Send(request);
        }

        /// <summary>
        /// Builds the JSON item for a document in a root-level folder: Item("F2", "a.txt") gives
        /// {"Location":"\\F2","Name":"a.txt"}, whose Location value is one backslash followed by
        /// F2.
        /// </summary>
        private static string Item(string folder, string name)
        {
            return "{\"Location\":\"\\\\" + folder + "\",\"Name\":\"" + name + "\"}";
        }

        [Fact]
        public void DocumentsAndTheirIndexValuesChangeAsAsked()
        {
            Post("directories/CreateBulk", "[{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"F1\"}},{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"F1out\"}}]");
            // inv1 gets decDecimal01 10 at creation and inv2 gets no index values; both must
            // report no errors.
            var created = Post("documents/CreateBulk", "[{\"Item\":{\"Location\":\"\\\\F1\",\"Name\":\"inv1.pdf\",\"ObjectType\":{\"Name\":\"Invoice\"},\"Attributes\":[{\"Name\":\"decDecimal01\",\"Value\":10}]}}," +
                "{\"Item\":{\"Location\":\"\\\\F1\",\"Name\":\"inv2.pdf\",\"ObjectType\":{\"Name\":\"Invoice\"}}}]");
            Assert.All(created, c => Assert.False((bool)c["HasErrors"]));

            Post("documents/Update", "{\"Item\":{\"Location\":\"\\\\F1\",\"Name\":\"inv1.pdf\",\"Attributes\":[{\"Name\":\"decDecimal01\",\"Value\":99.95}]}}");
            var details = Post("documents/GetDetails", "{\"Item\":" + Item("F1", "inv1.pdf") + ",\"AttributeFlags\":16384,\"Values\":[\"decDecimal01\"]}");
            // The filter matches the attribute by Column or by Name; the first match must hold
            // 99.95 from the Update, read as a decimal.
            Assert.Equal(99.95m, details.SelectTokens("$..Attributes[?(@.Column=='decDecimal01' || @.Name=='decDecimal01')].Value").Select(v => (decimal)v).First());

            // Copy puts an inv1 in F1out and Move takes inv2 there; the original inv1 is then
            // archived and deleted. F1 ends up empty while F1out holds inv1.pdf and inv2.pdf.
            Assert.False((bool)Post("documents/Copy", "{\"Item\":" + Item("F1", "inv1.pdf") + ",\"Target\":{\"Location\":\"\\\\\",\"Name\":\"F1out\",\"Entity\":2}}")["HasErrors"]);
            Assert.False((bool)Post("documents/Move", "{\"Item\":" + Item("F1", "inv2.pdf") + ",\"Target\":{\"Location\":\"\\\\\",\"Name\":\"F1out\",\"Entity\":2}}")["HasErrors"]);
            Assert.False((bool)Post("documents/Archive", "{\"Item\":" + Item("F1", "inv1.pdf") + "}")["HasErrors"]);
            Assert.False((bool)Post("documents/Delete", "{\"Item\":" + Item("F1", "inv1.pdf") + "}")["HasErrors"]);

            var left = Post("directories/GetSubObjects", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"F1\"}}");
            Assert.Empty(left);
            var moved = Post("directories/GetSubObjects", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"F1out\"}}").Select(c => (string)c["Item"]["Name"]).OrderBy(n => n);
            Assert.Equal(new[] { "inv1.pdf", "inv2.pdf" }, moved);

            // An empty Name is expected to be refused with 400; only the status of the raw
            // response is checked.
            Assert.Equal(HttpStatusCode.BadRequest, site.PostJson("documents/Create", "{\"Item\":{\"Location\":\"\\\\F1\",\"Name\":\"\"}}").StatusCode);
        }

        [Fact]
        public void UploadedBytesComeBackWithTheirSizeVersionsAndZip()
        {
            Post("directories/Create", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"F2\"}}");
            Assert.Equal(HttpStatusCode.OK, Upload("Item.Location=%5CF2&Item.Name=a.txt&Flags=CreateObject", "version one").StatusCode);
            Assert.Equal(HttpStatusCode.OK, Upload("Item.Location=%5CF2&Item.Name=b.txt&Flags=CreateObject", "bee").StatusCode);
            // The third upload stores new content for a.txt as a new version, so Download returns
            // "version two!" and GetVersions counts 2.
            Assert.Equal(HttpStatusCode.OK, Upload("Item.Location=%5CF2&Item.Name=a.txt&Flags=CreateNewVersion", "version two!").StatusCode);

            Assert.Equal("version two!", SiteFixture.Body(site.Get("documents/Download?Item.Location=%5CF2&Item.Name=a.txt", "admin", "admin")));
            // 12 is the UTF-8 byte length of "version two!", so the reported size is that of the
            // newest version.
            Assert.Equal(12, Post("documents/GetBinarySize", "{\"Item\":" + Item("F2", "a.txt") + "}").SelectTokens("$..Attributes[?(@.Name=='dwSize')].Value").Select(v => (int)v).Single());
            Assert.Equal(2, Post("documents/GetVersions", "{\"Item\":" + Item("F2", "a.txt") + "}").Count());

            // The bulk download comes back as JSON with the zip in Base64String, unlike the folder
            // download, which returns the zip bytes directly.
            var zip = Post("documents/DownloadBulk", "{\"Items\":[" + Item("F2", "a.txt") + "," + Item("F2", "b.txt") + "]}");
            using (var archive = new ZipArchive(new MemoryStream(System.Convert.FromBase64String((string)zip["Base64String"]))))
            {
                Assert.Equal(new[] { "a.txt", "b.txt" }, archive.Entries.Select(e => e.Name).OrderBy(n => n));
            }

            // With ShouldDownload set, the body of the lock answer is the document's content
            // itself.
            var locked = site.PostJson("documents/WorkLock", "{\"Item\":" + Item("F2", "b.txt") + ",\"ShouldDownload\":true}");
            Assert.Equal("bee", SiteFixture.Body(locked));
            Assert.False((bool)Post("documents/UndoWorkLock", "{\"Item\":" + Item("F2", "b.txt") + "}")["HasErrors"]);

            // A JSON body sent where multipart form data is expected is refused with 415.
            Assert.Equal(HttpStatusCode.UnsupportedMediaType, site.PostJson("documents/Upload?Item.Location=%5CF2&Item.Name=c.txt", "{}").StatusCode);
        }

        [Fact]
        public void HistoryLifecyclePreviewAndThumbnailAreAnswered()
        {
            Post("directories/Create", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"F3\"}}");
            Upload("Item.Location=%5CF3&Item.Name=p.txt&Flags=CreateObject", "preview me");

            Post("documents/AddHistoryEntry", "{\"Item\":" + Item("F3", "p.txt") + ",\"HistoryComment\":\"checked\"}");
            var history = Post("documents/GetHistory", "{\"Item\":" + Item("F3", "p.txt") + "}");
            Assert.Contains("checked", history["History"].Select(h => (string)h["HistoryComment"]));

            var lifecycle = JObject.Parse(SiteFixture.Body(site.Get("documents/GetLifecycleDetails?Item.Location=%5CF3&Item.Name=p.txt", "admin", "admin")));
            // The archived period's End must lie after its Start.
            Assert.True((System.DateTime)lifecycle["Document"]["Archived"]["End"] > (System.DateTime)lifecycle["Document"]["Archived"]["Start"]);

            var preview = Post("documents/HtmlPreview", "{\"Item\":" + Item("F3", "p.txt") + ",\"GraphicType\":\"png\"}");
            string url = (string)preview["PreviewUrl"];
            // The preview URL is fetched without credentials, and the page must contain the
            // uploaded text.
            Assert.Contains("preview me", SiteFixture.Body(site.Client.GetAsync(url).Result));

            var thumbnail = site.Get("documents/Thumbnail?Item.Location=%5CF3&Item.Name=p.txt", "admin", "admin").Content.ReadAsByteArrayAsync().Result;
            // The thumbnail of the text file must start with the PNG signature bytes.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, thumbnail.Take(4));
        }
    }
}
