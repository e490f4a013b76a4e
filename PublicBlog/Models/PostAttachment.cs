/*
 * Link row in the PostAttachment table joining one post to one file through PostID and FileID,
 * with a deletion flag that every new row starts as false.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PublicBlog.Models
{
    [Table("PostAttachment")]
    public class PostAttachment
    {
        public PostAttachment()
        {
            IsDeleted = false;
        }
        public int ID { get; set; }
        public int PostID { get; set; }
        public int FileID { get; set; }
        public bool IsDeleted { get; set; }

        public virtual Files Files { get; set; }
        public virtual Posts Posts { get; set; }
    }
}
