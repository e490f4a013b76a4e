/*
 * Two plain data holders: Message carries a title, content and duration, and MessageDetail pairs a
 * user name with message text.
 */
namespace Veldavel.Data.Models
{
    public class Message
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public int Duration { get; set; }
    }

    public class MessageDetail
    {
        public string UserName { get; set; }

        public string Message { get; set; }

    }
}
