/*
 * Database row in the MailBlackList table for one blacklisted email address; each new instance
 * starts not deleted and is stamped with the local time at which it was constructed.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace PublicBlog.Models
{
    [Table("MailBlackList")]
    public class MailBlackList
    {
        public MailBlackList()
        {
            IsDeleted = false;
            CreateDate = DateTime.Now;
        }
        public int ID { get; set; }
        public string Email { get; set; }
        public DateTime CreateDate { get; set; }
        public bool IsDeleted { get; set; }
    }
}
