/*
 * A patty row on the menu; Price is text and Quantity may be null.
 */
namespace Eldavan.Models
{
    public partial class Patty
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Price { get; set; }
        public int? Quantity { get; set; }
    }
}
