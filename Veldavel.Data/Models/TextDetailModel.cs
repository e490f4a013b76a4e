/*
 * Row of the TextDetail table carrying a word count, with TextID and a Text navigation referring
 * to a TextModel.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("TextDetail")]
    public class TextDetailModel
    {
        public int ID { get; set; }
        public int TextID { get; set; }
        public int WordCount { get; set; }

        public virtual TextModel Text { get; set; }
    }
}
