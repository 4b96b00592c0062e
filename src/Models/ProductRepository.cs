/*
 * Lists, adds, finds, updates and deletes burgers, sandwiches, cookies, patties and muffins, using
 * one set of methods per kind. Every method opens its own SnacktimeEntities2 context in a using
 * block, does one query or change, and disposes the context on return, so calls share no state and
 * each write is committed by its own SaveChanges. Entities returned from list and find methods
 * outlive the context that loaded them. Update and delete methods locate rows by Id, so callers
 * must supply the Id of an existing row. A missing row makes the call do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Eldavan.Models
{
    public class ProductRepository:IProductRepository
    {
        /// <summary>
        /// ToList runs the query while the context is still open. Returning the bare query would
        /// leave it bound to a context that the using block has already disposed. The other list
        /// methods rely on the same step.
        /// </summary>
        public List<Burger> burger()
        {
            using (var db = new SnacktimeEntities2())
            {
                return db.Burgers.ToList();
            }
        }

        public List<Sandwich> sandwich()
        {
            using (var db = new SnacktimeEntities2())
            {
                return db.Sandwiches.ToList();
            }
        }

        public List<Cooky> cookies()
        {
            using (var db = new SnacktimeEntities2())
            {
                return db.Cookies.ToList();
            }
        }

        public List<Patty> patties()
        {
            using (var db = new SnacktimeEntities2())
            {
                return db.Patties.ToList();
            }
        }

        public List<Muffin> muffins()
        {
            using (var db = new SnacktimeEntities2())
            {
                return db.Muffins.ToList();
            }
        }

        /// <summary>
        /// Add only marks the burger for insertion, and nothing reaches the database until
        /// SaveChanges runs in this same context. Each save method commits one entity per call, so
        /// saving several products means several separate commits.
        /// </summary>
        public void saveb(Burger b)
        {
            using (var db = new SnacktimeEntities2())
            {
                db.Burgers.Add(b);
                db.SaveChanges();
            }
        }

        public void savep(Patty b)
        {
            using (var db = new SnacktimeEntities2())
            {
                db.Patties.Add(b);
                db.SaveChanges();
            }
        }

        public void savec(Cooky b)
        {
            using (var db = new SnacktimeEntities2())
            {
                db.Cookies.Add(b);
                db.SaveChanges();
            }
        }

        public void savem(Muffin b)
        {
            using (var db = new SnacktimeEntities2())
            {
                db.Muffins.Add(b);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Same add-then-commit steps as saveb, applied to the Sandwiches set.
        /// </summary>
        public void saves(Sandwich b)
        {
            using (var db = new SnacktimeEntities2())
            {
                db.Sandwiches.Add(b);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Matches by Name, while the other find methods match by Id, so only b.Name is read. Every
        /// burger whose Name equals it is returned. For example, two rows both named Classic come
        /// back as a two-item list, and a name no row has gives an empty list.
        /// </summary>
        public List<Burger> findb(Burger b)
        {                                                    
            
                using (var db = new SnacktimeEntities2())
                {
                    return (from m in db.Burgers
                             where m.Name == b.Name
                             select m).ToList();
                }
                
        }

        /// <summary>
        /// Only b.Id is read. The list holds the sandwiches whose Id equals it and is empty when
        /// none do. findm, findc and findp follow the same steps.
        /// </summary>
        public List<Sandwich> finds(Sandwich b)
        {

            using (var db = new SnacktimeEntities2())
            {
                return (from m in db.Sandwiches
                         where m.Id == b.Id
                         select m).ToList();
            }

        }

        public List<Muffin> findm(Muffin b)
        {
            using (var db = new SnacktimeEntities2())
            {
                return (from m in db.Muffins
                         where m.Id == b.Id
                         select m).ToList();
            }
        }
        public List<Cooky> findc(Cooky b)
        {
            using (var db = new SnacktimeEntities2())
            {
                return (from m in db.Cookies
                         where m.Id == b.Id
                         select m).ToList();
            }
        }

        public List<Patty> findp(Patty b)
        {
            using (var db = new SnacktimeEntities2())
            {
                return (from m in db.Patties
                         where m.Id == b.Id
                         select m).ToList();
            }
        }

        /// <summary>
        /// The query runs when foreach enumerates it, and each row it yields is tracked by db.
        /// SaveChanges therefore detects the new Price and Quantity and writes them back, while
        /// every other field of b, such as Name, is ignored. For example, b with Id 3 updates those
        /// two columns on row 3. If no row has Id 3, the loop body never runs and SaveChanges has
        /// nothing to write.
        /// </summary>
        public void updateb(Burger b)
        {
            using (var db = new SnacktimeEntities2())
            {
                var r = from m in db.Burgers
                        where m.Id == b.Id
                        select m;
                foreach (var t in r)
                {
                    t.Price = b.Price;
                    t.Quantity = b.Quantity;
                }
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Same tracked-update steps as updateb, applied to the Sandwiches set; only Price and
        /// Quantity change.
        /// </summary>
        public void updates(Sandwich b)
        {
            using (var db = new SnacktimeEntities2())
            {
                var r = from m in db.Sandwiches
                        where m.Id == b.Id
                        select m;
                foreach (var t in r)
                {
                    t.Price = b.Price;
                    t.Quantity = b.Quantity;
                }
                db.SaveChanges();
            }
        }

        public void updatec(Cooky b)
        {
            using (var db = new SnacktimeEntities2())
            {
                var r = from m in db.Cookies
                        where m.Id == b.Id
                        select m;
                foreach (var t in r)
                {
                    t.Price = b.Price;
                    t.Quantity = b.Quantity;
                }
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Same tracked-update steps, applied to the Patties set.
        /// </summary>
        public void updatep(Patty b)
        {
            using (var db = new SnacktimeEntities2())
            {
                var r = from m in db.Patties
                        where m.Id == b.Id
                        select m;
                foreach (var t in r)
                {
                    t.Price = b.Price;
                    t.Quantity = b.Quantity;
                }
                db.SaveChanges();
            }
        }
        /// <summary>
        /// Same tracked-update steps, applied to the Muffins set.
        /// </summary>
        public void updatem(Muffin b)
        {
            using (var db = new SnacktimeEntities2())
            {
                var r = from m in db.Muffins
                        where m.Id == b.Id
                        select m;
                foreach (var t in r)
                {
                    t.Price = b.Price;
                    t.Quantity = b.Quantity;
                }
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Find returns null when no burger has this id, and then nothing is removed.
        /// </summary>
        public void delb(int id)
        {
            using(var db=new SnacktimeEntities2())
            {
                var b=db.Burgers.Find(id);
                if (b == null)
                {
                    return;
                }
                // Remove acts on the entity that Find returned and that this context tracks. The
                // row is deleted only when SaveChanges runs.
                db.Burgers.Remove(b);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Same find-then-remove steps as delb, applied to Sandwiches. An unknown id returns before
        /// SaveChanges, so the call changes nothing.
        /// </summary>
        public void dels(int id)
        {
            using (var db = new SnacktimeEntities2())
            {
                var b = db.Sandwiches.Find(id);
                if (b == null)
                {
                    return;
                }
                db.Sandwiches.Remove(b);
                db.SaveChanges();
            }
        }

        public void delc(int id)
        {
            using (var db = new SnacktimeEntities2())
            {
                var b = db.Cookies.Find(id);
                if (b == null)
                {
                    return;
                }
                db.Cookies.Remove(b);
                db.SaveChanges();
            }
        }

        public void delp(int id)
        {
            using (var db = new SnacktimeEntities2())
            {
                var b = db.Patties.Find(id);
                if (b == null)
                {
                    return;
                }
                db.Patties.Remove(b);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Same find-then-remove steps, applied to Muffins. An unknown id leaves the table
        /// unchanged.
        /// </summary>
        public void delm(int id)
        {
            using (var db = new SnacktimeEntities2())
            {
                var b = db.Muffins.Find(id);
                if (b == null)
                {
                    return;
                }
                db.Muffins.Remove(b);
                db.SaveChanges();
            }
        }
    }
}
