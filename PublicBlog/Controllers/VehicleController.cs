/*
 * Serves two views with no model. GetVehicleInformation is limited to the Admin role by
 * CustomAuthorize, while Index has no such restriction.
 */
using System;
using System.Web;
using System.Web.Mvc;
using PublicBlog.Attributes;

namespace PublicBlog.Controllers
{
    public class VehicleController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        [CustomAuthorize(Roles = "Admin")]
        public ActionResult GetVehicleInformation()
        {
            return View();
        }

    }
}
