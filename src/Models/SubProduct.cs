/*
 * Holds one sub-product row. Its required Cid links it to a Category, and its Price may be null.
 */
namespace Eldavan.Models
{
    public partial class SubProduct
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? Price { get; set; }
        public string Image { get; set; }
        public int Cid { get; set; }

        public virtual Category Category { get; set; }
    }
}
