/*
 * Text record in the Text table with its own word count and a set of TextDetailModel rows, which
 * the constructor starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Veldavel.Data.Models
{
    [Table("Text")]
    public class TextModel
    {
        public TextModel()
        {
            TextDetail = new HashSet<TextDetailModel>();
        }

        public int ID { get; set; }

        public int WordCount { get; set; }

        public virtual ICollection<TextDetailModel> TextDetail { get; set; }
    }
}
