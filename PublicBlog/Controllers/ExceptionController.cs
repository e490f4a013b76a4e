/*
 * Serves the NoPageFound view with no model or data.
 */
using System.Web;
using System.Web.Mvc;

namespace PublicBlog.Controllers
{
    public class ExceptionController : Controller
    {
        public ActionResult NoPageFound()
        {
            return View();
        }
    }
}
