/*
 * Link row in the PostCoverImage table joining one post to a cover image file through PostID and
 * FilesID, with a deletion flag that every new row starts as false.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PublicBlog.Models
{
    [Table("PostCoverImage")]
    public class PostCoverImage
    {
        public PostCoverImage()
        {
            IsDeleted = false;
        }
        public int ID { get; set; }
        public int PostID { get; set; }
        public int FilesID { get; set; }
        public bool IsDeleted { get; set; }

        public virtual Files Files { get; set; }
        public virtual Posts Posts { get; set; }
    }
}
