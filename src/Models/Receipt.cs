/*
 * Holds one receipt row, optionally tied to an order through the nullable OrderId and the Order
 * navigation.
 */
namespace Eldavan.Models
{
    public partial class Receipt
    {
        public int ReceiptId { get; set; }
        public string ReceiptDate { get; set; }
        public int? OrderId { get; set; }
        public string Amount { get; set; }

        public virtual Order Order { get; set; }
    }
}
