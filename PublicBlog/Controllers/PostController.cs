/*
 * Serves blog posts to readers by slug and lets Admin users create and edit them through
 * PublicDBContext. Creating is two steps: the GET NewPost inserts an unapproved placeholder row
 * keyed by a fresh GUID, and the form then posts back that PostGuid so the POST NewPost can fill
 * in and approve the same row. UpdatePost uses the same GUID lookup for later edits. Both POST
 * actions rebuild SefURL from the title, which is the key Read looks posts up by.
 */
using PublicBlog.Helpers.Extentions;
using PublicBlog.Helpers.StateManagement;
using PublicBlog.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PublicBlog.Attributes;

namespace PublicBlog.Controllers
{
    public class PostController : Controller
    {
        //
        // GET: /Post/

        public ActionResult Read(string id)
        {
            // A missing or empty slug sends the visitor to the home page instead of querying.
            if (String.IsNullOrEmpty(id))
                return RedirectToAction("Index", "Home");

            PublicDBContext context = new PublicDBContext();
            // Read matches on SefURL, the slug made from the title on save; if several posts share
            // a slug, the first match is shown.
            Posts model = context.Posts.FirstOrDefault(p => p.SefURL == id);
            // FirstOrDefault has already loaded the entity, so the context can be disposed before
            // the view renders.
            context.Dispose();

            if (model != null)
            {
                ViewBag.Title = model.Title;
            }
            else // 404
            {
                // The view still receives a null model here and has to handle the not-found case
                // itself.
                ViewBag.Title = "İçerik Bulunamadı.";
            }
            return View(model);
        }

        [CustomAuthorize(Roles = "Admin")]
        public ActionResult NewPost()
        {
            // The same GUID becomes both PostGuid and the provisional SefURL, giving the draft a
            // unique slug until a title is saved.
            var postGuid = Guid.NewGuid().ToString();

            PublicDBContext context = new PublicDBContext();

            // The row is saved on GET with HasApproval false and placeholder text, so every visit
            // to this page adds one draft.
            Posts newPost = new Posts()
            {
                HasApproval = false,
                IsDeleted = false,
                PostGuid = postGuid,
                CreateDate = DateTime.Now,
                ViewCount = 0,
                Title = "Başlık Giriniz",
                QuickContent = "Hızlı İçerik Giriniz",
                PostType = 0,
                SefURL = postGuid,
                SeoDescription = "description",
                SeoAuthor = "author",
                SeoKeywords = "keyword",
                Content = "İçerik giriniz",
                CreateUser = StateManager.UserProfile.ID
            };
            
            context.Posts.Add(newPost);
            context.SaveChanges();


            return View(newPost);
        }

        /// <summary>
        /// Request validation is turned off so HTML markup in Content can be posted.
        /// </summary>
        [ValidateInput(false)]
        [HttpPost]
        [CustomAuthorize(Roles = "Admin")]
        public ActionResult NewPost(Posts model)
        {
            try
            {
	            using (PublicDBContext context = new PublicDBContext())
	            {
	                // The row is found by the PostGuid carried in the form; an unknown GUID
	                // changes nothing and reports failure.
	                var updatePost = context.Posts.FirstOrDefault(p => p.PostGuid == model.PostGuid);

	                if (updatePost != null)
	                {
	                    updatePost.CreateDate = DateTime.Now;
	                    updatePost.CreateUser = StateManager.UserProfile.ID;
	                    // The slug is rebuilt from the title on every save, so the public Read URL
	                    // changes whenever the title does.
	                    updatePost.SefURL = StringHelpers.ToSeoUrl(model.Title);
	                    updatePost.Content = model.Content;
	                    updatePost.QuickContent = model.QuickContent;
	                    updatePost.Title = model.Title;
	                    // Setting approval is what turns the draft into a published post;
	                    // UpdatePost leaves this flag as it is.
	                    updatePost.HasApproval = true;
	                    context.SaveChanges();
	                    ViewBag.IsSuccess = true;
	                    ViewBag.ResultMessage = "Gönderi kaydedilmiştir.";
	                }
	                else
	                {
	                    ViewBag.IsSuccess = false;
	                    ViewBag.ResultMessage = "İşleminiz gerçekleştirilememiştir.";
	                }

	            }
	            // The posted model is returned rather than the tracked entity, so the view shows
	            // the submitted values.
	            return View(model);
        	}
        	catch(Exception)
        	{
            	ViewBag.IsSuccess = false;
				ViewBag.ResultMessage = "Gönderi kaydedilemedi. Lütfen daha sonra tekrar deneyiniz.";
            	// After an exception the view is rendered without a model.
            	return View();
        	}
        }

        [CustomAuthorize(Roles = "Admin")]

        public ActionResult UpdatePost(string id)
        {
            PublicDBContext context = new PublicDBContext();
            // A GUID that matches nothing yields a null model and leaves ViewBag.Title unset.
            var post = context.Posts.FirstOrDefault(p => p.PostGuid == id);
            context.Dispose();
            if (post != null)
            {
                ViewBag.Title = post.Title;
            }
            return View(post);
        }

        [HttpPost]
        [ValidateInput(false)]
        [CustomAuthorize(Roles = "Admin")]

        public ActionResult UpdatePost(Posts model)
        {
        	try
        	{
	            using (PublicDBContext context = new PublicDBContext())
	            {
	                var updatePost = context.Posts.FirstOrDefault(p => p.PostGuid == model.PostGuid);

	                if (updatePost != null)
	                {
	                    // An edit overwrites CreateDate and CreateUser with the current time and
	                    // editor, just as the first save does.
	                    updatePost.CreateDate = DateTime.Now;
	                    updatePost.CreateUser = StateManager.UserProfile.ID;
	                    updatePost.SefURL = StringHelpers.ToSeoUrl(model.Title);
	                    updatePost.Content = model.Content;
	                    updatePost.QuickContent = model.QuickContent;
	                    updatePost.Title = model.Title;
	                    context.SaveChanges();
	                    ViewBag.IsSuccess = true;
	                    ViewBag.ResultMessage = "Mesajınız alınmıştır. Teşekkür ederiz.";
	                }
	                else
	                {
	                    ViewBag.IsSuccess = false;
	                    ViewBag.ResultMessage = "İşleminiz gerçekleştirilememiştir.";
	                }

	            }
	            return View(model);
        	}
        	catch (Exception)
        	{
	            ViewBag.IsSuccess = false;
				ViewBag.ResultMessage = "Mesajınız alınamadı. Lütfen daha sonra tekrar deneyiniz.";
	            return View();
        	}

        }
	}
}
