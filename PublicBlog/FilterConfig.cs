/*
 * Registers CustomExceptionHandler as a global MVC filter, so it runs for every controller action.
 */
using System.Web;
using System.Web.Mvc;
using PublicBlog.Filters;

namespace PublicBlog
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new CustomExceptionHandler());

        }
    }
}
