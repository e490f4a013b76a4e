/*
 * Lets administrators upload an image into the ~/uploads folder and answers the POST with a plain
 * text message instead of a view.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PublicBlog.Attributes;
using System.IO;
using PublicBlog.Models;

namespace PublicBlog.Controllers
{
    public class UserActionController : Controller
    {
        [CustomAuthorize(Roles="Admin")]
        public ActionResult FileUpload()
        {

            return View();
            
        }
        [HttpPost]
         [CustomAuthorize(Roles="Admin")]
        public string FileUpload(FileModel model)
        {
            // A file must pass both checks: its declared content type must be in this list, and
            // its extension must be .gif, .jpg, .jpeg or .png. application/octet-stream is
            // accepted as a type, but the extension still has to match.
            string[] validImageTypes = new string[]{
"image/gif",
"image/jpeg",
"image/pjpeg",
"image/png",
"application/octet-stream"
};

            if (model.File == null || model.File.ContentLength == 0)
                {
                    ModelState.AddModelError("ImageUpload", "This field is required");
                    return "This field is required";
                }
                else if (!validImageTypes.Contains(model.File.ContentType) || !new[] { ".gif", ".jpg", ".jpeg", ".png" }.Contains(Path.GetExtension(model.File.FileName).ToLowerInvariant()))
                {
                    ModelState.AddModelError("ImageUpload", "Please choose either a GIF, JPG or PNG image.");
                    return "Please choose either a GIF, JPG or PNG image.";
                }
                else
                {

                    if (model.File != null && model.File.ContentLength > 0)
                    {
                    // Only the name part of the uploaded file name is kept, and the extension
                    // check above is case-insensitive. So "photo.PNG" lands at
                    // ~/uploads/photo.PNG, and an existing file with that name is never
                    // overwritten.
                    string path = System.IO.Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/uploads"), Path.GetFileName(model.File.FileName));
                    if (System.IO.File.Exists(path))
                        return "A file with this name already exists.";
                    model.File.SaveAs(path);
                    }

                    return "işlem tamamdır";
                }

        }

    }
}
