/*
 * Adds an order through a short-lived SnacktimeEntities2 context and commits it at once with
 * SaveChanges.
 */
using System.Web;

namespace Eldavan.Models
{
    public class OrderRepository:IOrderRepository
    {
        public void saveOrder(Order o)
        {
            using(var db = new SnacktimeEntities2())
            {
                db.Orders.Add(o);
                db.SaveChanges();
            }
        }
    }
}
