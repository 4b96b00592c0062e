/*
 * Keeps a shopping cart for each visitor and turns it into a saved order. Five typed lists, one
 * per product kind, live in session state through Cart<T>. The AddtoCart actions copy a product's
 * name and price into them. CheckOut merges all five lists into Order lines that are shown to the
 * visitor. GenBill sums those lines into one Order, saves it through the order repository and
 * empties every list. GenBill reads only the merged list, so it must run after CheckOut.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Eldavan.Models;

namespace Eldavan.Controllers
{
    public class CartController : Controller
    {
        /// <summary>
        /// Each property reads and writes the session key of the same name. Assigning a new list is
        /// how GenBill empties the cart.
        /// </summary>
        List<Burger> listb { get { return Cart<Burger>("listb"); } set { Session["listb"] = value; } }
        List<Sandwich> lists { get { return Cart<Sandwich>("lists"); } set { Session["lists"] = value; } }
        List<Muffin> listm { get { return Cart<Muffin>("listm"); } set { Session["listm"] = value; } }
        List<Patty> listp { get { return Cart<Patty>("listp"); } set { Session["listp"] = value; } }
        List<Cooky> listc { get { return Cart<Cooky>("listc"); } set { Session["listc"] = value; } }
        /// <summary>
        /// One context per controller instance, released in Dispose. It is used only to look up
        /// products by id.
        /// </summary>
        SnacktimeEntities2 db=new SnacktimeEntities2();
        List<Order> listo { get { return Cart<Order>("listo"); } set { Session["listo"] = value; } }
        private IUserRepository userObj;
        private IOrderRepository orderObj;
        public CartController(IOrderRepository o,IUserRepository u)
        {
            userObj = u;
            orderObj = o;

        }

        /// <summary>
        /// Each visitor's cart lists are kept in that visitor's session.
        /// </summary>
        private List<T> Cart<T>(string name)
        {
            // The list is created on the first read, so callers never get null. The stored list
            // itself is returned, and Add calls on it change the cart kept in the session.
            if (Session[name] == null)
            {
                Session[name] = new List<T>();
            }
            return (List<T>)Session[name];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }


        public ActionResult AddtoCartB()
        {
            // pid must be present and numeric. A missing value makes ToString throw.
            int pid = Convert.ToInt32(Request["pid"].ToString());
            var b = db.Burgers.Find(pid);
            // An unknown id adds nothing and returns to the burger list.
            if (b == null)
            {
                return Redirect("/Product/burgers");
            }
            // Only Name and Price are copied, into a new object, so the cart holds neither the
            // looked-up entity nor its id.
            Burger item = new Burger();
            item.Name = b.Name;
            item.Price = b.Price;
            listb.Add(item);
            // The abc key holds the name of the last item added, after an "abc;" prefix. CheckOut
            // clears it.
            Session["abc"] = "abc;" + item.Name;

            return Redirect("/Product/burgers");
        }
        public ActionResult AddtoCartS()
        {
            // Same steps as AddtoCartB, for sandwiches. The other AddtoCart actions follow this
            // pattern for their own kinds.
            int pid = Convert.ToInt32(Request["pid"].ToString());
            var b = db.Sandwiches.Find(pid);
            if (b == null)
            {
                return Redirect("/Product/sandwiches");
            }
            Sandwich item = new Sandwich();
            item.Name = b.Name;
            item.Price = b.Price;
            lists.Add(item);
            Session["abc"] = "abc;" + item.Name;

            return Redirect("/Product/sandwiches");
        }
        public ActionResult AddtoCartM()
        {
            int pid = Convert.ToInt32(Request["pid"].ToString());
            var b = db.Muffins.Find(pid);
            if (b == null)
            {
                return Redirect("/Product/muffins");
            }
            Muffin item = new Muffin();
            item.Name = b.Name;
            item.Price = b.Price;
            listm.Add(item);
            Session["abc"] = "abc;" + item.Name;
            return Redirect("/Product/muffins");
        }
        public ActionResult AddtoCartP()
        {
            int pid = Convert.ToInt32(Request["pid"].ToString());
            var b = db.Patties.Find(pid);
            if (b == null)
            {
                return Redirect("/Product/patties");
            }
            Patty item = new Patty();
            item.Name = b.Name;
            item.Price = b.Price;
            listp.Add(item);
            Session["abc"] = "abc;" + item.Name;
            return Redirect("/Product/patties");
        }
        public ActionResult AddtoCartC()
        {
            int pid = Convert.ToInt32(Request["pid"].ToString());
            var b = db.Cookies.Find(pid);
            if (b == null)
            {
                return Redirect("/Product/cookies");
            }
            Cooky item = new Cooky();
            item.Name = b.Name;
            item.Price = b.Price;
            listc.Add(item);
            Session["abc"] = "abc;" + item.Name;
            return Redirect("/Product/cookies");
        }
        public ActionResult CheckOut()
        {
            Session["abc"] = null;
            // listo is rebuilt on every visit, so visiting CheckOut again does not duplicate
            // lines. The five carts stay as they are until GenBill.
            listo = new List<Order>();

            // Lines are added burgers first, then sandwiches, muffins, patties and cookies. Each
            // line keeps only the name and the price.
            foreach (var b in listb)
            {
                Order m = new Order();
                m.Name = b.Name;
                m.Price = b.Price;
                listo.Add(m);
            }

            foreach (var b in lists)
            {
                Order m = new Order();
                m.Name = b.Name;
                m.Price = b.Price;
                listo.Add(m);
            }
            foreach (var b in listm)
            {
                Order m = new Order();
                m.Price = b.Price;
                m.Name = b.Name;
                listo.Add(m);
            }
            foreach (var b in listp)
            {
                Order m = new Order();
                m.Price = b.Price;
                m.Name = b.Name;
                listo.Add(m);
            }
            foreach (var b in listc)
            {
                Order m = new Order();
                m.Price = b.Price;
                m.Name = b.Name;
                listo.Add(m);
            }
            return View(listo);
        }
        public ActionResult GenBill()
        {
            int sum = 0;
            Order o = new Order();
            // Example: lines priced "120" and "80" give a sum of 200 and the Name "A,B," with a
            // trailing comma. A null Price counts as 0, and a non-numeric Price throws. If
            // CheckOut was not visited first, listo is empty and the saved order has Name null and
            // Price "0".
            foreach (var a in listo)
            {
                sum = sum + Convert.ToInt32(a.Price);
                o.Name = o.Name + a.Name + ",";
            }
            o.Price = sum.ToString();
            // The date is stored as text in the server culture's format, with the time at
            // midnight.
            o.Date = DateTime.Today.ToString();
            // UserController.login sets this key. If no one is signed in, userId becomes null and
            // no error is raised.
            o.userId = (int?)Session["user"];
            orderObj.saveOrder(o);
            // Every cart list is replaced only after the order is saved. If saveOrder throws, the
            // cart is kept.
            listb = new List<Burger>();
            lists = new List<Sandwich>();
            listm = new List<Muffin>();
            listp = new List<Patty>();
            listc = new List<Cooky>();
            listo = new List<Order>();
            // The total goes to the view both as the model and in ViewBag.sum.
            ViewBag.sum = sum;
            return View(sum);
        }

    }
}
