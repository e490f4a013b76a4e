using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PublicBlog.Models
{
    [Table("UserProfile")]
    public class UserProfile
    {
        /// <summary>
        /// Every navigation collection starts empty, so items can be added to a new profile before
        /// its first save.
        /// </summary>
        public UserProfile()
        {
            this.Music = new HashSet<Music>();
            this.FeaturedDate = new HashSet<FeaturedDate>();
            this.Files = new HashSet<Files>();
            this.Posts = new HashSet<Posts>();
            this.Tags = new HashSet<Tags>();
            this.UserRole = new HashSet<UserRole>();
            this.MusicPlayLists = new HashSet<MusicPlayLists>();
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

        [Required]
        public DateTime CreateDate { get; set; }

        [Required]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Set by the link in the welcome mail; admin pages stay closed until then.
        /// </summary>
        public bool IsEmailApproved { get; set; }

        public virtual ICollection<Music> Music { get; set; }
        public virtual ICollection<FeaturedDate> FeaturedDate { get; set; }
        public virtual ICollection<Files> Files { get; set; }
        public virtual ICollection<Posts> Posts { get; set; }
        public virtual ICollection<Tags> Tags { get; set; }
        public virtual ICollection<UserRole> UserRole { get; set; }
        public virtual ICollection<MusicPlayLists> MusicPlayLists { get; set; }
    }
}
