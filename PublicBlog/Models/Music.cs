/*
 * Track entity stored in the Musics table, owned by a user profile and linked to playlists through
 * PlayerListMusics join rows. The constructor starts each new track public, not deleted and with a
 * listen count of zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace PublicBlog.Models
{
    [Table("Musics")]
    public class Music
    {
        public Music()
        {
            IsDeleted = false;
            ListenCount = 0;
            IsPrivate = false;
            // The collection starts empty rather than null, so join rows can be added to a new
            // track before it is saved.
            this.PlayerListMusics = new HashSet<PlayerListMusics>();
        }
        public int ID { get; set; }
        [Required]
        public int UserID { get; set; }
        [Required]
        public TimeSpan Duration { get; set; }
        [Required]
        public int ListenCount { get; set; }
        [Required]
        public double Size { get; set; }
        public string ReferenceURL { get; set; }
        [Required]
        public string Artist { get; set; }
        [Required]
        public double Rating { get; set; }
        [Required]
        public string Title { get; set; }
        [Required]
        public string FilePath { get; set; }
        [Required]
        public DateTime CreateDate { get; set; }
        [Required]
        public bool IsDeleted { get; set; }
        public bool IsPrivate { get; set; }

        public virtual ICollection<PlayerListMusics> PlayerListMusics { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
