/*
 * Flat record describing one playlist entry for display; every field is a string, so numbers such
 * as rating, price and duration must be formatted before they are assigned.
 */
using System.Web;

namespace PublicBlog.Models
{
    public class PlayerListObject
    {
        public string Id { get; set; }
        public string mp3 { get; set; }
        public string oga { get; set; }
        public string title { get; set; }
        public string artist { get; set; }
        public string rating { get; set; }
        public string buy { get; set; }
        public string price { get; set; }
        public string duration { get; set; }
        public string cover { get; set; }
    }
}
