/*
 * Join row placing one track in one playlist, with its own order number, addition date and
 * deletion flag. Both IDs and the addition date are marked required, and the empty constructor
 * sets no defaults.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace PublicBlog.Models
{
    public class PlayerListMusics
    {
        public PlayerListMusics()
        {
        }
        public int ID { get; set; }
        [Required]
        public int MusicID { get; set; }
        [Required]
        public int PlayListID { get; set; }
        public bool IsDeleted { get; set; }
        [Required]
        public DateTime AdditionDate { get; set; }
        public int OrderNo { get; set; }

        public virtual MusicPlayLists MusicPlayLists { get; set; }
        public virtual Music Music { get; set; }
    }
}
