/*
 * Declares saving a user and reading all users; UserRepository implements it.
 */
using System.Collections.Generic;
using System.Web;

namespace Eldavan.Models
{
    public interface IUserRepository
    {
        void save(User u);
        List<User> verify();
    }
}
