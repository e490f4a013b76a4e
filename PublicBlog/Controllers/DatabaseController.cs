/*
 * Answers JSON true or false for whether a value is still free: a post title, a file name, or a
 * user profile's user name, phone or email. Each action opens its own PublicDBContext and returns
 * true when no row has an equal value. The context is disposed in finally whether the query
 * succeeds or throws. If the query throws, the answer is true, so the value is reported as
 * available. AllowGet lets these checks run over GET requests.
 */
using PublicBlog.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace PublicBlog.Controllers
{
    public class DatabaseController : Controller
    {
        public ActionResult IsTitleAvailable(string Title)
        {
            var dbc = new PublicDBContext();
            try
            {
                // The negation turns "a match exists" into "available": an existing title gives
                // false.
                return Json(!dbc.Posts.Any(m => m.Title == Title), JsonRequestBehavior.AllowGet);
            }catch(Exception)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            finally
            {
                // Any() has already run the query and the Json result is built before finally
                // runs, so closing the context here does not affect the response.
                dbc.Dispose();
            }

        }

        public ActionResult IsFileNameAvailable(string FileName)
        {
            var dbc = new PublicDBContext();
            try
            {

                return Json(!dbc.Files.Any(m => m.Name == FileName), JsonRequestBehavior.AllowGet);
            }catch(Exception)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }
            finally
            {
                dbc.Dispose();
            }
        }

        public ActionResult IsUserProfileUserNameAvailable(string UserName)
        {
            var dbc = new PublicDBContext();
            try
            {
                // Same pattern as the title check, applied to UserProfile rows.
                return Json(!dbc.UserProfile.Any(m => m.UserName == UserName), JsonRequestBehavior.AllowGet);
            }catch (Exception)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }finally
            {
                dbc.Dispose();
            }
            
        }

        public ActionResult IsUserProfilePhoneAvailable(string Phone)
        {
            var dbc = new PublicDBContext();
            try
            {
                return Json(!dbc.UserProfile.Any(m => m.Phone == Phone), JsonRequestBehavior.AllowGet);
            }catch(Exception)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }finally
            {
                dbc.Dispose();
            }

        }
        public ActionResult IsUserProfileEmailAvailable(string Email)
        {
            var dbc = new PublicDBContext();
            try
            {
                return Json(!dbc.UserProfile.Any(m => m.Email == Email), JsonRequestBehavior.AllowGet);
            }catch(Exception)
            {
                return Json(true, JsonRequestBehavior.AllowGet);
            }finally
            {
                dbc.Dispose();
            }

        }
    }
}
