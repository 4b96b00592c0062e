/*
 * Saves users and reads them back, with each call using its own short-lived SnacktimeEntities2
 * context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Eldavan.Models
{
    public class UserRepository:IUserRepository
    {
        public void save(User u)
        {
            using(var db = new SnacktimeEntities2())
            {
                db.Users.Add(u);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Returns every user row, loaded into a list before the context closes. Callers must
        /// filter the list themselves.
        /// </summary>
        public List<User> verify()
        {
            using (var db = new SnacktimeEntities2())
            {
                return db.Users.ToList();
            }
        }
    }
}
