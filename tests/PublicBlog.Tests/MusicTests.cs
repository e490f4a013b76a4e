/*
 * Exercises the music features: importing an mp3 through Files/GetYoutubeContent, rating songs,
 * the listen page, playlists and roles, each step checked against database rows. ImportSong passes
 * a file URI built from Media.Mp3 as the link and then finds the new Musics row by ReferenceURL,
 * so that link is what ties a request to its row. The playlist and role Create actions are fetched
 * both plainly and with ajax set, because a plain request ends at "/" while an ajax one gets the
 * form. One fact registers and confirms a new user through AccountTests.Register and Mail.Link to
 * show playlists are open to non-admins.
 */
using System;
using System.IO;
using System.Net;
using Xunit;

namespace PublicBlog.Tests
{
    /// <summary>
    /// Songs imported from a link, listening and rating, playlists and roles.
    /// </summary>
    public class MusicTests
    {
        /// <summary>
        /// Imports a fresh mp3 through Files/GetYoutubeContent and returns its Musics row ID.
        /// </summary>
        public static int ImportSong(Site admin, string title)
        {
            // AbsoluteUri turns the local media path into a file URI, which is posted to the
            // import action as the link.
            var link = new Uri(Media.Mp3(title + ".mp3")).AbsoluteUri;
            Assert.Equal(HttpStatusCode.OK, admin.Post("/Files/GetYoutubeContent", new { FileName = title, YoutubeLink = link }).StatusCode);
            // Because the row is found by ReferenceURL, two imports with the same title share one
            // link and so refer to the same song.
            return Convert.ToInt32(Db.Scalar("select \"ID\" from dbo.\"Musics\" where \"ReferenceURL\" = @p0", link));
        }

        [Fact]
        public void ImportFromALinkStoresTheSongOnce()
        {
            using (var admin = Site.Admin())
            {
                var title = Site.Unique("song");
                var id = ImportSong(admin, title);
                // The posted FileName becomes Title, and Artist holds the fixed value matched in
                // the query.
                Assert.Equal(title, Db.Scalar("select \"Title\" from dbo.\"Musics\" where \"ID\" = @p0 and \"Artist\" = 'Bilinmiyor'", id));
                var file = (string)Db.Scalar("select \"FilePath\" from dbo.\"Musics\" where \"ID\" = @p0", id);
                var bytes = new FileInfo(Path.Combine(Site.WebRoot, "Musics", file)).Length;
                // Size is stored in kilobytes rounded to two places: a 51 300 byte file gives
                // 51300 / 1024 = 50.09765625, stored as 50.1.
                Assert.Equal(Math.Round(bytes / 1024.0, 2), (double)Db.Scalar("select \"Size\" from dbo.\"Musics\" where \"ID\" = @p0", id), 2);
                Assert.Equal(3, ((TimeSpan)Db.Scalar("select \"Duration\" from dbo.\"Musics\" where \"ID\" = @p0", id)).TotalSeconds, 0);

                // A second import of the same link still returns OK, yet the count below shows it
                // added no row.
                ImportSong(admin, title);
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"Musics\" where \"Title\" = @p0", title));
            }
        }

        [Fact]
        public void RatingOrdersTheListenList()
        {
            using (var admin = Site.Admin())
            {
                var low = Site.Unique("low");
                var high = Site.Unique("high");
                var lowId = ImportSong(admin, low);
                var highId = ImportSong(admin, high);
                // Rating and song ID are posted as strings; "1" and "4.5" parse, and the stored
                // Rating reads back as the double 4.5.
                Assert.Contains("ok", Site.Read(admin.Post("/Files/SetAudioRate", new { rateString = "1", songIdString = lowId })));
                Assert.Contains("ok", Site.Read(admin.Post("/Files/SetAudioRate", new { rateString = "4.5", songIdString = highId })));
                Assert.Equal(4.5, (double)Db.Scalar("select \"Rating\" from dbo.\"Musics\" where \"ID\" = @p0", highId));
                // A non-numeric rating, or on the next line a non-numeric song ID, gives the error
                // text rather than a failed request.
                Assert.Contains("Hata", Site.Read(admin.Post("/Files/SetAudioRate", new { rateString = "iyi", songIdString = highId })));
                Assert.Contains("Hata", Site.Read(admin.Post("/Files/SetAudioRate", new { rateString = "2", songIdString = "bir" })));

                var page = admin.Text("/Files/ListenMusic");
                // The listen page orders songs by rating, so the 4.5 song appears before the song
                // rated 1.
                Assert.True(page.IndexOf(high) < page.IndexOf(low));
                Assert.Contains("4.5", page);
                // Durations are written as minutes and two-digit seconds, so the 3 s test song
                // shows as "0:03".
                Assert.Contains("\"duration\":\"0:03\"", page);
                var file = (string)Db.Scalar("select \"FilePath\" from dbo.\"Musics\" where \"ID\" = @p0", highId);
                Assert.Contains("/Musics/" + file, page);
                // The path embedded in the page is served directly as a file under /Musics.
                Assert.Equal(HttpStatusCode.OK, admin.Get("/Musics/" + file).StatusCode);
            }
        }

        [Fact]
        public void PlaylistsAreCreatedListedAndDeleted()
        {
            using (var admin = Site.Admin())
            {
                // A plain GET of Music/Create is redirected, and RequestMessage holds the final
                // request after redirects, so its path is "/".
                Assert.Equal("/", admin.Get("/Music/Create").RequestMessage.RequestUri.AbsolutePath);
                Assert.Contains("createPlayListForm", admin.Text("/Music/Create", ajax: true));
                var name = Site.Unique("Liste ");
                Assert.Contains(name + " adında playlist oluşturuldu", Site.Read(admin.Post("/Music/Create", new { ListName = name, IsPrivate = false }, ajax: true)));
                Assert.Contains(name, admin.Text("/Music/Index"));

                var id = Db.Scalar("select \"ID\" from dbo.\"MusicPlayLists\" where \"ListName\" = @p0", name);
                // Deleting by ID answers with the list's name, and the next Index no longer shows
                // it.
                Assert.Contains(name + " isimli playlist silinmiştir.", Site.Read(admin.Post("/Music/DeletePlayList", new { playListID = id }, ajax: true)));
                Assert.DoesNotContain(name, admin.Text("/Music/Index"));
                // A non-numeric ID yields ResultError, while an unknown numeric ID on the next
                // line yields the unexpected-error text.
                Assert.Contains("ResultError", Site.Read(admin.Post("/Music/DeletePlayList", new { playListID = "bir" }, ajax: true)));
                Assert.Contains("Beklenmedik bir hata", Site.Read(admin.Post("/Music/DeletePlayList", new { playListID = 999999 }, ajax: true)));
            }
            using (var user = new Site())
            {
                // any confirmed user, not only an admin, creates the playlists that Index lists for them
                string userName;
                // Mail.Link finds the Account/Confirm link for the registration just made, and
                // fetching it confirms the account so the user may create playlists.
                user.Get(Mail.Link(AccountTests.Register(user, out userName), "Account/Confirm"));
                var name = Site.Unique("Benim ");
                Assert.Contains(name + " adında playlist oluşturuldu", Site.Read(user.Post("/Music/Create", new { ListName = name, IsPrivate = true }, ajax: true)));
                Assert.Contains(name, user.Text("/Music/Index"));
            }
        }

        [Fact]
        public void RolesAreCreatedOnceAndDisplayed()
        {
            using (var admin = Site.Admin())
            {
                // As with playlists, a plain GET of Role/Create ends at "/", and only the ajax
                // request gets the form.
                Assert.Equal("/", admin.Get("/Role/Create").RequestMessage.RequestUri.AbsolutePath);
                Assert.Contains("createRoleForm", admin.Text("/Role/Create", ajax: true));
                Assert.Contains("Role/DisplayRoles", admin.Text("/Role/RoleManagement"));
                var name = Site.Unique("Editor");
                // The first Create echoes the role name as the JSON message; the second is refused
                // with the already-exists text.
                Assert.Contains("\"message\":\"" + name + "\"", Site.Read(admin.Post("/Role/Create", new { RoleName = name }, ajax: true)));
                Assert.Contains(name + " rolü mevcuttur", Site.Read(admin.Post("/Role/Create", new { RoleName = name }, ajax: true)));
                Assert.Contains(name, admin.Text("/Role/DisplayRoles"));
                // Despite two Create calls, exactly one Role row carries the name.
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"Role\" where \"RoleName\" = @p0", name));
            }
        }
    }
}
