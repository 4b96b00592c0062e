/*
 * Saves and lists admins, using a new context for each call. verify returns every admin, loaded
 * into a list before its context is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Eldavan.Models
{
    public class AdminRepository : IadminRepository
    {
        public void save(Admin u)
        {
            using (SnacktimeEntities2 db = new SnacktimeEntities2())
            {
                db.Admins.Add(u);
                db.SaveChanges();
            }
        }

        public List<Admin> verify()
        {
            using (SnacktimeEntities2 db = new SnacktimeEntities2())
            {
                return db.Admins.ToList();
            }
        }
    }
}
