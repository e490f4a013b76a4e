/*
 * Entity for the MailBlackList table that stores a blocked email address, when it was added and a
 * soft-delete flag.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("MailBlackList")]
    public class MailBlackList
    {
        public MailBlackList()
        {
            this.IsDeleted = false;
            // Stamped with local server time when constructed; when EF loads a row, the stored
            // value overwrites it.
            this.CreateDate = DateTime.Now;
             
        }

        public int ID { get; set; }
        public string Email { get; set; } 
        public DateTime CreateDate { get; set; }
        public bool IsDeleted { get; set; }
    }
}
