/*
 * Reads the metadata endpoints of the started site: all attributes and a flag-filtered subset, the
 * object types with Invoice and its index mask, and the choice lists. An empty request and an Id
 * of 0 are expected to be answered with 400.
 */
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Prinemex.WebService.Tests
{
    /// <summary>Attributes, object types with index masks and choice lists through the started site.</summary>
    [Collection("site")]
    public class MetadataTests
    {
        private readonly SiteFixture site;

        public MetadataTests(SiteFixture site)
        {
            this.site = site;
        }

        [Fact]
        public void AttributesAreFilteredByTheirFlags()
        {
            var all = JToken.Parse(SiteFixture.Body(site.Get("attributes/GetAllAttributes", "admin", "admin")));
            Assert.Contains("szText02", all.ToString());

            // Asks for two attributes by name under flag value 4096; exactly two names must come
            // back, one of them Amount.
            var typed = JToken.Parse(SiteFixture.Body(site.PostJson("attributes/GetAttributes", "{\"AttributeFlags\":4096,\"Values\":[\"szText02\",\"Amount\"]}")));
            var names = typed.SelectTokens("$..Attributes[*].Name").Select(n => (string)n).ToList();
            Assert.Equal(2, names.Count);
            Assert.Contains("Amount", names);

            Assert.Equal(HttpStatusCode.BadRequest, site.PostJson("attributes/GetAttributes", "{}").StatusCode);
        }

        [Fact]
        public void ObjectTypesComeWithTheirAttributesAndIndexMask()
        {
            var types = JToken.Parse(SiteFixture.Body(site.Get("objecttypes/GetObjectTypes", "admin", "admin")));
            Assert.Contains("Invoice", types.SelectTokens("$..Item.Name").Select(n => (string)n));

            var invoice = JObject.Parse(SiteFixture.Body(site.PostJson("objecttypes/GetObjectType", "{\"Item\":{\"Name\":\"Invoice\"}}")));
            // Invoice is expected to carry Id 3, the id the index mask request below uses.
            Assert.Equal(3, (int)invoice["Item"]["Id"]);

            var mask = JObject.Parse(SiteFixture.Body(site.PostJson("objecttypes/GetIndexMaskData", "{\"Item\":{\"Id\":3}}")));
            // The mask data must mention the Departments choice list.
            Assert.Contains("Departments", mask.ToString());

            // An Id of 0 is refused with 400.
            Assert.Equal(HttpStatusCode.BadRequest, site.PostJson("objecttypes/GetIndexMaskData", "{\"Item\":{\"Id\":0}}").StatusCode);
        }

        [Fact]
        public void ChoiceListsHoldTheValuesOfTheObjectTypes()
        {
            var lists = JObject.Parse(SiteFixture.Body(site.Get("choicelists/GetChoiceLists", "admin", "admin")));
            var departments = lists["ChoiceLists"].Single(l => (string)l["Name"] == "Departments");
            // The Departments items must arrive in exactly this order.
            Assert.Equal(new[] { "Accounting", "Legal", "Research", "Sales" }, departments["Items"].Select(i => (string)i));
        }
    }
}
