/*
 * Plain data holder for an image path, its thumbnail path and a folder name.
 */
namespace PublicBlog.Models
{
    using System.Web;

    public class ImageModel
    {
        public string image { get; set; }
        public string thumb { get; set; }
        public string folder { get; set; }
    }
}
