/*
 * Declares list, add, find, update and delete operations for five product kinds (burgers,
 * sandwiches, cookies, patties and muffins), implemented by ProductRepository.
 */
using System.Collections.Generic;
using System.Web;

namespace Eldavan.Models
{
    public interface IProductRepository
    {
        List<Burger> burger();

        List<Sandwich> sandwich();

        List<Cooky> cookies();

        List<Patty> patties();
        List<Muffin> muffins();
        void saveb(Burger b);
        void saves(Sandwich b);
        void savec(Cooky b);
        void savep(Patty b);
        void savem(Muffin b);

        /// <summary>
        /// Find methods take a sample entity and return the matching rows as a list, which is empty
        /// when nothing matches.
        /// </summary>
        List<Burger> findb(Burger b);
        List<Sandwich> finds(Sandwich b);
        List<Muffin> findm(Muffin b);
        List<Cooky> findc(Cooky b);
        List<Patty> findp(Patty b);

        /// <summary>
        /// Update methods take an entity that carries the target Id and the new values.
        /// </summary>
        void updateb(Burger b);
        void updates(Sandwich b);
        void updatec(Cooky b);
        void updatep(Patty b);
        void updatem(Muffin b);

        /// <summary>
        /// Delete methods take only the key.
        /// </summary>
        void delb(int id);
        void dels(int id);
        void delc(int id);
        void delp(int id);
        void delm(int id);
    }
}
