/*
 * Lists the library files that are not soft-deleted, opening and disposing a database context for
 * each request, and serves a management view limited to the Admin role.
 */
using PublicBlog.Attributes;
using PublicBlog.Filters;
using PublicBlog.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace PublicBlog.Controllers
{
    public class LibraryController : Controller
    {
        public ActionResult Index()
        {
            PublicDBContext cn = new PublicDBContext();
            // Soft-deleted files are left out of the listing.
            var allLibrary = cn.Files.Where(p => p.IsDeleted == false).ToList();
            // ToList has already materialized the files, so the view never queries the disposed
            // context.
            cn.Dispose();
            return View(allLibrary);
        }

        [CustomAuthorize(Roles = "Admin")]
        public ActionResult LibraryManagement()
        {
            return View();
        }
    }
}
