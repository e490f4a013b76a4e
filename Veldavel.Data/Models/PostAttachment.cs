/*
 * Join entity for the PostAttachment table that links a post, through PostID, to a file, through
 * FileID. It has navigations to both and a soft-delete flag.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("PostAttachment")]
    public class PostAttachment
    {

        public PostAttachment()
        {
            this.IsDeleted = false;
        }

        public int ID { get; set; }
        public int PostID { get; set; }
        public int FileID { get; set; }
        public bool IsDeleted { get; set; }

        public virtual Files Files { get; set; }

        public virtual Posts Posts { get; set; } 
    }
}
