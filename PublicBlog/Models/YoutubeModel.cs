/*
 * Form model for adding a YouTube link. The link is required, while the file name may be left
 * empty.
 */
namespace PublicBlog.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.Web;

    public class YoutubeModel
    {
        [Display(Name ="Dosya İsmi")]
        public string FileName { get; set; }
        [Display(Name = "Youtube Link")]
        [Required(ErrorMessage="Youtube linki giriniz.")]
        public string YoutubeLink { get; set; }
    }
}
