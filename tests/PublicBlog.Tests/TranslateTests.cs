/*
 * Covers translation projects: CreateProject splits the posted text at periods into TextDetail
 * rows with word counts, the index and ListPoint pages show them, and CeviriYap shows word
 * translations for one sentence and saves an edited sentence with its translation. Rows are found
 * by the project name from Site.Unique and by the sentence text in the Cumle column. Anonymous
 * requests are checked to end at the login page and store nothing.
 */
using System;
using System.Linq;
using Xunit;

namespace PublicBlog.Tests
{
    /// <summary>
    /// Translation projects: sentences, word counts and the translation stand-in's answers.
    /// </summary>
    public class TranslateTests
    {
        /// <summary>
        /// The expected counts match splitting on spaces: the whole text has 8 words and 3 periods,
        /// and the space after each period stays at the front of the next sentence, so " Xyzzy
        /// qwerty" counts 3 and " Good morning my friend" counts 5.
        /// </summary>
        private const string Text = "Hello world. Xyzzy qwerty. Good morning my friend";

        [Fact]
        public void CreateProjectSplitsTheTextIntoSentences()
        {
            using (var site = Site.Admin())
            {
                var name = Site.Unique("Proje ");
                Assert.Contains("Proje oluşturuldu.", Site.Read(site.Post("/Translate/CreateProject", new { ProjectName = name, Text })));
                // The row is found only if the text totals 8 words and 3 sentences.
                var id = Convert.ToInt32(Db.Scalar("select \"ID\" from dbo.\"Text\" where \"ProjectName\" = @p0 and \"WordCount\" = 8 and \"PointCount\" = 3", name));
                Assert.Equal(new[] { 2L, 3L, 5L }, new[] { "Hello world", " Xyzzy qwerty", " Good morning my friend" }
                    .Select(s => Convert.ToInt64(Db.Scalar("select \"WordCount\" from dbo.\"TextDetail\" where \"TextID\" = @p0 and \"Cumle\" = @p1", id, s))));
                Assert.Contains(name, site.Text("/Translate/Index"));
                var list = site.Text("/Translate/ListPoint/" + id);
                Assert.Contains("Xyzzy qwerty", list);
                Assert.Contains("Good morning my friend", list);

                // a closing period ends the last sentence and starts no other
                var closed = Site.Unique("Proje ");
                // A trailing period adds no empty fourth sentence: the project still has
                // PointCount 3 and three TextDetail rows.
                site.Post("/Translate/CreateProject", new { ProjectName = closed, Text = Text + "." });
                Assert.Equal(3L, Db.Count("select count(*) from dbo.\"TextDetail\" d join dbo.\"Text\" t on t.\"ID\" = d.\"TextID\" where t.\"ProjectName\" = @p0 and t.\"PointCount\" = 3", closed));
            }
            using (var anonymous = new Site())
            {
                var refused = Site.Unique("Proje ");
                // An anonymous post ends at the login page, and the count below shows no Text row
                // was written.
                Assert.Equal("/Account/Login", anonymous.Post("/Translate/CreateProject", new { ProjectName = refused, Text }).RequestMessage.RequestUri.AbsolutePath);
                Assert.Equal(0L, Db.Count("select count(*) from dbo.\"Text\" where \"ProjectName\" = @p0", refused));
            }
        }

        [Fact]
        public void CeviriYapShowsTranslationsAndSavesTheAnswer()
        {
            using (var site = Site.Admin())
            {
                var name = Site.Unique("Proje ");
                site.Post("/Translate/CreateProject", new { ProjectName = name, Text });
                // Finds a sentence's TextDetail ID by project name and exact sentence text,
                // leading space included.
                Func<string, int> detail = s => Convert.ToInt32(Db.Scalar("select d.\"ID\" from dbo.\"TextDetail\" d join dbo.\"Text\" t on t.\"ID\" = d.\"TextID\" where t.\"ProjectName\" = @p0 and d.\"Cumle\" = @p1", name, s));

                var known = site.Text("/Translate/CeviriYap/" + detail("Hello world"));
                // Known words are shown in table cells beside their translation, along with a
                // translation of the whole sentence.
                Assert.Contains("<td>Hello</td><td>merhaba</td>", known);
                Assert.Contains("merhaba dünya", known);
                var unknown = site.Text("/Translate/CeviriYap/" + detail(" Xyzzy qwerty"));
                // Unknown words get the fallback cell text, and the sentence the fallback message
                // matched on the next line.
                Assert.Contains("<td>Xyzzy</td><td>Google Bilmiyor.</td>", unknown);
                Assert.Contains("Google çeviri yapamadı.", unknown);

                var id = detail("Hello world");
                using (var anonymous = new Site())
                    Assert.Equal("/Account/Login", anonymous.Post("/Translate/CeviriYap/" + id, new { ID = id, TextID = 0, Cumle = "Hello", TranslatedText = "Merhaba" }).RequestMessage.RequestUri.AbsolutePath);
                // Saving replaces the sentence and its translation on the row with this ID;
                // WordCount is recomputed from the new sentence, so "Hello big world" gives 3.
                var saved = Site.Read(site.Post("/Translate/CeviriYap/" + id, new { ID = id, TextID = 0, Cumle = "Hello big world", TranslatedText = "Merhaba dünya" }));
                Assert.Contains("çeviri Kayıt Edildi", saved);
                Assert.Equal(3, Convert.ToInt32(Db.Scalar("select \"WordCount\" from dbo.\"TextDetail\" where \"ID\" = @p0 and \"TranslatedText\" = 'Merhaba dünya' and \"Cumle\" = 'Hello big world'", id)));
            }
        }
    }
}
