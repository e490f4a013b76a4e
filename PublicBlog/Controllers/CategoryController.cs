/*
 * Admin-only create, read, update and delete pages for Tags records, which the actions call
 * categories. Each GET action loads data from the controller's single PublicDBContext and renders
 * a view. Each POST action checks the model state, saves, and redirects to CategoryIndex, or shows
 * the form again with its errors. The context lives as long as the controller and is released in
 * Dispose.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PublicBlog.Models;
using PublicBlog.Helpers;
using PublicBlog.Attributes;
namespace PublicBlog.Controllers
{
    public class CategoryController : Controller
    {
        /// <summary>
        /// Shared by every action on this controller instance; Dispose releases it.
        /// </summary>
        private PublicDBContext db = new PublicDBContext();

        [Attributes.CustomAuthorize(Roles = "Admin")]
        public ActionResult CategoryIndex()
        {
            return View(db.Tags.ToList());
        }
        [Attributes.CustomAuthorize(Roles = "Admin")]
        public ActionResult Details(int id = 0)
        {
            // Find looks up by primary key; a missing id binds as 0 through the default, and any
            // key with no matching row gives a 404 rather than an empty view.
            Tags tags = db.Tags.Find(id);
            if (tags == null)
            {
                return HttpNotFound();
            }
            return View(tags);
        }

        [Attributes.CustomAuthorize(Roles = "Admin")]
        public ActionResult Create()
        {
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [Attributes.CustomAuthorize(Roles = "Admin")]
        public ActionResult Create(Tags categorymodel)
        {
            // If validation fails, nothing is written and the posted values go back to the form so
            // the user can correct them.
            if (ModelState.IsValid)
            {
                db.Tags.Add(categorymodel);
                db.SaveChanges();
                return RedirectToAction("CategoryIndex");
            }

            return View(categorymodel);
        }
        [Attributes.CustomAuthorize(Roles = "Admin")]
        public ActionResult Edit(int id = 0)
        {
            Tags tags = db.Tags.Find(id);
            if (tags == null)
            {
                return HttpNotFound();
            }
            return View(tags);
        }
        [ValidateAntiForgeryToken]
        [HttpPost]
        [Attributes.CustomAuthorize(Roles = "Admin")]
        public ActionResult Edit(Tags categorymodel)
        {
            if (ModelState.IsValid)
            {
                // Attaching the posted object as Modified makes SaveChanges update every mapped
                // column from the bound values, so a property the form does not post is saved as
                // its default.
                db.Entry(categorymodel).State = EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("CategoryIndex");
            }
            return View(categorymodel);
        }
        [Attributes.CustomAuthorize(Roles = "Admin")]
        public ActionResult Delete(int id = 0)
        {
            Tags tags = db.Tags.Find(id);
            if (tags == null)
            {
                return HttpNotFound();
            }

            return View(tags);
        }

        /// <summary>
        /// ActionName maps this to POST Delete; the C# name must differ because the GET Delete
        /// already has the same int parameter signature.
        /// </summary>
        [Attributes.CustomAuthorize(Roles = "Admin")]
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed(int id)
        {
            Tags categorymodel = db.Tags.Find(id);
            // The row is looked up again because it may have been removed between the confirmation
            // page and this post.
            if (categorymodel == null)
            {
                return HttpNotFound();
            }
            db.Tags.Remove(categorymodel);
            db.SaveChanges();
            return RedirectToAction("CategoryIndex");
        }

        protected override void Dispose(bool disposing)
        {
            // Closing the context here ties its lifetime to the controller, which MVC disposes
            // after the request.
            db.Dispose();
            base.Dispose(disposing);
        }
    }
}
