/*
 * Handles customer accounts. Sign-up checks the fields and requires a unique username. Sign-in
 * stores the user's id in Session["user"], which the cart stamps on orders. A JSON action reports
 * whether a username is taken. Every lookup loads all users through the repository's verify and
 * compares them in memory.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Eldavan.Models;

namespace Eldavan.Controllers
{
    public class UserController : Controller
    {
        private IUserRepository userObj;
        public UserController(IUserRepository i)
        {
            userObj = i;
        }
        [HttpPost]
        public ActionResult login(User u1)
        {
            bool success = false;
            if (u1.Username == null)
            {
                ModelState.AddModelError("Username", "Please provide a valid Username");
            }
            if (u1.password == null)
            {
                ModelState.AddModelError("Password", "Please provide a valid Password");
            }
            if (u1.Username != null && u1.password != null)
            {
                var u = userObj.verify();
                foreach (var a in u)
                {
                    // The username match is exact and case-sensitive. The stored password is a
                    // hash that PasswordHash.Matches checks.
                    if (a.Username == u1.Username && PasswordHash.Matches(u1.password, a.password))
                    {
                        success = true;
                        // CartController.GenBill reads this key as the order's userId.
                        Session["user"] = a.userId;
                        return RedirectToAction("home2", "Product");
                    }
                }
                // No user matched. The login view itself is shown only when a field is missing.
                return RedirectToAction("Signerror", "User");
            }
            if (success == false)
            {
                ViewBag.label = "Username or password invalid!";
            }
            return View();
        }
        [HttpPost]
        public ActionResult logup(User u1)
        {
            if (u1.Username == null)
            {
                ModelState.AddModelError("Username", "Please provide a valid User Name");
            }
            if (u1.Username != null)
            {
                // A matching name adds a model error, so IsValid fails below.
                List<User> u = userObj.verify();
                foreach (var u2 in u)
                {
                    if (u2.Username == u1.Username)
                    {
                        ModelState.AddModelError("Username", "User Name already in use!");
                    }
                }
            }
            if (u1.password == null)
            {
                ModelState.AddModelError("Password", "Please provide a valid Password");
            }
            if (u1.FirstName == null)
            {
                ModelState.AddModelError("firstName", "Please provide a valid First Name");
            }
            if (u1.Lastname == null)
            {
                ModelState.AddModelError("lastName", "Please provide a valid Last Name");
            }
            if (u1.Email == null)
            {
                ModelState.AddModelError("email", "Please provide a valid email");
            }
            // IsValid also reflects model-binding errors, not only the checks above.
            if (ModelState.IsValid)
            {
                u1.password = PasswordHash.Hash(u1.password);
                // The new user is saved but not signed in. Session["user"] stays unset until
                // login.
                userObj.save(u1);
                return RedirectToAction("home2", "Product");
            }

            // Renders the Signup view again so that the model errors appear with it.
            return View("Signup");
        }
        public ActionResult Signup()
        {
            return View();
        }
        public ActionResult Signin()
        {
            return View();
        }
        public ActionResult Signerror()
        {
            return View();
        }
        public JsonResult CheckUserName(string uname)
        {
            List<User> u = userObj.verify();
            foreach (var u2 in u)
            {
                // Returns true when the name is already taken and false when it is free.
                if (u2.Username == uname)
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(false, JsonRequestBehavior.AllowGet);
        }
    }
}
