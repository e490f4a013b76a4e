/*
 * Entity for a post: author id, title, SEF URL, short and full content, a GUID string, a numeric
 * type, SEO fields, view count, and approval and soft-delete flags. Its collections reach
 * attachments, cover images and tags through the join entities, and UserProfile leads to the
 * author.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Veldavel.Data.Models
{
    public class Posts
    {
        /// <summary>
        /// Collections start as empty HashSets, so children can be added to a new post before it is
        /// saved without a null check. New posts start unapproved, undeleted and with zero views.
        /// </summary>
        public Posts()
        {
            this.PostAttachment = new HashSet<PostAttachment>();
            this.PostCoverImage = new HashSet<PostCoverImage>();
            this.PostTags = new HashSet<PostTags>();

            this.IsDeleted = false;
            this.ViewCount = 0;
            this.HasApproval = false;
        }

        public int ID { get; set; }

        [Required]
        public int CreateUser { get; set; }

        /// <summary>
        /// StringLength sets both the column width and a validation limit; for example, a
        /// 251-character title fails validation.
        /// </summary>
        [Required]
        [StringLength(250)]
        public string Title { get; set; }

        [Required]
        [StringLength(250)]
        public string SefURL { get; set; }

        [Required]
        [StringLength(500)]
        public string QuickContent { get; set; }

        [Required]
        public string Content { get; set; }

        [Required]
        public string PostGuid { get; set; }

        [Required]
        public int PostType { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays DateTime.MinValue unless assigned.
        /// </summary>
        [Required]
        public DateTime CreateDate { get; set; }

        [Required]
        public bool IsDeleted { get; set; }

        [Required]
        public bool HasApproval { get; set; }

        [Required]
        [StringLength(250)]
        public string SeoAuthor { get; set; }

        [Required]
        [StringLength(500)]
        public string SeoDescription { get; set; }

        [StringLength(500)]
        [Required]
        public string SeoKeywords { get; set; }

        [Required]
        public int ViewCount { get; set; }

        public virtual ICollection<PostAttachment> PostAttachment { get; set; }
        public virtual ICollection<PostCoverImage> PostCoverImage { get; set; }
        public virtual UserProfile UserProfile { get; set; }
        public virtual ICollection<PostTags> PostTags { get; set; }
    }
}
