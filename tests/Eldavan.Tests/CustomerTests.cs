/*
 * Drives the customer side over HTTP: sign-up, the user-name check, sign-in, product search, and
 * the cart through to the bill. Each client keeps its own cookies, so two clients act as two
 * visitors with separate carts. Rows are seeded or read straight from the shared database through
 * Site.Sql.
 */
using System.Net;
using System.Net.Http;
using Xunit;

namespace Eldavan.Tests
{
    [Collection("site")]
    public class CustomerTests
    {
        private readonly Site site;

        public CustomerTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Counts Users rows with exactly this user name, so a test can see whether a sign-up added
        /// one.
        /// </summary>
        private int Users(string name)
        {
            return int.Parse(site.Sql("SELECT COUNT(*) FROM Users WHERE Username = $0", name)[0]);
        }

        /// <summary>
        /// Signs a new customer up on a fresh client without checking the result; the email is
        /// built from the name.
        /// </summary>
        private HttpClient SignedUp(string name, string password)
        {
            var client = site.Client();
            client.Post("/User/logup", ("Username", name), ("password", password), ("FirstName", "F"), ("Lastname", "L"), ("Email", name + "@example.com"));
            return client;
        }

        [Fact]
        public void SignUpSavesAUserButNotAnEmptyFieldOrATakenName()
        {
            var client = site.Client();
            var response = client.Post("/User/logup", ("Username", "carla"), ("password", "pw"), ("FirstName", "Carla"), ("Lastname", "Ruiz"), ("Email", "carla@example.com"));
            // A complete sign-up redirects to the menu at /Product/home2.
            Assert.EndsWith("/Product/home2", response.Headers.Location.ToString());
            Assert.Equal(1, Users("carla"));
            // The stored password must differ from the typed text.
            Assert.NotEqual("pw", site.Sql("SELECT password FROM Users WHERE Username = 'carla'")[0]);

            // A taken name is refused: the count stays at one and the page says the name is in
            // use.
            var taken = client.Post("/User/logup", ("Username", "carla"), ("password", "other"), ("FirstName", "C"), ("Lastname", "R"), ("Email", "c@example.com"));
            Assert.Equal(1, Users("carla"));
            Assert.Contains("User Name already in use!", taken.Text());
            // An empty Lastname also adds no row, and the page names the missing field.
            var missing = client.Post("/User/logup", ("Username", "dan"), ("password", "pw"), ("FirstName", "Dan"), ("Lastname", ""), ("Email", "dan@example.com"));
            Assert.Equal(0, Users("dan"));
            Assert.Contains("Please provide a valid Last Name", missing.Text());
        }

        [Fact]
        public void CheckUserNameTellsWhetherTheNameIsTaken()
        {
            // Seeds the user directly so this check does not depend on sign-up working.
            site.Sql("INSERT INTO Users (Username, password) VALUES ($0, 'pw')", "erin");
            var client = site.Client();
            // The body is the plain text true when the name exists and false when it does not.
            Assert.Equal("true", client.Get("/User/CheckUserName?uname=erin").Text());
            Assert.Equal("false", client.Get("/User/CheckUserName?uname=nobody").Text());
        }

        [Fact]
        public void SignInGoesToTheMenuToSignerrorOrBackToTheForm()
        {
            var client = SignedUp("fay", "secret");
            // The right password redirects to the menu and a wrong one to /User/Signerror; an
            // empty one, below, returns the form with status 200.
            Assert.EndsWith("/Product/home2", client.Post("/User/login", ("Username", "fay"), ("password", "secret")).Headers.Location.ToString());
            Assert.EndsWith("/User/Signerror", client.Post("/User/login", ("Username", "fay"), ("password", "wrong")).Headers.Location.ToString());

            var empty = client.Post("/User/login", ("Username", "fay"), ("password", ""));
            Assert.Equal(HttpStatusCode.OK, empty.StatusCode);
            var page = empty.Text();
            Assert.Contains("Please provide a valid Password", page);
            Assert.Contains("action=\"/User/login\"", page);
        }

        [Fact]
        public void SearchReturnsTheSubProductOfTheCategoryByName()
        {
            // Categories has only an Id, so DEFAULT VALUES is enough to make one; its new Id links
            // the sub-product through Cid.
            var category = site.Sql("INSERT INTO Categories DEFAULT VALUES RETURNING Id")[0];
            site.Sql("INSERT INTO SubProducts (Name, Price, Cid) VALUES ($0, 90, $1)", "Fries", category);
            var client = site.Client();
            // Search takes the name in t1 and the category id in c1 and answers JSON carrying the
            // matching Name and Price.
            Assert.Contains("\"Name\":\"Fries\",\"Price\":90", client.Get("/Home/search?t1=Fries&c1=" + category).Text());
            // Json(null) writes an empty body.
            var miss = client.Get("/Home/search?t1=Nachos&c1=" + category);
            Assert.Equal(HttpStatusCode.OK, miss.StatusCode);
            Assert.Equal("", miss.Text());
        }

        [Fact]
        public void CartChecksOutAndBillsTheSumOfItsItems()
        {
            // Prices are stored as text; the bill adds them, so 250 + 40 gives the 290 checked
            // below.
            var burger = site.Sql("INSERT INTO Burgers (Name, Price, Quantity) VALUES ($0, '250', 3) RETURNING Id", "Cart burger")[0];
            var cookie = site.Sql("INSERT INTO Cookies (Name, Price, Quantity) VALUES ($0, '40', 9) RETURNING Id", "Cart cookie")[0];
            var client = SignedUp("gus", "pw");
            // Logging in ties the order saved at billing to gus's userId, which the last checks
            // compare.
            client.Post("/User/login", ("Username", "gus"), ("password", "pw"));
            // Each add redirects back to the list its item came from: AddtoCartB to burgers,
            // AddtoCartC to cookies.
            Assert.EndsWith("/Product/burgers", client.Post("/Cart/AddtoCartB", ("pid", burger)).Headers.Location.ToString());
            Assert.EndsWith("/Product/cookies", client.Post("/Cart/AddtoCartC", ("pid", cookie)).Headers.Location.ToString());

            // Another visitor has a cart of its own, and sees a price changed since the first add.
            var other = site.Client();
            // The price changes only after the first client added the cookie, so that client's
            // cart keeps 40 while the other sees 45.
            site.Sql("UPDATE Cookies SET Price = '45' WHERE Id = $0", cookie);
            other.Post("/Cart/AddtoCartC", ("pid", cookie));
            // The other client's checkout holds only its own cookie, not the first client's
            // burger.
            var otherCheckOut = other.Get("/Cart/CheckOut").Text();
            Assert.DoesNotContain("Cart burger", otherCheckOut);
            Assert.Contains("<td>Cart cookie</td><td>45</td>", otherCheckOut);

            var checkOut = client.Get("/Cart/CheckOut").Text();
            Assert.Contains("<td>Cart burger</td><td>250</td>", checkOut);
            Assert.Contains("<td>Cart cookie</td><td>40</td>", checkOut);
            // GenBill shows the total and writes an Orders row, found below by its price of 290.
            Assert.Contains("<span id=\"total\">290</span>", client.Get("/Cart/GenBill").Text());
            // The order's Name lists the item names in cart order, each followed by a comma.
            Assert.Equal("Cart burger,Cart cookie,", site.Sql("SELECT Name FROM Orders WHERE Price = '290'")[0]);
            Assert.Equal(site.Sql("SELECT userId FROM Users WHERE Username = 'gus'"), site.Sql("SELECT userId FROM Orders WHERE Price = '290'"));
            // After billing, the first client's cart no longer holds the burger.
            Assert.DoesNotContain("Cart burger", client.Get("/Cart/CheckOut").Text());
        }
    }
}
