/*
 * Renders mostly static site pages, marking most of them for the sitemap, and stores messages
 * posted from the contact form.
 */
using PublicBlog.Models;
using System;
using System.Web;
using System.Web.Mvc;
using Sitemaps;
using Mvc.Mailer;
using PublicBlog.Helpers;

namespace PublicBlog.Controllers
{
    public class PagesController : Controller
    {
        [Sitemap]
        public ActionResult Contact()
        {
            return View();
        }

        [Sitemap]
        public ActionResult About()
        {
            return View();
        }

        [Sitemap]
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost()]
        public ActionResult Contact(ContactFormMessages model) {

            // The save and the reply share one view: IsSuccess and ResultMessage in ViewBag tell
            // it whether the message was stored, and any exception during saving gives the failure
            // message instead of an error page.
            try {
                using (PublicDBContext db = new PublicDBContext()) {
                    // The timestamp is set on the server before saving, replacing any bound value.
                    model.CreateDate = DateTime.Now;
                    db.ContactFormMessages.Add(model);
                    db.SaveChanges();
                } 
                
                ViewBag.IsSuccess = true;
                ViewBag.ResultMessage = "Mesajınız alınmıştır. Teşekkür ederiz.";
                return View();
            }
            catch (Exception) {
                ViewBag.IsSuccess = false;
                ViewBag.ResultMessage = "Mesajınız alınamadı. Lütfen daha sonra tekrar deneyiniz.";
                return View();
            }
        }

        [Sitemap]
        public ActionResult Library()
        {
            return View();
        }

        public ActionResult Chat()
        {
            return View();
        }

    }
}
