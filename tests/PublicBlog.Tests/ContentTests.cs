/*
 * Tests act as the admin or as a visitor through the site's pages, then check the dbo tables with
 * SQL. NewDraft is the shared first step for the post tests: opening the new-post form already
 * stores an unapproved draft, and the guid taken from the form's hidden field is then used to
 * save, update and read that draft.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace PublicBlog.Tests
{
    /// <summary>
    /// Posts, the home page, categories and the contact form.
    /// </summary>
    public class ContentTests
    {
        /// <summary>
        /// Opens Post/NewPost (which stores a draft) and returns the draft's guid.
        /// </summary>
        public static string NewDraft(Site admin)
        {
            // Takes the value of the hidden PostGuid input; if the form has none, the failed match
            // gives an empty string.
            return Regex.Match(admin.Text("/Post/NewPost"), "name=\"PostGuid\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        }

        [Fact]
        public void NewPostStoresADraftThenSavesAndApprovesIt()
        {
            using (var admin = Site.Admin())
            {
                var guid = NewDraft(admin);
                // Until it is saved, the draft uses its guid as its SefURL and is not approved.
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"Posts\" where \"PostGuid\" = @p0 and \"SefURL\" = @p0 and not \"HasApproval\"", guid));

                var title = "Şu Güzel Çiçek " + Site.Unique("");
                var saved = Site.Read(admin.Post("/Post/NewPost", new { PostGuid = guid, Title = title, QuickContent = "Kısa", Content = "<p>Uzun içerik</p>" }));
                Assert.Contains("Gönderi kaydedilmiştir.", saved);
                // The prefix Şu Güzel Çiçek plus its space is 15 characters, so Substring(15) is
                // the unique suffix; the address is lowercased, with ş, ü and ç turned into s, u
                // and c and spaces into hyphens, which gives su-guzel-cicek- followed by the
                // suffix.
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"Posts\" where \"PostGuid\" = @p0 and \"SefURL\" = @p1 and \"HasApproval\" and \"Content\" = '<p>Uzun içerik</p>'", guid, "su-guzel-cicek-" + title.Substring(15)));
                Assert.Equal("false", admin.Text("/Database/IsTitleAvailable?Title=" + Uri.EscapeDataString(title)));
                Assert.Equal("true", admin.Text("/Database/IsTitleAvailable?Title=" + Site.Unique("free")));

                // Saving to a guid that has no draft gives the could-not-be-done message.
                var unknown = Site.Read(admin.Post("/Post/NewPost", new { PostGuid = "no-such-guid", Title = "x", QuickContent = "x", Content = "x" }));
                Assert.Contains("İşleminiz gerçekleştirilememiştir.", unknown);
            }
        }

        [Fact]
        public void UpdatePostChangesTheTextAndAddress()
        {
            using (var admin = Site.Admin())
            {
                var guid = NewDraft(admin);
                Assert.Contains("Başlık Giriniz", admin.Text("/Post/UpdatePost/" + guid));
                var title = Site.Unique("Yeni Başlık ");
                admin.Post("/Post/UpdatePost/" + guid, new { PostGuid = guid, Title = title, QuickContent = "Özet", Content = "<p>Güncel</p>" });
                // The address follows the new title: Yeni Başlık and its space become
                // yeni-baslik-, with ş turned into s.
                var read = admin.Text("/Post/Read/" + title.Replace("Yeni Başlık ", "yeni-baslik-"));
                Assert.Contains(title, read);
                Assert.Contains("<p>Güncel</p>", read);
            }
        }

        [Fact]
        public void ReadShowsThePostOrNotFound()
        {
            using (var admin = Site.Admin())
            {
                var guid = NewDraft(admin);
                // A draft can be read by its guid because the guid is its address; the page shows
                // the placeholder title and content.
                var read = admin.Text("/Post/Read/" + guid);
                Assert.Contains("Başlık Giriniz", read);
                Assert.Contains("İçerik giriniz", read);
                Assert.Contains("İçerik Bulunamadı.", admin.Text("/Post/Read/no-such-address"));
                // Read with no address ends on the home page.
                Assert.Equal("/", admin.Get("/Post/Read").RequestMessage.RequestUri.AbsolutePath);
            }
        }

        [Fact]
        public void HomeListsPostsNewestFirstTenAPage()
        {
            using (var admin = Site.Admin())
            {
                // Eleven new drafts make sure that at least eleven posts exist, so page two has
                // something to show.
                for (var i = 0; i < 11; i++)
                    NewDraft(admin);
                var newest = (string)Db.Scalar("select \"SefURL\" from dbo.\"Posts\" order by \"ID\" desc limit 1");
                // Offset 10 gives the eleventh newest post by ID, the first one that should fall
                // on page two.
                var eleventh = (string)Db.Scalar("select \"SefURL\" from dbo.\"Posts\" order by \"ID\" desc offset 10 limit 1");
                var fresh = Site.Unique("&fresh=");
                var first = admin.Text("/Home/Index?page=1" + fresh);
                var second = admin.Text("/Home/Index?page=2" + fresh);
                // Page one has ten occurrences of the post link, including the newest post but not
                // the eleventh.
                Assert.Equal(10, Regex.Matches(first, "/Post/Read/").Count);
                Assert.True(first.IndexOf("/Post/Read/" + newest) >= 0);
                Assert.DoesNotContain("/Post/Read/" + eleventh, first);
                Assert.Contains("/Post/Read/" + eleventh, second);
                Assert.Contains("page=1", second);
            }
        }

        [Fact]
        public void AdminCreatesEditsAndDeletesACategory()
        {
            using (var admin = Site.Admin())
            {
                var name = Site.Unique("Kategori ");
                // The form posts every field of the category row; the s specifier formats the date
                // as yyyy-MM-ddTHH:mm:ss.
                var fields = new { TagName = name, SeoTagName = "kategori", CreateUser = 1, CreateDate = DateTime.Now.ToString("s"), IsDeleted = false };
                var index = admin.Post("/Category/Create", fields, "/Category/Create");
                Assert.Equal("/Category/CategoryIndex", index.RequestMessage.RequestUri.AbsolutePath);
                Assert.Contains(name, Site.Read(index));
                // Categories are rows of the Tags table, and the new row is found by its unique
                // name.
                var id = Convert.ToInt32(Db.Scalar("select \"ID\" from dbo.\"Tags\" where \"TagName\" = @p0", name));
                Assert.Contains(name, admin.Text("/Category/Details/" + id));

                admin.Post("/Category/Edit/" + id, new { ID = id, TagName = name + " yeni", SeoTagName = "kategori-yeni", CreateUser = 1, CreateDate = DateTime.Now.ToString("s"), IsDeleted = false }, "/Category/Edit/" + id);
                Assert.Contains(name + " yeni", admin.Text("/Category/CategoryIndex"));

                // Deleting removes the row itself, so the details page then answers 404.
                admin.Post("/Category/Delete/" + id, new { id }, "/Category/Delete/" + id);
                Assert.Equal(0L, Db.Count("select count(*) from dbo.\"Tags\" where \"ID\" = @p0", id));
                Assert.Equal(HttpStatusCode.NotFound, admin.Get("/Category/Details/" + id).StatusCode);
            }
        }

        [Fact]
        public void ContactStoresAValidMessageOnly()
        {
            using (var site = new Site())
            {
                var email = Site.Unique("c") + "@mail.example";
                var ok = Site.Read(site.Post("/Pages/Contact", new { Phone = "(555) 123-4567", Email = email, Subject = "Merhaba", Message = "Bu mesaj yirmi beş harften uzundur." }));
                Assert.Contains("Mesajınız alınmıştır. Teşekkür ederiz.", ok);
                var stored = (DateTime)Db.Scalar("select \"CreateDate\" from dbo.\"ContactFormMessages\" where \"Email\" = @p0", email);
                // Allows five minutes either way from the local clock.
                Assert.True(Math.Abs((DateTime.Now - stored).TotalMinutes) < 5);

                // Only the subject differs in kind from the accepted post, since the x prefix just
                // keeps the address new, so the short subject Kısa causes the refusal and no row
                // is stored.
                var bad = Site.Read(site.Post("/Pages/Contact", new { Phone = "(555) 123-4567", Email = "x" + email, Subject = "Kısa", Message = "Bu mesaj yirmi beş harften uzundur." }));
                Assert.Contains("Mesajınız alınamadı. Lütfen daha sonra tekrar deneyiniz.", bad);
                Assert.Equal(0L, Db.Count("select count(*) from dbo.\"ContactFormMessages\" where \"Email\" = @p0", "x" + email));
            }
        }
    }
}
