/*
 * Checks the running site as a whole: pages rendered inside the layout, the redirect for unknown
 * paths, how an unhandled exception is answered to plain and ajax requests and written to the log
 * file, and that database creation and seeding survive an application restart without duplicate
 * rows. Each fact opens its own Site, and only the database fact signs in.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;

namespace PublicBlog.Tests
{
    /// <summary>
    /// The started site: layout, static pages, not-found and error handling, the database.
    /// </summary>
    public class SiteTests
    {
        [Fact]
        public void StaticPagesRenderInsideTheLayout()
        {
            using (var site = new Site())
            {
                var about = site.Text("/Home/About");
                Assert.Contains("Your app description page.", about);
                // The mainMenu element comes from the layout, so its presence shows About rendered
                // inside it; the paths below are checked only for status 200.
                Assert.Contains("id=\"mainMenu\"", about);
                foreach (var path in new[] { "/Pages/About", "/Vehicle/Index", "/TransactionResult/Success" })
                    Assert.Equal(HttpStatusCode.OK, site.Get(path).StatusCode);
            }
        }

        [Fact]
        public void UnknownPageShowsNoPageFound()
        {
            using (var site = new Site())
            {
                var response = site.Get("/No/Such/Page");
                // Redirects are followed, so the final request path shows where an unknown path
                // lands.
                Assert.Equal("/Exception/NoPageFound", response.RequestMessage.RequestUri.AbsolutePath);
                Assert.Contains("Sayfa Bulunamadı", Site.Read(response));
            }
        }

        [Fact]
        public void ExceptionGivesErrorViewOrJsonAndIsLogged()
        {
            using (var site = new Site())
            {
                var page = site.Get("/Files/DownloadFile?fileID=abc");
                Assert.Equal(HttpStatusCode.InternalServerError, page.StatusCode);
                // The expected message is taken from a local Convert.ToInt32("abc") call instead
                // of being hard-coded, because its text depends on the runtime; the test expects
                // the action to fail with this same exception.
                var message = Assert.Throws<FormatException>(() => Convert.ToInt32("abc")).Message;
                Assert.Contains(message, Site.Read(page));
                // An ajax request gets the same 500 status but a JSON body carrying the
                // exception's message.
                var ajax = site.Get("/Files/DownloadFile?fileID=abc", ajax: true);
                Assert.Equal(HttpStatusCode.InternalServerError, ajax.StatusCode);
                Assert.Contains("{\"error\":true,\"message\":\"" + message + "\"}", Site.Read(ajax));
                // The log under App_Data must name the exception's type.
                var log = File.ReadAllText(Path.Combine(Site.WebRoot, "App_Data", "PublicBlog.log"));
                Assert.Contains("System.FormatException", log);
            }
        }

        /// <summary>
        /// The first start on an empty server created and seeded publicblog; a restart of the
        /// application finds it, passes the model check and seeds nothing twice.
        /// </summary>
        [Fact]
        public void DatabaseIsCreatedAndSeededOnce()
        {
            using (var site = new Site())
            {
                site.SignIn("siteadmin", Site.AdminPassword);
                Assert.Equal(HttpStatusCode.OK, site.Get("/Library/Index").StatusCode);
                // The dbo schema holds exactly 17 tables besides the migration history; adding or
                // removing a mapped table changes this number.
                Assert.Equal(17L, Db.Count("select count(*) from information_schema.tables where table_schema = 'dbo' and table_name <> '__MigrationHistory'"));
                // Touching Web.config makes ASP.NET restart the application; the loop that follows
                // polls About every 500 ms, up to 60 times (30 s), until the sign-out shows.
                File.SetLastWriteTimeUtc(Path.Combine(Site.WebRoot, "Web.config"), DateTime.UtcNow);
                // the application restarts: its in-process session, and so the sign-in, is gone
                for (var i = 0; i < 60 && site.Text("/Pages/About").Contains("logoffForm"); i++)
                    Thread.Sleep(500);
                // Once the loop ends the library must still load, and without logoffForm, proving
                // the restart ended the session.
                var library = site.Get("/Library/Index");
                Assert.Equal(HttpStatusCode.OK, library.StatusCode);
                Assert.DoesNotContain("logoffForm", Site.Read(library));
                // Each seed row exists once after the restart, so start-up seeding did not insert
                // it again.
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"UserProfile\" where \"UserName\" = 'siteadmin'"));
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"Role\" where \"RoleName\" = 'Admin'"));
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"UserRole\" r join dbo.\"UserProfile\" u on u.\"ID\" = r.\"UserID\" where u.\"UserName\" = 'siteadmin'"));
            }
        }
    }
}
