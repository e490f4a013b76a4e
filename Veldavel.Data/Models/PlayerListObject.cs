/*
 * Flat record of one track for a player list, with every field held as a string. Numbers such as
 * rating, price and duration are kept as text.
 */
namespace Veldavel.Data.Models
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
