/*
 * User account record in the UserProfile table that holds collections of music, featured dates,
 * files, posts, tags and role links. Phone is the only string without Required, and all text
 * fields except UserName carry a length cap for validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("UserProfile")]
    public class UserProfile
    {
        /// <summary>
        /// Each navigation collection starts as an empty HashSet so items can be added to a new
        /// profile without null checks.
        /// </summary>
        public UserProfile()
        {
            this.Music = new HashSet<Music>();
            this.FeaturedDate = new HashSet<FeaturedDate>();
            this.Files = new HashSet<Files>();
            this.Posts = new HashSet<Posts>();
            this.Tags = new HashSet<Tags>();
            this.UserRole = new HashSet<UserRole>();
        }

        public int ID { get; set; }

        [Required]
        public string UserName { get; set; }

        [StringLength(15)]
        public string Phone { get; set; }

        [StringLength(300),Required]
        public string Email { get; set; }

        [Required]
        [StringLength(300)]
        public string Password { get; set; }

        /// <summary>
        /// DateTime and bool are value types, so Required on this field and IsDeleted always
        /// passes. An unset CreateDate holds DateTime.MinValue.
        /// </summary>
        [Required]
        public DateTime CreateDate { get; set; }

        [Required]
        public bool IsDeleted { get; set; }

        public virtual ICollection<Music> Music { get; set; }
        public virtual ICollection<FeaturedDate> FeaturedDate { get; set; }
        public virtual ICollection<Files> Files { get; set; }
        public virtual ICollection<Posts> Posts { get; set; }
        public virtual ICollection<Tags> Tags { get; set; }
        public virtual ICollection<UserRole> UserRole { get; set; }
    }
}
