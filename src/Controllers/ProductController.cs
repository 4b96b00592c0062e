using System.Web;
using System.Web.Mvc;
using Eldavan.Models;

namespace Eldavan.Controllers
{
    public class ProductController : Controller
    {
        private IProductRepository obj;
        public ProductController(IProductRepository i)
        {
            obj = i;
        }

        public ActionResult home2()
        {
            return View();
        }

        public ActionResult burgers()
        {
            var b = obj.burger();
            return View(b);
        }

        public ActionResult cookies()
        {
            var b = obj.cookies();
            return View(b);
        }

        public ActionResult sandwiches()
        {
            var b = obj.sandwich();
            return View(b);
        }

        public ActionResult patties()
        {
            var b = obj.patties();
            return View(b);
        }

        public ActionResult muffins()
        {
            var b = obj.muffins();
            return View(b);
        }
    }
}
