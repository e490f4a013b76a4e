/*
 * Plain holder pairing a title and content with an integer duration.
 */
using System.Web;

namespace PublicBlog.Models
{
    public class Message
    {
        public string Title { get; set; }
        public string Content { get; set; }
        public int Duration { get; set; }
    }
}
