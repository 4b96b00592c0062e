/*
 * Drives the admin pages over HTTP and checks their effect on the database and on the public menu
 * lists. Each test signs in as the same admin through SignedIn, then walks the Kinds table so one
 * loop covers all five menu tables. When a test needs an existing item, it seeds one straight into
 * the database with Insert and uses the returned id.
 */
using System.Net;
using System.Net.Http;
using Xunit;

namespace Eldavan.Tests
{
    [Collection("site")]
    public class AdminTests
    {
        // Each kind: its table, its /Product list, and its add, update and delete actions.
        private static readonly (string Table, string List, string Add, string Update, string Delete)[] Kinds =
        {
            ("Burgers", "burgers", "burger", "updateburger", "deleteburger"),
            ("Sandwiches", "sandwiches", "sandwich", "updatesand", "deletesand"),
            ("Patties", "patties", "patties", "updatepatty", "deletepatty"),
            ("Cookies", "cookies", "cookies", "updatecooky", "deletecooky"),
            ("Muffins", "muffins", "muffin", "updatemuffins", "deletemuffin"),
        };

        private readonly Site site;

        public AdminTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Inserts a row with price '10' and quantity 1 and returns its new Id as text, ready to
        /// post as a form field.
        /// </summary>
        private string Insert(string table, string name)
        {
            return site.Sql("INSERT INTO " + table + " (Name, Price, Quantity) VALUES ($0, '10', 1) RETURNING Id", name)[0];
        }

        /// <summary>A client signed in as the admin "boss", who signs up first when no admin exists yet.</summary>
        private HttpClient SignedIn()
        {
            var client = site.Client();
            // The signup's result is ignored: when no admin exists it creates boss, and once boss
            // exists the sign-in below works either way.
            client.Post("/Admin/signup", ("Username", "boss"), ("Password", "pw"));
            // Sign-in must redirect to /Admin; the client keeps the cookie it gets, so its later
            // posts count as the admin's.
            Assert.EndsWith("/Admin", client.Post("/Admin/signin", ("Username", "boss"), ("Password", "pw")).Headers.Location.ToString());
            return client;
        }

        [Fact]
        public void OnlyASignedInAdminSignsUpAnotherAndSignInGoesToAdminToSignerrorOrBackToTheForm()
        {
            var admin = SignedIn();
            // Checks only that the stored password is not the typed text.
            Assert.NotEqual("pw", site.Sql("SELECT Password FROM Admins WHERE Username = 'boss'")[0]);
            var client = site.Client();
            // A signup from a client that is not signed in is sent to the login page and adds no
            // row.
            Assert.EndsWith("/Admin/login", client.Post("/Admin/signup", ("Username", "visitor"), ("Password", "pw")).Headers.Location.ToString());
            Assert.Empty(site.Sql("SELECT Id FROM Admins WHERE Username = 'visitor'"));
            // The signed-in admin can add a second admin, who can then sign in from the other
            // client.
            Assert.EndsWith("/Admin", admin.Post("/Admin/signup", ("Username", "second"), ("Password", "pw2")).Headers.Location.ToString());
            Assert.EndsWith("/Admin", client.Post("/Admin/signin", ("Username", "second"), ("Password", "pw2")).Headers.Location.ToString());
            // A wrong password for an existing admin redirects to /Admin/Signerror.
            Assert.EndsWith("/Admin/Signerror", client.Post("/Admin/signin", ("Username", "boss"), ("Password", "nope")).Headers.Location.ToString());

            // An empty Username is not redirected: the form comes back with status 200, a message,
            // and its action still pointing at signin.
            var empty = client.Post("/Admin/signin", ("Username", ""), ("Password", "pw"));
            Assert.Equal(HttpStatusCode.OK, empty.StatusCode);
            var page = empty.Text();
            Assert.Contains("Please provide a valid Username", page);
            Assert.Contains("action=\"/Admin/signin\"", page);
        }

        [Fact]
        public void AddedItemsShowInTheirListsButNotFromAVisitor()
        {
            // Posted without signing in, the add redirects to login, and the list check below
            // confirms the burger never landed.
            Assert.EndsWith("/Admin/login", site.Client().Post("/Admin/burger", ("Name", "Visitor burger"), ("Price", "1"), ("Quantity", "1")).Headers.Location.ToString());
            var client = SignedIn();
            Assert.DoesNotContain("Visitor burger", client.Get("/Product/burgers").Text());
            foreach (var kind in Kinds)
            {
                var name = "Added " + kind.Table;
                Assert.EndsWith("/Admin", client.Post("/Admin/" + kind.Add, ("Name", name), ("Price", "55"), ("Quantity", "6")).Headers.Location.ToString());
                // The match starts at the name cell, leaving out the Id cell before it, whose
                // value this test does not know.
                Assert.Contains("<td>" + name + "</td><td>55</td><td>6</td>", client.Get("/Product/" + kind.List).Text());
            }
        }

        [Fact]
        public void UpdatesChangePriceAndQuantityInTheLists()
        {
            var client = SignedIn();
            foreach (var kind in Kinds)
            {
                var name = "Updated " + kind.Table;
                var id = Insert(kind.Table, name);
                // Updates redirect to /Admin/homeupdate rather than /Admin and change price and
                // quantity while the seeded name stays.
                Assert.EndsWith("/Admin/homeupdate", client.Post("/Admin/" + kind.Update, ("Id", id), ("Price", "88"), ("Quantity", "2")).Headers.Location.ToString());
                Assert.Contains("<td>" + id + "</td><td>" + name + "</td><td>88</td><td>2</td>", client.Get("/Product/" + kind.List).Text());
            }
        }

        [Fact]
        public void DeletedItemsLeaveTheirLists()
        {
            var client = SignedIn();
            foreach (var kind in Kinds)
            {
                var name = "Deleted " + kind.Table;
                var id = Insert(kind.Table, name);
                // Delete posts the id under the field pid; only the item's absence from the list
                // is checked, not the response.
                client.Post("/Admin/" + kind.Delete, ("pid", id));
                Assert.DoesNotContain(name, client.Get("/Product/" + kind.List).Text());
            }
        }
    }
}
