/*
 * Runs the admin back office: sign-in, sign-up of the first admin, and add, list, update and
 * delete pages for five product kinds (burgers, sandwiches, patties, cookies, muffins).
 * OnActionExecuting gates every action on Session["admin"], which signin sets. Writes go through
 * the injected product repository and end in a redirect to a page that lists or manages the
 * results.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Eldavan.Models;

namespace Eldavan.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Admin accounts. signin reads all of them, and the gate counts them.
        /// </summary>
        private IadminRepository adminObj;
        private IProductRepository prod;
        /// <summary>
        /// Both repositories come from the bindings in NinjectWebCommon.
        /// </summary>
        public AdminController(IadminRepository i,IProductRepository p)
        {
            adminObj = i;
            prod = p;
        }

        /// <summary>
        /// Only a signed-in admin gets past the sign-in pages; anyone may sign up the first admin.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // ActionName is the action's declared name, so the comparisons below match the method
            // names as written.
            string action = filterContext.ActionDescriptor.ActionName;
            // With no admin in the session, login, signin and Signerror stay reachable. logup and
            // signup are open only while the admin table is empty, so once the first admin is
            // saved, a guest who asks for signup is sent to login. verify loads every admin just
            // to count them.
            bool open = Session["admin"] != null || action == "login" || action == "signin" || action == "Signerror"
                || ((action == "logup" || action == "signup") && adminObj.verify().Count == 0);
            if (!open)
            {
                // Setting Result stops the requested action from running and sends the browser to
                // the login page instead.
                filterContext.Result = RedirectToAction("login", "Admin");
            }
        }
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult homeview()
        {
            return View();
        }

        public ActionResult homeupdate()
        {
            return View();
        }
        public ActionResult homedelete()
        {
            return View();
        }

        public ActionResult home1()
        {
            return View();
        }
        public ActionResult addburgers()
        {
            return View();
        }
        public ActionResult addsandwiches()
        {
            return View();
        }
        public ActionResult addpatties()
        {
            return View();
        }
        public ActionResult addcookies()
        {
            return View();
        }
        public ActionResult addmuffins()
        {
            return View();
        }
        public ActionResult login()
        {
            return View();
        }
        public ActionResult logup()
        {
            return View();
        }

        [HttpPost]
        public ActionResult signin(Admin u1)
        {
            bool success = false;
            // A missing field only adds a model error. The form is then rendered again below, with
            // the label.
            if (u1.Username == null)
            {
                ModelState.AddModelError("Username", "Please provide a valid Username");
            }
            if (u1.Password == null)
            {
                ModelState.AddModelError("Password", "Please provide a valid Password");
            }
            if (u1.Username != null && u1.Password != null)
            {
                // Every admin is loaded and compared in memory. The username match is exact and
                // case-sensitive, and the stored password is a hash that PasswordHash.Matches
                // checks against the typed one.
                var u = adminObj.verify();
                foreach (var a in u)
                {
                    if (a.Username == u1.Username && PasswordHash.Matches(u1.Password, a.Password))
                    {
                        success = true;
                        // Storing the admin's Id marks the session as signed in for
                        // OnActionExecuting.
                        Session["admin"] = a.Id;
                        return RedirectToAction("Index", "Admin");
                    }
                }
                // No admin matched both the username and the password.
                return RedirectToAction("Signerror", "Admin");
            }
            // This is reached only when a field was missing, because every other path has already
            // returned.
            if (success == false)
            {
                ViewBag.label = "Username or password invalid!";
            }
            return View();
        }
        public ActionResult Signerror()
        {
            return View();
        }

        [HttpPost]
        public ActionResult signup(Admin u1)
        {
            // Only the hash is stored, which is what PasswordHash.Matches in signin expects.
            u1.Password = PasswordHash.Hash(u1.Password);
            adminObj.save(u1);

            // The new admin is not put into the session. Unless someone is already signed in, the
            // gate sends this redirect on to login.
            return RedirectToAction("Index", "Admin");
        }
        [HttpPost]
        public ActionResult burger(Burger b)
        {

            // Each add action passes the bound item to its repository save method and returns to
            // Index.
            prod.saveb(b);
            return RedirectToAction("Index", "Admin");
        }
        public ActionResult sandwich(Sandwich b)
        {

            prod.saves(b);
            return RedirectToAction("Index", "Admin");
        }

        public ActionResult patties(Patty b)
        {

            prod.savep(b);
            return RedirectToAction("Index", "Admin");
        }
        public ActionResult cookies(Cooky b)
        {

            prod.savec(b);
            return RedirectToAction("Index", "Admin");
        }
        public ActionResult muffin(Muffin b)
        {

            prod.savem(b);
            return RedirectToAction("Index", "Admin");
        }

        public ActionResult ubur() {
            return View();
        }

        public ActionResult burgerupd()
        {
            // Loads every burger so that the view can offer one to edit.
            var b= prod.burger();
            return View(b);
        }

        [HttpPost]
        public ActionResult updateburger(Burger b1)
        {

            // Update actions save the posted item and return to the homeupdate menu, not to the
            // list for that product kind.
            prod.updateb(b1);
            return RedirectToAction("homeupdate", "Admin");
        }

        public ActionResult burgerdel() {
            // Loads every burger for the delete page. The other product kinds use their own list
            // calls below in the same way.
            var b = prod.burger();
            return View(b);
        }


        [HttpPost]
        public ActionResult deleteburger()
        {
            // The id comes from the pid request value. It must be present and numeric, or ToString
            // or Convert throws. After the delete, the same list page is shown again.
            int pid = Convert.ToInt32(Request["pid"].ToString());
            prod.delb(pid);
            return RedirectToAction("burgerdel", "Admin");
        }
         
        public ActionResult cookydel() {
            var b = prod.cookies();
            return View(b);
        }


        [HttpPost]
        public ActionResult deletecooky(Cooky b1)
        {
            // Same steps as deleteburger, for cookies, using the pid request value.
            int pid = Convert.ToInt32(Request["pid"].ToString());
            prod.delc(pid);
            return RedirectToAction("cookydel", "Admin");
        }


        public ActionResult sanddel() {
            var b = prod.sandwich();
            return View(b);
        }

        [HttpPost]
        public ActionResult deletesand(Sandwich b1)
        {
            // Same steps as deleteburger, for sandwiches.
            int pid = Convert.ToInt32(Request["pid"].ToString());
            prod.dels(pid);
            return RedirectToAction("sanddel", "Admin");
        }


        public ActionResult pattydel() {
            var b = prod.patties();
            return View(b);
        }
        [HttpPost]
        public ActionResult deletepatty(Patty b1)
        {
            // Same steps as deleteburger, for patties.
            int pid = Convert.ToInt32(Request["pid"].ToString());
            prod.delp(pid);
            return RedirectToAction("pattydel", "Admin");
        }


        public ActionResult mufdel() {
            var b = prod.muffins();
            return View(b);
        }

        [HttpPost]
        public ActionResult deletemuffin(Muffin b1)
        {
            // Same steps as deleteburger, for muffins.
            int pid = Convert.ToInt32(Request["pid"].ToString());
            prod.delm(pid);
            return RedirectToAction("mufdel", "Admin");
        }


        public ActionResult ucook() 
        {
            return View();
        }

        public ActionResult cookyupd()
        {
            var b = prod.cookies();
            return View(b);
        }

        [HttpPost]
        public ActionResult updatecooky(Cooky b1)
        {

            // Saves the edited cookie and returns to the homeupdate menu, like the other update
            // actions.
            prod.updatec(b1);
            return RedirectToAction("homeupdate", "Admin");
        }

        public ActionResult usand() {
            return View();
        }

        public ActionResult sandupd()
        {
            var b= prod.sandwich();
            return View(b);
        }

        [HttpPost]
        public ActionResult updatesand(Sandwich b1)
        {

            prod.updates(b1);
            return RedirectToAction("homeupdate", "Admin");
        }
        public ActionResult pattyupd()
        {
            var b =prod.patties();
            return View(b);
        }

        [HttpPost]
        public ActionResult updatepatty(Patty b1)
        {

            prod.updatep(b1);
            return RedirectToAction("homeupdate", "Admin");
        }

        public ActionResult upat() {
            return View();
        }

        public ActionResult mufupd()
        {
            var b= prod.muffins();
            return View(b);
        }

        [HttpPost]
        public ActionResult updatemuffins(Muffin b1)
        {

            // Saves the edited muffin and returns to the homeupdate menu.
            prod.updatem(b1);
            return RedirectToAction("homeupdate", "Admin");
        }

        public ActionResult umuf()
        {
            return View();
        }


    }
}
