/*
 * Describes a stored file: its path, name, optional thumbnail, duration and download count, plus
 * the featured dates, post attachments and cover images that refer to it. The constructor gives
 * the collections empty sets and starts the counter at zero.
 */
namespace Veldavel.Data.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public class Files
    {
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
        /// Path and Name are required and length-capped, which Entity Framework maps to non-null,
        /// limited columns.
        /// </summary>
        [StringLength(500)]     
        [Required]
        public string Path { get; set; }

        [StringLength(300)]
        [Required]
        public string Name { get; set; }

        [StringLength(300)]
        public string Thumbnail { get; set; }

        public TimeSpan Duration { get; set; }

        [Required]
        public System.DateTime CreateDate { get; set; }

        /// <summary>
        /// Required on a non-nullable int or bool adds no check, since these always hold a value.
        /// </summary>
        [Required]
        public int DownloadCount { get; set; }

        [Required]
        public bool IsDeleted { get; set; }
        public virtual ICollection<FeaturedDate> FeaturedDate { get; set; }
        public virtual UserProfile UserProfile { get; set; }
        public virtual ICollection<PostAttachment> PostAttachment { get; set; }
        public virtual ICollection<PostCoverImage> PostCoverImage { get; set; }
    }
}
