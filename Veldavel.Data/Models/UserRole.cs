/*
 * Join row pairing a user and a role by UserID and RoleID, with its own creation date and deleted
 * flag, plus Role and UserProfile navigations.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("UserRole")]
    public class UserRole
    {
        public int ID { get; set; }

        public int UserID { get; set; }

        public int RoleID { get; set; }

        public DateTime CreateDate { get; set; }

        public bool IsDeleted { get; set; }

        public virtual Role Role { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
