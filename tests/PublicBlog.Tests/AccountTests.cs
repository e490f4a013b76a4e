/*
 * Each test drives the site through its HTTP pages, reads the returned HTML or the final address,
 * and checks rows in the dbo tables with SQL. Register is the shared first step: it creates a user
 * named by Site.Unique with the fixed password secret1 and returns the welcome mail, whose Confirm
 * and MailBlackList links later steps follow. Steps that must sign in from scratch open a new
 * Site.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace PublicBlog.Tests
{
    /// <summary>
    /// Register, confirm, sign in and out, unsubscribe, authorization, availability checks.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Registers a new user on site (signed in afterwards) and returns the welcome mail.
        /// </summary>
        public static string Register(Site site, out string userName)
        {
            userName = Site.Unique("u");
            // Taken before the post, so the welcome mail sent in answer to it comes after this
            // time; Mail.WaitFor gets this time together with the address.
            var since = DateTime.UtcNow;
            var response = site.Post("/Account/Register", new { UserName = userName, Phone = "(555) 123-4567", Email = userName + "@mail.example", Password = "secret1", ConfirmPassword = "secret1" }, "/Account/Register");
            // With redirects followed, RequestMessage holds the last request, so this checks that
            // the registration ended on the home page / before any mail is awaited.
            Assert.Equal("/", response.RequestMessage.RequestUri.AbsolutePath);
            return Mail.WaitFor(userName + "@mail.example", since);
        }

        [Fact]
        public void RegisterValidatesStoresSignsInAndMails()
        {
            using (var site = new Site())
            {
                // Two rules fail at once: the name ab has two characters, below the 3 to 15
                // allowed, and the passwords a and b differ, so the page shows both messages.
                var invalid = Site.Read(site.Post("/Account/Register", new { UserName = "ab", Phone = "(555) 123-4567", Email = "ab@mail.example", Password = "a", ConfirmPassword = "b" }, "/Account/Register"));
                Assert.Contains("3-15 karakter", invalid);
                Assert.Contains("Girdiğiniz şifreler uyuşmamaktadır", invalid);

                string userName;
                var mail = Register(site, out userName);
                Assert.Contains("Account/Confirm?id=", mail);
                Assert.Contains("Account/MailBlackList?id=", mail);
                // Register leaves the user signed in, so the home page shows the user name; the
                // fresh query gives a URL that no earlier request used.
                Assert.Contains(userName, site.Text("/Home/Index?fresh=" + userName));
                // a salted hash: neither the password's SHA1 nor another profile's hash of the same password
                var stored = (string)Db.Scalar("select \"Password\" from dbo.\"UserProfile\" where \"UserName\" = @p0 and not \"IsEmailApproved\"", userName);
                // Sha1 gives the plain unsalted form in uppercase hex, and the stored value must
                // not equal it.
                Assert.NotEqual(Sha1("secret1"), stored);
                string other;
                // Register always uses the password secret1, so this second user, made through its
                // own Site, has the same password as the first.
                using (var second = new Site())
                    Register(second, out other);
                Assert.NotEqual(stored, Db.Scalar("select \"Password\" from dbo.\"UserProfile\" where \"UserName\" = @p0", other));

                // The same user name with a new email is refused because of the name.
                var taken = Site.Read(site.Post("/Account/Register", new { UserName = userName, Phone = "(555) 123-4567", Email = "other@mail.example", Password = "secret1", ConfirmPassword = "secret1" }, "/Account/Register"));
                Assert.Contains("Kullanıcı adı daha önce alınmış", taken);
                // A new user name with the first user's email is refused because of the email, and
                // no profile row is made for the new name.
                var takenMail = Site.Read(site.Post("/Account/Register", new { UserName = "x" + userName, Phone = "(555) 123-4567", Email = userName + "@mail.example", Password = "secret1", ConfirmPassword = "secret1" }, "/Account/Register"));
                Assert.Contains("Email daha önce kullanılmış", takenMail);
                Assert.Equal(0L, Db.Count("select count(*) from dbo.\"UserProfile\" where \"UserName\" = @p0", "x" + userName));
            }
        }

        /// <summary>
        /// Uppercase hexadecimal SHA1 hash of the UTF-8 bytes, two digits for each of the 20 bytes,
        /// 40 characters in all; the tests use it as the unsalted password form.
        /// </summary>
        private static string Sha1(string text)
        {
            return string.Concat(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
        }

        [Fact]
        public void ConfirmLinkApprovesAndResendMailsAgain()
        {
            using (var site = new Site())
            {
                string userName;
                var mail = Register(site, out userName);
                Assert.Contains("SendConfirmEmail", site.Text("/Pages/About"));

                // A new time, taken after the welcome mail arrived, is passed to Mail.WaitFor for
                // the resent mail.
                var since = DateTime.UtcNow;
                var resent = site.Get("/Account/SendConfirmEmail");
                Assert.Equal("/Home/Index/SuccessSendConfirmEmail", resent.RequestMessage.RequestUri.AbsolutePath);
                Mail.WaitFor(userName + "@mail.example", since);

                // The link from the first mail still confirms after a resend; after that the About
                // page no longer offers the resend link and the profile is approved.
                Assert.Equal(HttpStatusCode.OK, site.Get(Mail.Link(mail, "Account/Confirm")).StatusCode);
                Assert.DoesNotContain("SendConfirmEmail", site.Text("/Pages/About"));
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"UserProfile\" where \"UserName\" = @p0 and \"IsEmailApproved\"", userName));
            }
        }

        [Fact]
        public void SignInWithReturnUrlAndSignOut()
        {
            using (var site = new Site())
            {
                // A wrong password for the existing siteadmin account shows the no-registered-user
                // message.
                var wrong = Site.Read(site.SignIn("siteadmin", "wrong"));
                Assert.Contains("Sistemde kayıtlı kullanıcı bulunamadı. Lütfen bilgilerinizi kontrol ediniz.", wrong);

                var home = site.SignIn("siteadmin", Site.AdminPassword);
                Assert.Equal("/", home.RequestMessage.RequestUri.AbsolutePath);
                // With a return address, sign-in ends on that page instead of /; logoffForm marks
                // a signed-in page.
                var back = site.SignIn("siteadmin", Site.AdminPassword, "/Pages/Contact");
                Assert.Equal("/Pages/Contact", back.RequestMessage.RequestUri.AbsolutePath);
                Assert.Contains("logoffForm", Site.Read(back));

                // After the log-off post, the About page has no log-off form and links to the
                // login page.
                site.Post("/Account/LogOff", new { }, "/Pages/About");
                var after = site.Text("/Pages/About");
                Assert.DoesNotContain("logoffForm", after);
                Assert.Contains("/Account/Login", after);
            }

            // a registered user signs in with the salted hash, and still does with a SHA1 hash stored before it
            string userName;
            // Register signs in its own Site; each later sign-in uses a new Site, so the password
            // is checked again each time.
            using (var site = new Site())
                Register(site, out userName);
            using (var site = new Site())
                Assert.Contains("logoffForm", Site.Read(site.SignIn(userName, "secret1")));
            // Replaces the salted hash with the plain SHA1 hex of secret1; the sign-in that
            // follows must still succeed.
            Db.Scalar("update dbo.\"UserProfile\" set \"Password\" = @p1 where \"UserName\" = @p0", userName, Sha1("secret1"));
            using (var site = new Site())
                Assert.Contains("logoffForm", Site.Read(site.SignIn(userName, "secret1")));
        }

        [Fact]
        public void UnsubscribeLinkAddsTheAddressOnce()
        {
            using (var site = new Site())
            {
                string userName;
                var link = Mail.Link(Register(site, out userName), "Account/MailBlackList");
                var before = Db.Count("select count(*) from dbo.\"MailBlackList\"");
                Assert.Equal(HttpStatusCode.OK, site.Get(link).StatusCode);
                // The same link a second time still answers 200 but adds no second row for the
                // address.
                Assert.Equal(HttpStatusCode.OK, site.Get(link).StatusCode);
                Assert.Equal(1L, Db.Count("select count(*) from dbo.\"MailBlackList\" where \"Email\" = @p0", userName + "@mail.example"));
                // An id that belongs to no link also answers 200, and a total that rose by exactly
                // one shows that it stored nothing.
                Assert.Equal(HttpStatusCode.OK, site.Get("/Account/MailBlackList?id=abc").StatusCode);
                Assert.Equal(before + 1, Db.Count("select count(*) from dbo.\"MailBlackList\""));
            }
        }

        [Fact]
        public void AdminPagesAskForSignInConfirmationAndRole()
        {
            // Redirects are not followed, so the 302 and its Location header can be read; the
            // return address is URL-encoded with lowercase %2f.
            using (var anonymous = new Site(followRedirects: false))
            {
                var response = anonymous.Get("/Category/CategoryIndex");
                Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
                Assert.Equal("/Account/Login?returnUrl=%2fCategory%2fCategoryIndex", response.Headers.Location.OriginalString);
            }
            using (var user = new Site())
            {
                string userName;
                var mail = Register(user, out userName);
                // Signed in but not confirmed: the full page and the ajax answer spell the message
                // differently, E-posta and Eposta.
                Assert.Contains("E-posta adresiniz onaylanmamış", user.Text("/Category/CategoryIndex"));
                Assert.Contains("Eposta adresiniz onaylanmamış", user.Text("/Category/CategoryIndex", ajax: true));
                user.Get(Mail.Link(mail, "Account/Confirm"));
                Assert.Contains("Bu sayfayı görüntülemek için yetkiniz bulunmamaktadır.", user.Text("/Category/CategoryIndex"));
                Assert.Contains("Yetkiniz Bulunmamaktadır", Site.Read(user.Get("/Category/CategoryIndex", ajax: true)).Replace("\\u0131", "ı"));

                // a role whose name is only part of an allowed one ("Upload" of "Admin,Uploader") opens nothing
                Db.Scalar("insert into dbo.\"Role\" (\"RoleName\", \"CreateDate\", \"IsDeleted\") values ('Upload', now(), false)");
                Db.Scalar("insert into dbo.\"UserRole\" (\"UserID\", \"RoleID\", \"CreateDate\", \"IsDeleted\") select u.\"ID\", r.\"ID\", now(), false from dbo.\"UserProfile\" u, dbo.\"Role\" r where u.\"UserName\" = @p0 and r.\"RoleName\" = 'Upload'", userName);
                user.SignIn(userName, "secret1");
                Assert.Contains("Bu sayfayı görüntülemek için yetkiniz bulunmamaktadır.", user.Text("/Files/AddFile"));
            }
            using (var admin = Site.Admin())
            {
                var page = admin.Get("/Category/CategoryIndex");
                Assert.Equal("/Category/CategoryIndex", page.RequestMessage.RequestUri.AbsolutePath);
                Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            }
        }

        [Fact]
        public void AvailabilityChecksAnswerForFreeAndTakenValues()
        {
            using (var site = new Site())
            {
                Assert.Equal("false", site.Text("/Database/IsUserProfileUserNameAvailable?UserName=siteadmin"));
                Assert.Equal("true", site.Text("/Database/IsUserProfileUserNameAvailable?UserName=" + Site.Unique("free")));
                Assert.Equal("false", site.Text("/Database/IsUserProfilePhoneAvailable?Phone=05550000000"));
                Assert.Equal("true", site.Text("/Database/IsUserProfilePhoneAvailable?Phone=05559999999"));
                Assert.Equal("false", site.Text("/Database/IsUserProfileEmailAvailable?Email=siteadmin@mail.example"));
                Assert.Equal("true", site.Text("/Database/IsUserProfileEmailAvailable?Email=free@mail.example"));
            }
        }
    }
}
