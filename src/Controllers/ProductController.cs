/*
 * Serves the public product pages. Each list action fetches one product kind from the injected
 * repository and passes the whole list to its view.
 */
using System.Web;
using System.Web.Mvc;
using Eldavan.Models;

namespace Eldavan.Controllers
{
    public class ProductController : Controller
    {
        /// <summary>
        /// Supplied through the ProductRepository binding in NinjectWebCommon.
        /// </summary>
        private IProductRepository prod;
        public ProductController(IProductRepository i)
        {
            prod = i;
        }

        public ActionResult home2()
        {
            return View();
        }

        public ActionResult burgers()
        {
            var b = prod.burger();
            return View(b);
        }

        public ActionResult cookies()
        {
            var b = prod.cookies();
            return View(b);
        }

        public ActionResult sandwiches()
        {
            var b = prod.sandwich();
            return View(b);
        }

        public ActionResult patties()
        {
            var b = prod.patties();
            return View(b);
        }

        public ActionResult muffins()
        {
            var b = prod.muffins();
            return View(b);
        }
    }
}
