/*
 * Serves the static site pages and a JSON search for a product by exact name within one category.
 * The controller owns a data context, which is disposed with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Eldavan.Models;

namespace Eldavan.Controllers
{
    public class HomeController : Controller
    {
        SnacktimeEntities2 db = new SnacktimeEntities2();
        public ActionResult Index()
        {
            return View();
        }


        public ActionResult aboutUs()
        {
            return View();
        }
        public ActionResult ContactUs()
        {
            return View();
        }
        public JsonResult search(string t1,int c1) 
        {
            // c1 must be an existing category id. Otherwise Find returns null and reading
            // SubProducts throws. All products of the category are loaded before any matching.
            List<SubProduct> cs = db.Categories.Find(c1)
                                     .SubProducts
                                     .ToList();
            foreach (var item in cs)
            {
                // The first exact, case-sensitive name match wins. If nothing matches, the
                // response is JSON null.
                if (item.Name==t1)
                {
                    // AllowGet lets the action answer GET requests. Only these five fields are
                    // sent.
                    return Json(new { item.Id, item.Name, item.Price, item.Image, item.Cid }, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(null, JsonRequestBehavior.AllowGet);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
