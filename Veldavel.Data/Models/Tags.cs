/*
 * Tag record whose display name and SEO name are both required and capped at 300 characters,
 * linked to posts through PostTags rows and carrying a UserProfile navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Veldavel.Data.Models
{
    public class Tags
    {
        public Tags()
        {
            // Created empty so post links can be added to a new tag without a null check.
            this.PostTags = new HashSet<PostTags>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(300)]
        public string TagName { get; set; }

        [Required]
        [StringLength(300)]
        public string SeoTagName { get; set; }

        public int CreateUser { get; set; }

        public DateTime CreateDate { get; set; }

        public bool IsDeleted { get; set; }

        public virtual ICollection<PostTags> PostTags { get; set; }

        public virtual UserProfile UserProfile { get; set; }
    }
}
