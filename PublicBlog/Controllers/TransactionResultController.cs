/*
 * Serves two plain views, Index and Success, with no model, data access or authorization
 * attribute.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace PublicBlog.Controllers
{
    public class TransactionResultController : Controller
    {
        // GET: /TransactionResult/

        public ActionResult Index()
        {
            return View();
        }
        public ActionResult Success()
        {
            return View();
        }

    }
}
