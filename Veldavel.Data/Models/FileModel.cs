/*
 * Holds form input for a named file upload with an agreement checkbox, and a separate record of
 * image, thumbnail and folder strings.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace Veldavel.Data.Models
{
    public class FileModel
    {
        [Display(Name = "Dosya ismi")]
        [Required(ErrorMessage = "Dosyaya isim vermeniz gerekmektedir.")]
        public string FileName { get; set; }

        [Display(Name = "Dosya")]
        [Required(ErrorMessage = "Lütfen Dosya Seçiniz")]
        [DataType(DataType.Upload)]
        public HttpPostedFileBase File { get; set; }

        /// <summary>
        /// Check has no Required rule, so an unticked box still passes validation.
        /// </summary>
        [Display(Name = "Sözleşmeyi Onaylıyorum.")]
        public bool Check { get; set; }
    }

    public class ImageModel
    {
        public string image { get; set; }
        public string thumb { get; set; }
        public string folder { get; set; }
    }
}
