/*
 * A category with only a key; its SubProducts link to it through SubProduct.Cid.
 */
using System.Collections.Generic;

namespace Eldavan.Models
{
    public partial class Category
    {
        public int Id { get; set; }

        public virtual ICollection<SubProduct> SubProducts { get; set; }
    }
}
