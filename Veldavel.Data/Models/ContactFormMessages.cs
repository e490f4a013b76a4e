/*
 * Holds a message sent through the contact form. Data-annotation rules on each field drive
 * validation and the Entity Framework column limits. The constructor starts every message as
 * unread and not deleted.
 */
namespace Veldavel.Data.Models
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class ContactFormMessages
    {
        public ContactFormMessages()
        {
            IsDeleted = false;
            IsRead = false;
        }

        public int ID { get; set; }

        /// <summary>
        /// Phone is optional, but when given it must be exactly 14 characters in the (xxx) xxx-xxxx
        /// form. For example, (555) 123-4567 has 14 characters.
        /// </summary>
        [DataType(DataType.PhoneNumber, ErrorMessage = "Geçerli bir telefon numarası giriniz.")]
        [Display(Name = "Telefonunuz")]
        [StringLength(14, ErrorMessage = "10 haneli telefon numaranızı şu formatta giriniz : (xxx) xxx-xxxx", MinimumLength = 14)]
        [Phone(ErrorMessage = "Gerçeli bir telefon numarası giriniz.")]
        public string Phone { get; set; }

        [DataType(DataType.EmailAddress, ErrorMessage = "Lütfen geçerli bir email giriniz.")]
        [EmailAddress(ErrorMessage = "Lütfen geçerli bir email giriniz.")]
        [Required(ErrorMessage = "Email Giriniz.")]
        [Display(Name = "Email")]
        [System.ComponentModel.DataAnnotations.StringLength(255)]
        public string Email { get; set; }

        /// <summary>
        /// Subject must be 5 to 255 characters long. In the message, {0} is the display name, {1}
        /// is the maximum and {2} is the minimum.
        /// </summary>
        [Display(Name = "Konu")]
        [StringLength(255, ErrorMessage = "{0} {1} ile {2} karakter aralığında olabilir.", MinimumLength = 5)]
        [Required(ErrorMessage = "Konu Giriniz.")]
        public string Subject { get; set; }

        [Display(Name = "Mesaj")]
        [StringLength(500, ErrorMessage = "{0} {1} ile {2} karakter aralığında olabilir.", MinimumLength = 25)]
        [Required(ErrorMessage = "Lütfen mesajınızı yazınız.")]
        public string Message { get; set; }
        public System.DateTime CreateDate { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsRead { get; set; }
    }
}
