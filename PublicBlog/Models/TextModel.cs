/*
 * Entity and form models for translation projects. TextModel maps to the Text table and owns its
 * TextDetail rows. The plain classes carry the text to create and one sentence's translation with
 * its word pairs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace PublicBlog.Models
{
    /// <summary>
    /// A translation project; its sentences are the TextDetail rows.
    /// </summary>
    [Table("Text")]
    public class TextModel
    {
        public TextModel()
        {
            // Starts with an empty set, so details can be added before the entity is saved.
            TextDetail = new HashSet<TextDetailModel>();
        }

        public int ID { get; set; }
        public string ProjectName { get; set; }
        public int WordCount { get; set; }
        public int PointCount { get; set; }
        public DateTime CreateDate { get; set; }
        public bool IsDeleted { get; set; }

        public virtual ICollection<TextDetailModel> TextDetail { get; set; }
    }

    public class CreateTextModel
    {
        public string ProjectName { get; set; }
        public string Text { get; set; }
    }

    public class TextDetailUpdateModel
    {
        public int ID { get; set; }
        public int TextID { get; set; }
        public string Cumle { get; set; }
        public string TranslatedText { get; set; }
        public string TurkceKarsiligi { get; set; }
        /// <summary>
        /// The sentence's word pairs, each held as En and Tr strings.
        /// </summary>
        public List<Translateword> StringList { get; set; }
    }

    public class Translateword
    {
        public string En { get; set; }
        public string Tr { get; set; }
    }
}
