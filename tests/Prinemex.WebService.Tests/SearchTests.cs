/*
 * Creates four invoices per test folder and searches them through the started site, once
 * synchronously and once as a paged, disposable result. CreateInvoices posts each document with a
 * department in szText03 and an amount in decDecimal01. Query filters on Sales and on names
 * starting with the folder prefix, sorts by amount and asks for name and amount.
 */
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>Searches over documents the test creates, through the started site.</summary>
    [Collection("site")]
    public class SearchTests
    {
        private readonly SiteFixture site;

        public SearchTests(SiteFixture site)
        {
            this.site = site;
        }

        private void CreateInvoices(string folder)
        {
            site.PostJson("directories/Create", "{\"Item\":{\"Location\":\"\\\\\",\"Name\":\"" + folder + "\"}}");
            // Each entry is name:amount:department, so "b:420:Sales" in folder Q1 becomes Q1-b.txt
            // with decDecimal01 420 and szText03 Sales.
            foreach (var invoice in new[] { "a:150:Sales", "b:420:Sales", "c:55:Legal", "d:10:Sales" })
            {
                var parts = invoice.Split(':');
                var response = site.PostJson("documents/Create", "{\"Item\":{\"Location\":\"\\\\" + folder + "\",\"Name\":\"" + folder + "-" + parts[0] +
                    ".txt\",\"ObjectType\":{\"Name\":\"Invoice\"},\"Attributes\":[{\"Name\":\"szText03\",\"Value\":\"" + parts[2] +
                    "\"},{\"Name\":\"decDecimal01\",\"Value\":" + parts[1] + "}]}}");
                Assert.False((bool)JObject.Parse(SiteFixture.Body(response))["HasErrors"]);
            }
        }

        /// <summary>
        /// The second condition's value, such as "Q1-*", keeps each query to the documents of one
        /// test's folder, so the tests don't see each other's invoices.
        /// </summary>
        private static string Query(int mode, string folder)
        {
            return "{\"Mode\":" + mode + ",\"Entity\":1,\"Conditions\":[{\"Column\":\"szText03\",\"Value\":\"Sales\",\"SearchOperator\":1,\"SearchRelation\":1}," +
                "{\"Column\":\"szLongName\",\"Value\":\"" + folder + "-*\",\"SearchOperator\":7}]," +
                "\"Sorting\":{\"AttributeName\":\"decDecimal01\",\"Direction\":1},\"Values\":[\"szLongName\",\"decDecimal01\"]}";
        }

        private static string[] Names(JToken result)
        {
            return result["Result"].Select(r => (string)r["Name"]).ToArray();
        }

        [Fact]
        public void QueryReturnsTheMatchingDocumentsInSortOrder()
        {
            CreateInvoices("Q1");

            var result = JObject.Parse(SiteFixture.Body(site.PostJson("search/Search", Query(1, "Q1"))));

            // Of a, b, c and d only c is Legal; the rest come back by amount, 420, then 150, then
            // 10, so the sort is descending.
            Assert.Equal(new[] { "Q1-b.txt", "Q1-a.txt", "Q1-d.txt" }, Names(result));
        }

        [Fact]
        public void AsyncSearchIsPagedAndDisposed()
        {
            CreateInvoices("Q2");

            // Mode 2 answers with a ResultId and a Count; the rows are then fetched page by page
            // through GetResult.
            var started = JObject.Parse(SiteFixture.Body(site.PostJson("search/Search", Query(2, "Q2"))));
            string id = (string)started["ResultId"];
            Assert.Equal(3, (int)started["Count"]);

            var first = JObject.Parse(SiteFixture.Body(site.PostJson("search/GetResult", "{\"SearchId\":\"" + id + "\",\"Amount\":2,\"Offset\":0}")));
            var rest = JObject.Parse(SiteFixture.Body(site.PostJson("search/GetResult", "{\"SearchId\":\"" + id + "\",\"Amount\":2,\"Offset\":2}")));
            // With Amount 2, offset 0 returns b and a and offset 2 returns d, the same order as
            // the synchronous search.
            Assert.Equal(new[] { "Q2-b.txt", "Q2-a.txt", "Q2-d.txt" }, Names(first).Concat(Names(rest)));

            Assert.False((bool)JObject.Parse(SiteFixture.Body(site.PostJson("search/DisposeSearch", "{\"ResultId\":\"" + id + "\"}")))["HasErrors"]);
            var gone = JObject.Parse(SiteFixture.Body(site.PostJson("search/GetResult", "{\"SearchId\":\"" + id + "\",\"Amount\":2,\"Offset\":0}")));
            // After DisposeSearch, the same id yields an Error object.
            Assert.Equal(JTokenType.Object, gone["Error"].Type);

            // exact result count: the pages are read from the server's result, nothing is cached before
            string exactId = (string)JObject.Parse(SiteFixture.Body(site.PostJson("search/Search", Query(18, "Q2"))))["ResultId"];
            var exact = JObject.Parse(SiteFixture.Body(site.PostJson("search/GetResult", "{\"SearchId\":\"" + exactId + "\",\"Amount\":2,\"Offset\":0}")));
            Assert.Equal(new[] { "Q2-b.txt", "Q2-a.txt" }, Names(exact));

            // Limit 2 caps the three matches at two, so Count is 2 and HasMoreResults reports the
            // third.
            var limited = JObject.Parse(SiteFixture.Body(site.PostJson("search/Search", Query(2, "Q2").Replace("{\"Mode\":2", "{\"Mode\":2,\"Limit\":2"))));
            Assert.Equal(2, (int)limited["Count"]);
            Assert.True((bool)limited["HasMoreResults"]);
        }

        [Fact]
        public void ASearchWithoutConditionsIsRefused()
        {
            // With no Conditions, the search is refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, site.PostJson("search/Search", "{\"Mode\":1,\"Entity\":1}").StatusCode);
        }
    }
}
