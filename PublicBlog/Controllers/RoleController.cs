/*
 * Lets administrators add and list roles. The GET returns the creation form only to AJAX callers.
 * The POST validates and inserts a Role and answers with JSON. Each action opens its own
 * PublicDBContext. In every JSON reply the error text travels in the success field, and the saved
 * role name travels in message.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PublicBlog.Models;
using PublicBlog.Attributes;
namespace PublicBlog.Controllers
{
    public class RoleController : Controller
    {
        [CustomAuthorize(Roles = "Admin")]
        [HttpGet]
        public ActionResult Create()
        {
            // Direct browser navigation is sent to the home page, because the partial form is
            // meant to be loaded by script into an existing page.
            if (!this.Request.IsAjaxRequest())
                return RedirectToAction("Index", "Home");
            return PartialView("_CreateRole");
        }

        [CustomAuthorize(Roles = "Admin")]
        [HttpPost]
        public ActionResult Create(Role model)
        {
            try
            {
                using (var db = new PublicDBContext())
                {
                    if (ModelState.IsValid)
                    {
                        
                            // Only roles with IsDeleted false count as taken, so a name that
                            // exists only on a soft-deleted row can be added again.
                            if (db.Role.Any(p => p.RoleName == model.RoleName && p.IsDeleted == false))
                                return Json(new { message = String.Empty, success = model.RoleName + " rolü mevcuttur. Farklı bir tane eklemeyi deneyin." });
                        
                            model.CreateDate = DateTime.Now;
                            db.Role.Add(model);
                            db.SaveChanges();

                         return Json(new { message = model.RoleName, success = String.Empty });
                    }

                    // Probably validation error
                    var message = "Something failed, probably validation";
                    // Only the first ModelState entry is checked. When it has a non-empty
                    // attempted value, that value is quoted in the message; otherwise the generic
                    // text stays.
                    var error = ModelState.Values.FirstOrDefault();
                    if (error != null &&  error.Value != null && !String.IsNullOrEmpty(error.Value.AttemptedValue))
                        message = "\"" + error.Value.AttemptedValue + "\" Does not validate";
                    return Json(new { success = message });
                }
            }
            catch (InvalidOperationException exception)
            {
                // An InvalidOperationException that reports more than one matching element is
                // answered as a duplicate value. Any other message is passed through as is.
                if (exception.Message.Contains("Sequence contains more than one element"))
                    return Json(new { success = "Value provided exists in DB, enter a unique value" });
                return Json(new { success = exception.Message });
            }
            catch (Exception e)
            {
                return Json(new { success = e.Message });
            }
        }

        [CustomAuthorize(Roles = "Admin")]
        public ActionResult DisplayRoles()
        {
            var db = new PublicDBContext();
            // ToList runs the query before the context is disposed, so the view receives an
            // in-memory list.
            var list = db.Role.Where(p => p.IsDeleted == false).ToList();
            db.Dispose();
            return View(list);
        }

        [CustomAuthorize(Roles = "Admin")]
        public ActionResult RoleManagement()
        {
            return View();
        }
    }
}
