/*
 * Holds a visitor's contact-form submission with validation rules for phone, email, subject and
 * message, plus read and deletion flags. The constructor starts each new message unread and not
 * deleted, and CreateDate is left for the caller to set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace PublicBlog.Models
{
    public class ContactFormMessages
    {
        public ContactFormMessages()
        {
            IsDeleted = false;
            IsRead = false;
        }
        public int ID { get; set; }

        /// <summary>
        /// Minimum and maximum are both 14, so only exactly 14 characters pass, which is the length
        /// of the (xxx) xxx-xxxx form: 1+3+1+1+3+1+4 = 14. Phone is not Required, so a null phone
        /// is accepted.
        /// </summary>
        [Display(Name = "Telefonunuz")]
        [StringLength(14, ErrorMessage = "10 haneli telefon numaranızı şu formatta giriniz : (xxx) xxx-xxxx", MinimumLength = 14)]
        [DataType(DataType.PhoneNumber, ErrorMessage = "Geçerli bir telefon numarası giriniz.")]
        [Phone(ErrorMessage = "Gerçeli bir telefon numarası giriniz.")]
        public string Phone { get; set; }
        [Display(Name = "Email")]
        [EmailAddress(ErrorMessage = "Lütfen geçerli bir email giriniz.")]
        [DataType(DataType.EmailAddress, ErrorMessage = "Lütfen geçerli bir email giriniz.")]
        [StringLength(255)]
        [Required(ErrorMessage = "Email Giriniz.")]
        public string Email { get; set; }
        /// <summary>
        /// In these StringLength messages {0} is the display name, {1} the maximum and {2} the
        /// minimum length, so Subject allows 5 to 255 characters and Message allows 25 to 500.
        /// </summary>
        [Required(ErrorMessage = "Konu Giriniz.")]
        [Display(Name = "Konu")]
        [StringLength(255, ErrorMessage = "{0} {1} ile {2} karakter aralığında olabilir.", MinimumLength = 5)]
        public string Subject { get; set; }
        [Required(ErrorMessage = "Lütfen mesajınızı yazınız.")]
        [StringLength(500, ErrorMessage = "{0} {1} ile {2} karakter aralığında olabilir.", MinimumLength = 25)]
        [Display(Name = "Mesaj")]
        public string Message { get; set; }
        public DateTime CreateDate { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsRead { get; set; }
    }
}
