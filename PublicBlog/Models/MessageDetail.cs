/*
 * Plain holder pairing a user name with the text of a message.
 */
using System.Web;

namespace PublicBlog.Models
{
    public class MessageDetail
    {
        public string UserName { get; set; }
        public string Message { get; set; }
    }
}
