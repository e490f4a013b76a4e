/*
 * Web API endpoints that feed an editor's media browser and upload dialog. GetImageList and
 * GetVideoList read Files rows not marked deleted, turn their stored names into URLs under
 * /Uploads, and return them as JSON built by JavaScriptHelper. PostFile requires a signed-in
 * profile from StateManager and stores an uploaded image under a fresh GUID name in the Uploads
 * folder. It then writes a script that passes the file's full URL back to the CKEditor callback.
 * ResolveServerUrl builds that full URL from the current request's scheme and host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using Newtonsoft.Json;
using PublicBlog.Helpers.JavascriptHelper;
using PublicBlog.Helpers.StateManagement;
using PublicBlog.Models;

namespace PublicBlog.Controllers
{
    public class FileApiController : ApiController
    {

        [System.Web.Http.ActionName("GetImageList")]
        public HttpResponseMessage GetImageList()
        {
            List<ImageModel> images = new List<ImageModel>();
            using (PublicDBContext dbc = new PublicDBContext()) 
            {
                // A video is listed only when it has a thumbnail, because the thumbnail stands in
                // for the image; .jpg and .png files are listed as themselves.
                var files = dbc.Files.Where(p => !p.IsDeleted && (p.Path.EndsWith(".jpg") || p.Path.EndsWith(".png") || (p.Path.EndsWith(".mp4") && p.Thumbnail != null))).ToList();
                foreach (var file in files)
                {
                    // For an .mp4, image and thumb both get "/Uploads/" plus the thumbnail name,
                    // so Thumbnail "a.png" yields "/Uploads/a.png" in both fields.
                    if (file.Path.EndsWith(".mp4")) {
                        images.Add(new ImageModel() { folder = "Uploads", image = VirtualPathUtility.ToAbsolute( "/Uploads/" + file.Thumbnail), thumb = VirtualPathUtility.ToAbsolute("/Uploads/" + file.Thumbnail) });
                    }
                    else
                    {
                        images.Add(new ImageModel() { folder = "Uploads", image = VirtualPathUtility.ToAbsolute("/Uploads/" + file.Path), thumb = VirtualPathUtility.ToAbsolute( "/Uploads/" + file.Path) });
                    }
                }
            }
            var resp = Request.CreateResponse(HttpStatusCode.OK);
            // The list is serialized here and sent as a UTF-8 application/json body, rather than
            // leaving it to a Web API formatter.
            resp.Content = new StringContent(JavaScriptHelper.ToJSON(images), Encoding.UTF8, "application/json");
            return resp;
        }
        [System.Web.Http.ActionName("GetVideoList")]
        public HttpResponseMessage GetVideoList()
        {
            List<VideoModel> videos = new List<VideoModel>();
            List<Files> files;
            using (PublicDBContext dbc = new PublicDBContext())
            {
                files = dbc.Files.Where(p => p.Path.EndsWith(".mp4") && !p.IsDeleted).ToList();
                foreach (var file in files)
                {
                    // Every video shares the same fixed preview image; only video and thumb change
                    // from row to row.
                    videos.Add(new VideoModel() { folder = "Uploads", video = VirtualPathUtility.ToAbsolute("/Uploads/" +file.Path), image = VirtualPathUtility.ToAbsolute("/Uploads/42348A11772C84DE315A46671C5D56BE.png") , thumb = VirtualPathUtility.ToAbsolute("/Uploads/" + file.Thumbnail) });
                }
            }
            var resp = Request.CreateResponse(HttpStatusCode.OK);
            resp.Content = new StringContent(JavaScriptHelper.ToJSON(videos), Encoding.UTF8, "application/json");
            return resp;
        }

        [System.Web.Http.HttpPost]
        public HttpResponseMessage PostFile(string CKEditor, string type, string postGuid)
        {
            if (StateManager.UserProfile == null)
                return Request.CreateResponse(HttpStatusCode.Unauthorized);
            // A request with no files, or with no part named Upload, falls through to a plain 200
            // with no script.
            if (HttpContext.Current.Request.Files.AllKeys.Any())
            {
                // Get the uploaded image from the Files collection
                var httpPostedFile = HttpContext.Current.Request.Files["Upload"];

                if (httpPostedFile != null)
                {
                    // Only images, each saved under a new name so that none replaces another
                    var extension = System.IO.Path.GetExtension(httpPostedFile.FileName).ToLowerInvariant();
                    // The check uses the lowercased extension, so "Photo.PNG" passes as ".png";
                    // any other extension is rejected with 400 before a name is made.
                    if (!new[] { ".gif", ".jpg", ".jpeg", ".png" }.Contains(extension))
                        return Request.CreateResponse(HttpStatusCode.BadRequest);
                    // The "N" format gives 32 hex digits with no hyphens, so the stored name is
                    // those digits plus the extension.
                    var fileName = Guid.NewGuid().ToString("N") + extension;

                    // Get the complete file path
                    var fileSavePath = System.IO.Path.Combine(HttpContext.Current.Server.MapPath("~/Uploads"), fileName);

                    // forceHttps is false, so the URL keeps the scheme of the incoming request.
                    var url = ResolveServerUrl(VirtualPathUtility.ToAbsolute("~/Uploads/" + fileName), false);

                    // Save the uploaded file to "Uploads" folder
                    httpPostedFile.SaveAs(fileSavePath);

                    // The script is written into the response so the editor's upload frame runs
                    // it. It passes type as the callback number, then the URL, then a fixed
                    // message. Both variable values are JavaScript-string-encoded so any quotes in
                    // them stay inside the literals.
                    HttpContext.Current.Response.Write(string.Format("<script type='text/javascript'>window.parent.CKEDITOR.tools.callFunction('{1}', '{0}', '{2}');</script>", HttpUtility.JavaScriptStringEncode(url), HttpUtility.JavaScriptStringEncode(type), "Dosya Başarıyla Yüklendi."));
                }
            }
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        public static string ResolveServerUrl(string serverUrl, bool forceHttps)
        {
            // A URL that already contains a scheme separator is returned unchanged.
            if (serverUrl.IndexOf("://") > -1)
                return serverUrl;

            Uri originalUri = System.Web.HttpContext.Current.Request.Url;
            return (forceHttps ? "https" : originalUri.Scheme) +
                "://" + originalUri.Authority + serverUrl;
        }
    }
}
