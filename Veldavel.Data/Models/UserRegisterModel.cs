/*
 * Holds the fields of a user registration form, and its attributes tell the validator what each
 * field must contain, with error and display text in Turkish.
 */
using System.ComponentModel.DataAnnotations;

namespace Veldavel.Data.Models
{
    public class UserRegisterModel
    {
        /// <summary>
        /// The pattern accepts only lowercase letters, digits, underscore and hyphen, 3 to 15 of
        /// them, so "ali_01" passes and "Ali" fails.
        /// </summary>
        [Required(ErrorMessage="Lütfen kullanıcı adı giriniz.")]
        [Display(Name = "Kullanıcı Adınız")]
        [RegularExpression(@"^[a-z0-9_-]{3,15}$", ErrorMessage = "3-15 karakter ve ")]
        [StringLength(15, MinimumLength = 3)]
        public string UserName { get; set; }


        /// <summary>
        /// Minimum and maximum are both 14, the length of "(555) 123-4567"; only the length is
        /// checked here.
        /// </summary>
        [DataType( DataType.PhoneNumber )]
        [Display(Name = "Telefonunuz" ) ]
        [StringLength(14, ErrorMessage="10 haneli telefon numaranızı şu formatta giriniz : (xxx) xxx-xxxx", MinimumLength = 14)]
        [Required(ErrorMessage = "Lütfen telefonunuzu giriniz." )]
        public string Phone { get; set; }


        [RegularExpression(@"^([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,})$", ErrorMessage = "Geçerli bir email girin")]
        [Display(Name = "Email Adresiniz")]
        [Required(ErrorMessage = "Lütfen email adresinizi giriniz.")]
        [DataType(DataType.Text, ErrorMessage="Email Giriniz")]
        public string Email { get; set; }

        [Required(ErrorMessage = "Lütfen bir şifre belirleyiniz.")]
        [Display(Name = "Şifreniz")]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// Compare finds Password by its name string, so renaming that property means updating this
        /// argument.
        /// </summary>
        [Display(Name = "Şifrenizi tekrar giriniz")]
        [Compare("Password", ErrorMessage = "Girdiğiniz şifreler uyuşmamaktadır")]
        [DataType(DataType.Password)]
        [Required(ErrorMessage = "Şifrenizi tekrar giriniz.")]
        public string ConfirmPassword { get; set; }
    }
}
