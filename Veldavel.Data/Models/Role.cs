/*
 * Role record kept in the Role table and tied to users through UserRole rows, each of which pairs
 * one role with one user.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("Role")]
    public class Role
    {
        public Role()
        {
            // Starts empty so user links can be added to a new role without a null check.
            this.UserRole = new HashSet<UserRole>();
            this.IsDeleted = false;
        }

        public int ID { get; set; }

        [StringLength(200), Required]
        public string RoleName { get; set; }

        public DateTime CreateDate { get; set; }

        public bool IsDeleted { get; set; }

        public virtual ICollection<UserRole> UserRole { get; set; }
    }
}
