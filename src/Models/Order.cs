/*
 * Holds one order row, with an optional user link and its receipts. The constructor starts
 * Receipts as an empty HashSet, so a newly built order has a usable collection.
 */
using System.Collections.Generic;

namespace Eldavan.Models
{
    public partial class Order
    {
        public Order()
        {
            Receipts = new HashSet<Receipt>();
        }

        public int OrderId { get; set; }
        public int? userId { get; set; }
        public string Name { get; set; }
        public string Price { get; set; }
        public string Date { get; set; }

        public virtual ICollection<Receipt> Receipts { get; set; }
        public virtual User User { get; set; }
    }
}
