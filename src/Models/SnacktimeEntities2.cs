using System.Data.Entity;

namespace Eldavan.Models
{
    public partial class SnacktimeEntities2 : DbContext
    {
        static SnacktimeEntities2()
        {
            // The schema ships as App_Data/schema.sql; EF neither creates nor checks it.
            Database.SetInitializer<SnacktimeEntities2>(null);
        }

        public SnacktimeEntities2()
            : base("name=SnacktimeEntities2")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // SubProduct.Cid is the key of its Category, a name EF's conventions do not find.
            modelBuilder.Entity<SubProduct>().HasRequired(s => s.Category).WithMany(c => c.SubProducts).HasForeignKey(s => s.Cid);
        }

        public virtual DbSet<Burger> Burgers { get; set; }
        public virtual DbSet<Sandwich> Sandwiches { get; set; }
        public virtual DbSet<Muffin> Muffins { get; set; }
        public virtual DbSet<Patty> Patties { get; set; }
        public virtual DbSet<Cooky> Cookies { get; set; }
        public virtual DbSet<User> Users { get; set; }
        public virtual DbSet<Admin> Admins { get; set; }
        public virtual DbSet<Order> Orders { get; set; }
        public virtual DbSet<Category> Categories { get; set; }
    }
}
