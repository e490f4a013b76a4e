/*
 * Join entity that links a post to a tag by PostID and TagID and has a soft-delete flag; the empty
 * constructor leaves IsDeleted false.
 */
namespace Veldavel.Data.Models
{
    public class PostTags
    {
        public int ID { get; set; }
        public int PostID { get; set; }
        public int TagID { get; set; }
        public bool IsDeleted { get; set; }


        public virtual Posts Posts { get; set; }
        public virtual Tags Tags { get; set; }


        public PostTags()
        {
        }
    }
}
