/*
 * Login form input where each field is required, and its attributes give the Turkish label and the
 * message shown when that field is left empty.
 */
using System.ComponentModel.DataAnnotations;

namespace Veldavel.Data.Models
{
    public class UserLoginModel
    {
        [Required(ErrorMessage = "Kullanıcı adınızı giriniz")]
        [Display(Name = "Kullanıcı Adınız")]
        public string UserName { get; set; }


        [Required(ErrorMessage = "Şifrenizi giriniz")]
        [Display(Name = "Şifreniz")]
        public string Password { get; set; }
    }
}
