/*
 * Entity for a stored file: its path, display name, optional thumbnail, duration, creator and
 * download count. It also carries collections of the featured periods, post attachments and cover
 * image uses that refer to it.
 */
namespace PublicBlog.Models
{
    using System;
    using System.Collections.Generic;

    public class Files
    {
        /// <summary>
        /// The collections start as empty HashSets, so related rows can be added to a new instance
        /// without null checks.
        /// </summary>
        public Files()
        {
            this.FeaturedDate = new HashSet<FeaturedDate>();
            this.PostAttachment = new HashSet<PostAttachment>();
            this.PostCoverImage = new HashSet<PostCoverImage>();
            DownloadCount = 0;
            IsDeleted = false;
        }

        public int ID { get; set; }
        public int CreateUser { get; set; }
        /// <summary>
        /// Path allows up to 500 characters and Name up to 300; both are required.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(500)]
        public string Path { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(300)]
        public string Name { get; set; }
        /// <summary>
        /// Thumbnail has no Required attribute and may be null.
        /// </summary>
        [System.ComponentModel.DataAnnotations.StringLength(300)]
        public string Thumbnail { get; set; }
        public TimeSpan Duration { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public System.DateTime CreateDate { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public int DownloadCount { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        public bool IsDeleted { get; set; }

        public virtual ICollection<FeaturedDate> FeaturedDate { get; set; }
        public virtual UserProfile UserProfile { get; set; }
        public virtual ICollection<PostAttachment> PostAttachment { get; set; }
        public virtual ICollection<PostCoverImage> PostCoverImage { get; set; }
    }
}
