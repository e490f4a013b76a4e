/*
 * Plain record of a video's image, thumbnail, folder and video names, all held as strings.
 */
namespace Veldavel.Data.Models
{
    public class VideoModel
    {

        public string image { get; set; }
        public string thumb { get; set; }
        public string folder { get; set; }

        public string video { get; set; }
        
    }
}
