/*
 * Declares saving an Admin and a verify method that returns a list of Admin.
 */
using System.Collections.Generic;
using System.Web;

namespace Eldavan.Models
{
    public interface IadminRepository
    {
        void save(Admin u);
        List<Admin> verify();

    }
}
