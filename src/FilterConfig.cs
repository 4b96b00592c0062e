/*
 * Registers HandleErrorAttribute globally, so unhandled action exceptions render an error view
 * when custom errors are on.
 */
using System.Data.Entity;
using System.Web;
using System.Web.Mvc;

namespace Eldavan
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
