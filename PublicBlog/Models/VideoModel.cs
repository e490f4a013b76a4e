/*
 * Plain data holder for a video path plus its image, thumbnail and folder, matching the fields of
 * ImageModel.
 */
namespace PublicBlog.Models
{
    using System.Web;

    public class VideoModel
    {
        public string image { get; set; }
        public string thumb { get; set; }
        public string folder { get; set; }
        public string video { get; set; }
    }
}
