/*
 * Upload form model. The file name is checked through a remote call to IsFileNameAvailable on the
 * Database controller. It also holds the posted file and an agreement checkbox.
 */
namespace PublicBlog.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.Web;
    using System.Web.Mvc;

    public class FileModel
    {
        [Display(Name="Dosya ismi")]
        [Required(ErrorMessage="Dosyaya isim vermeniz gerekmektedir.")]
        [Remote("IsFileNameAvailable","Database",ErrorMessage="Aynı isimde dosya bulunmaktadır. Farklı bir isim veriniz.")]
        public string FileName { get; set; }
        [Required(ErrorMessage = "Lütfen Dosya Seçiniz")]
        [Display(Name = "Dosya")]
        [DataType(DataType.Upload)]
        public HttpPostedFileBase File { get; set; }
        /// <summary>
        /// Check has no Required attribute, so an unchecked box still passes validation on this
        /// model.
        /// </summary>
        [Display(Name="Sözleşmeyi Onaylıyorum.")]
        public bool Check { get; set; }

       
    }
}
