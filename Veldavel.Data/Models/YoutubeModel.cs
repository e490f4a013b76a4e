/*
 * Form model for a YouTube link and an optional file name. The Turkish display names and error
 * message are shown to users, and an empty link fails validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Veldavel.Data.Models
{
    public class YoutubeModel
    {
        [Display(Name = "Dosya İsmi")]
        public string FileName { get; set; }
        [Display(Name = "Youtube Link")]
        [Required(ErrorMessage = "Youtube linki giriniz.")]
        public string YoutubeLink { get; set; }
    }
}
