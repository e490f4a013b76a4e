/*
 * Lets a signed-in user list and create music playlists, and lets admins hide one, all through
 * PublicDBContext. The current user's ID comes from StateManager.UserProfile; it is stamped on new
 * lists and used to filter the index. Creating is a two-step AJAX flow: the GET returns the form
 * partial, and the POST saves and answers with JSON carrying ResultData, ResultMessage and
 * ResultError. Deleting only sets IsDeleted, so rows stay in the table and Index filters them out.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PublicBlog.Models;
using PublicBlog.Attributes;
using PublicBlog.Filters;
using PublicBlog.Helpers.StateManagement;
using YoutubeExtractor;

namespace PublicBlog.Controllers
{
    public class MusicController : Controller
    {
        //
        // GET: /Music/

        [CustomAuthorize()]
        public ActionResult Index()
        {
            PublicDBContext db = new PublicDBContext();
            var playLists = db.MusicPlayLists.Where(p => p.UserID == StateManager.UserProfile.ID && p.IsDeleted == false).ToList();
            db.Dispose();
            return View(playLists);
        }

        [CustomAuthorize()]
        public ActionResult Create()
        {
            // Non-AJAX visits are redirected to the home index instead of receiving a bare
            // partial.
            if(!Request.IsAjaxRequest()) {return RedirectToAction("Index","Home");}
            return PartialView("_CreatePlayListForm");
        }

        [HttpPost()]
        [CustomAuthorize()]
        public ActionResult Create(MusicPlayLists playList)
        {
            try
            {
                using (PublicDBContext db = new PublicDBContext())
                {
                    // Owner, date and flag are set on the server, overwriting any values bound
                    // from the posted form.
                    playList.UserID = StateManager.UserProfile.ID;
                    playList.CreateDate = DateTime.Now;
                    playList.IsDeleted = false;
                    db.MusicPlayLists.Add(playList);
                    db.SaveChanges();
                }
                var messageText = string.Format("{0} adında playlist oluşturuldu",playList.ListName);
                return Json(new { ResultData = playList, ResultMessage = messageText, ResultError = string.Empty });
            }
            catch (Exception)
            {
               // Failures return only ResultError, so the client gets no ResultData or
               // ResultMessage.
               return Json(new { ResultError = "Beklenmedik bir hata ile karşılaşıldı." });
            }
        }

        [HttpPost()]
        [CustomAuthorize(Roles = "Admin")]
        public JsonResult DeletePlayList(string playListID)
        {
            int listID = 0;
            // A non-numeric ID, an unknown ID and any exception all fall through to the same
            // generic error JSON.
            if (int.TryParse(playListID, out listID))
            {
                try
                {
                    using (PublicDBContext db = new PublicDBContext())
                    {
                        var playList = db.MusicPlayLists.FirstOrDefault(p => p.ID == listID);
                        if (playList != null)
                        {
                            playList.IsDeleted = true;
                            db.SaveChanges();
                            var messageText = string.Format("{0} isimli playlist silinmiştir.",playList.ListName);
                            return Json(new { ResultMessage = messageText, ResultError = string.Empty });
                        }
                    }
                }
                catch (Exception) { }
            }
            return Json(new { ResultError = "Beklenmedik bir hata ile karşılaşıldı." });
        }
    }
}
