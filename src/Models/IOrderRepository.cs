/*
 * Declares how an order is saved; OrderRepository implements it.
 */
using System.Web;

namespace Eldavan.Models
{
    public interface IOrderRepository
    {
        void saveOrder(Order o);
    }
}
