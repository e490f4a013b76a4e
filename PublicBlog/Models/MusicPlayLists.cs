/*
 * Playlist entity owned by a user, holding its tracks through PlayerListMusics join rows; only the
 * list name is marked required, and the constructor sets no flags or dates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace PublicBlog.Models
{
    public class MusicPlayLists
    {
        public MusicPlayLists()
        {
            // Starting with an empty set lets tracks be attached to a new playlist without a null
            // check.
            this.PlayerListMusics = new HashSet<PlayerListMusics>();
        }
        public int ID { get; set; }
        [Required]
        public string ListName { get; set; }
        public bool IsPrivate { get; set; }
        public int UserID { get; set; }
        public DateTime CreateDate { get; set; }
        public bool IsDeleted { get; set; }

        public virtual ICollection<PlayerListMusics> PlayerListMusics { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
