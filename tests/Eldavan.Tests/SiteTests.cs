/*
 * Smoke tests of the public pages: each home page must answer 200 with a known piece of text, and
 * each menu list must show a row seeded straight into its table.
 */
using System.Net;
using Xunit;

namespace Eldavan.Tests
{
    [Collection("site")]
    public class SiteTests
    {
        private readonly Site site;

        public SiteTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void HomePagesAnswer()
        {
            var client = site.Client();
            // The menu at /Product/home2 is checked for its link to the muffins list rather than
            // for a title.
            foreach (var (path, content) in new[] { ("/", "Eldavan"), ("/Home/aboutUs", "About us"), ("/Home/ContactUs", "Contact us"), ("/Product/home2", "/Product/muffins") })
            {
                var response = client.Get(path);
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Contains(content, response.Text());
            }
        }

        [Fact]
        public void EveryMenuListShowsItsItemsFromTheDatabase()
        {
            var client = site.Client();
            foreach (var (table, list) in new[] { ("Burgers", "burgers"), ("Sandwiches", "sandwiches"), ("Patties", "patties"), ("Cookies", "cookies"), ("Muffins", "muffins") })
            {
                // Each seeded name includes its table, so a row from another table cannot satisfy
                // the match.
                site.Sql("INSERT INTO " + table + " (Name, Price, Quantity) VALUES ($0, '120', 7)", "Listed " + table);
                var page = client.Get("/Product/" + list).Text();
                Assert.Contains("<td>Listed " + table + "</td>", page);
                Assert.Contains("<td>120</td>", page);
            }
        }
    }
}
