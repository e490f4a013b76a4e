/*
 * Declares a POST action that binds a FileModel from the request and returns no content.
 */
using PublicBlog.Models;
using System.Web.Http;

namespace PublicBlog.Controllers
{
    public class FileHandlerController : ApiController
    {
        [HttpPost]
        public void FileUpload(FileModel model)
        {
        }
    }
}
