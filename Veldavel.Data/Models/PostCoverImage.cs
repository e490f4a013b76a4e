/*
 * Join entity for the PostCoverImage table that links a post, through PostID, to an image file,
 * through FilesID. It has navigations to both and a soft-delete flag.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("PostCoverImage")]
    public class PostCoverImage
    {

        public PostCoverImage()
        { 
            this.IsDeleted = false;
        }


        public int ID { get; set; }
        public int PostID { get; set; }
        public int FilesID { get; set; }
        public bool IsDeleted { get; set; }


        public virtual Files Files { get; set; }
        public virtual Posts Posts { get; set; } 
    }
}
