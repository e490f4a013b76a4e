/*
 * Drives the site's file handling over HTTP and checks each result against the Files rows and the
 * files written under the web root's Uploads folder. AddFile is the shared upload step: it posts
 * to Files/AddFile, asserts the success text, and reads back the new row's ID and stored Path,
 * which the tests join to Site.WebRoot to find the file on disk. Each fact signs in an admin
 * through Site.Admin, and some also use an anonymous Site to see which requests need a sign-in.
 * The facts cover refusals for a missing file part or a disallowed type, duplicate names, download
 * counting, the editor's JSON lists and upload endpoint, and the separate image-only upload
 * action.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace PublicBlog.Tests
{
    /// <summary>
    /// The library: uploads, downloads, the editor's file API and image uploads.
    /// </summary>
    public class FilesTests
    {
        /// <summary>
        /// A minimal PDF body with only a header and an end marker; tests compare stored bytes
        /// against it and also send it under non-PDF names and types to provoke refusals.
        /// </summary>
        private static readonly byte[] Pdf = Encoding.ASCII.GetBytes("%PDF-1.4\n%%EOF\n");
        /// <summary>
        /// Read in the static initializer, so if this file is not on disk the type initializer
        /// throws and every test in the class fails before it runs.
        /// </summary>
        private static readonly byte[] Png = File.ReadAllBytes(Path.Combine(Site.WebRoot, "Uploads", "42348A11772C84DE315A46671C5D56BE.png"));

        /// <summary>
        /// Uploads through Files/AddFile and returns the stored row's ID and Path.
        /// </summary>
        public static Tuple<int, string> AddFile(Site admin, string name, string fileName, string contentType, byte[] bytes)
        {
            // The FileName form field is the value the next query matches against the Name column,
            // and the file goes in the part named File.
            var answer = Site.Read(admin.Upload("/Files/AddFile", new { FileName = name, Check = true }, "File", fileName, contentType, bytes));
            Assert.Contains("Dosya başarıyla kayıt edildi.", answer);
            // Convert.ToInt32 accepts whichever integer type the driver hands back; the lookup by
            // Name assumes this name belongs only to the row just stored.
            var id = Convert.ToInt32(Db.Scalar("select \"ID\" from dbo.\"Files\" where \"Name\" = @p0", name));
            // Path is the site's chosen file name under Uploads, not the uploaded fileName, so
            // callers must use it to reach the stored file.
            return Tuple.Create(id, (string)Db.Scalar("select \"Path\" from dbo.\"Files\" where \"ID\" = @p0", id));
        }

        [Fact]
        public void AddFileRefusesWhatDoesNotFitAndStoresTheRest()
        {
            using (var admin = Site.Admin())
            {
                // The file is sent under the part name Other instead of File, so the action finds
                // no file and answers with IsSuccess false.
                var noFile = Site.Read(admin.Upload("/Files/AddFile", new { FileName = "x" }, "Other", "a.pdf", "application/pdf", Pdf));
                Assert.Contains("\"IsSuccess\":false", noFile);
                Assert.Contains("Dosya algılanamadı", noFile);
                // Correct part, but the .txt name and text/plain type fall outside the allowed
                // set; the whole message is matched, so any change to the listed extensions fails
                // here.
                var type = Site.Read(admin.Upload("/Files/AddFile", new { FileName = "x" }, "File", "a.txt", "text/plain", Pdf));
                Assert.Contains("Yalnızca şu uzantılı dosyaları seçebilirsiniz. (.gif - .jpg - .png - .mp3 - .mp4 - .zip - .pdf - .bin - .torrent)", type);
                // A PDF content type with an .exe name is still refused, which shows the check
                // looks at the file's extension and not only at its content type.
                var extension = Site.Read(admin.Upload("/Files/AddFile", new { FileName = "x" }, "File", "a.exe", "application/pdf", Pdf));
                Assert.Contains("Yalnızca şu uzantılı", extension);

                // The stored file must equal the upload byte for byte.
                var pdf = AddFile(admin, Site.Unique("Belge "), "belge.pdf", "application/pdf", Pdf);
                Assert.Equal(Pdf, File.ReadAllBytes(Path.Combine(Site.WebRoot, "Uploads", pdf.Item2)));
                var png = AddFile(admin, Site.Unique("Resim "), "resim.png", "image/png", Png);
                Assert.True(File.Exists(Path.Combine(Site.WebRoot, "Uploads", png.Item2)));
                var name = Site.Unique("Video ");
                // For a video the site also writes a thumbnail named Path plus "_thumbnail.jpg"
                // and records the clip's duration, both checked below.
                var mp4 = AddFile(admin, name, "video.mp4", "video/mp4", File.ReadAllBytes(Media.Mp4("addfile.mp4")));
                Assert.Equal(mp4.Item2 + "_thumbnail.jpg", Db.Scalar("select \"Thumbnail\" from dbo.\"Files\" where \"ID\" = @p0", mp4.Item1));
                Assert.True(File.Exists(Path.Combine(Site.WebRoot, "Uploads", mp4.Item2 + "_thumbnail.jpg")));
                // Precision 0 rounds both values to whole seconds, so a stored 4.4 s passes while
                // 4.6 s rounds to 5 and fails.
                Assert.Equal(4, ((TimeSpan)Db.Scalar("select \"Duration\" from dbo.\"Files\" where \"ID\" = @p0", mp4.Item1)).TotalSeconds, 0);
                // IsFileNameAvailable answers the bare text false for a name now stored and true
                // for one never used.
                Assert.Equal("false", admin.Text("/Database/IsFileNameAvailable?FileName=" + Uri.EscapeDataString(name)));
                Assert.Equal("true", admin.Text("/Database/IsFileNameAvailable?FileName=" + Site.Unique("free")));

                // a second file under a name already given, the same day, replaces nothing
                var again = Site.Unique("Aynı ");
                var first = AddFile(admin, again, "bir.pdf", "application/pdf", Pdf);
                var other = Encoding.ASCII.GetBytes("%PDF-1.4\n%iki\n%%EOF\n");
                // A second upload with different bytes under the same Name gets the same success
                // text, so the name is not treated as taken here.
                Assert.Contains("Dosya başarıyla kayıt edildi.", Site.Read(admin.Upload("/Files/AddFile", new { FileName = again, Check = true }, "File", "iki.pdf", "application/pdf", other)));
                // Excluding the first row's ID picks out the row this second upload created.
                var second = (string)Db.Scalar("select \"Path\" from dbo.\"Files\" where \"Name\" = @p0 and \"ID\" <> @p1", again, first.Item1);
                // Distinct Paths plus each file keeping its own bytes show the second upload
                // overwrote nothing.
                Assert.NotEqual(first.Item2, second);
                Assert.Equal(Pdf, File.ReadAllBytes(Path.Combine(Site.WebRoot, "Uploads", first.Item2)));
                Assert.Equal(other, File.ReadAllBytes(Path.Combine(Site.WebRoot, "Uploads", second)));
            }
        }

        [Fact]
        public void LibraryListsAndGetFileSendsAndCounts()
        {
            // The anonymous client does not follow redirects, so the login redirect's Location
            // header can be read as sent.
            using (var admin = Site.Admin())
            using (var anonymous = new Site(followRedirects: false))
            {
                var name = Site.Unique("Ders Notu ");
                var file = AddFile(admin, name, "notlar.pdf", "application/pdf", Pdf);
                // The library index and the DownloadFile page both show the file's name without a
                // sign-in.
                Assert.Contains(name, anonymous.Text("/Library/Index"));
                Assert.Contains(name, anonymous.Text("/Files/DownloadFile?fileID=" + file.Item1));
                // GetFile sends an anonymous caller to the login page with the original path and
                // query encoded into returnUrl; the lowercase escapes are matched exactly.
                Assert.Equal("/Account/Login?returnUrl=%2fFiles%2fGetFile%3ffileID%3d" + file.Item1, anonymous.Get("/Files/GetFile?fileID=" + file.Item1).Headers.Location.OriginalString);

                var sent = admin.Get("/Files/GetFile?fileID=" + file.Item1);
                Assert.Equal(Pdf, sent.Content.ReadAsByteArrayAsync().Result);
                Assert.Equal("application/pdf", sent.Content.Headers.ContentType.MediaType);
                // The download name comes from the row's Name: the expectation swaps the prefix
                // "Ders Notu " for "ders-notu-" and adds ".pdf", and Trim removes any quotes the
                // header carries.
                Assert.Equal(name.Replace("Ders Notu ", "ders-notu-") + ".pdf", sent.Content.Headers.ContentDisposition.FileName.Trim('"'));
                // Of the three requests for this file, only the admin's GetFile is expected to
                // raise the count; the redirected one and the DownloadFile page leave it alone.
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select \"DownloadCount\" from dbo.\"Files\" where \"ID\" = @p0", file.Item1)));
                // An ID with no row yields the not-found text rather than an error status.
                Assert.Contains("Dosya Bulunamadı", admin.Text("/Files/GetFile?fileID=999999"));
            }
        }

        [Fact]
        public void FileApiListsImagesAndVideosAndTakesEditorUploads()
        {
            using (var admin = Site.Admin())
            {
                var png = AddFile(admin, Site.Unique("Api Resim "), "api.png", "image/png", Png);
                var mp4 = AddFile(admin, Site.Unique("Api Video "), "api.mp4", "video/mp4", File.ReadAllBytes(Media.Mp4("api.mp4")));
                var images = admin.Get("/api/FileApi/GetImageList");
                // The list is served as application/json; the next asserts find the PNG under
                // "image" and the video's thumbnail under "thumb" in the same list.
                Assert.Equal("application/json", images.Content.Headers.ContentType.MediaType);
                var imageList = Site.Read(images);
                Assert.Contains("\"image\":\"/Uploads/" + png.Item2 + "\"", imageList);
                Assert.Contains("\"thumb\":\"/Uploads/" + mp4.Item2 + "_thumbnail.jpg\"", imageList);
                var videos = admin.Text("/api/FileApi/GetVideoList");
                Assert.Contains("\"video\":\"/Uploads/" + mp4.Item2 + "\"", videos);
                // a segment of digits is an id for DefaultApi, not an action's name
                Assert.Equal(HttpStatusCode.NoContent, admin.Post("/api/FileHandler/5", new { }).StatusCode);

                // an image only, from a signed-in user, under a new name of the site's
                const string editor = "/api/FileApi/PostFile?CKEditor=icerik&type=7&postGuid=x";
                // Editor uploads use the part named Upload; the answer is a script calling
                // callFunction with the query's type value 7 and the file's absolute URL.
                var answer = Site.Read(admin.Upload(editor, new { }, "Upload", "editor.png", "image/png", Png));
                // The pattern accepts only a name of 32 lowercase hex digits plus .png, which
                // proves the site renamed the file; Site.Url is escaped because its dots and other
                // characters are regex syntax. With no match, Value is empty and the next read
                // fails.
                var fileName = Regex.Match(answer, "callFunction\\('7', '" + Regex.Escape(Site.Url) + "/Uploads/([0-9a-f]{32}\\.png)'").Groups[1].Value;
                Assert.Equal(Png, File.ReadAllBytes(Path.Combine(Site.WebRoot, "Uploads", fileName)));
                // A text file is refused with 400 even from a signed-in user.
                Assert.Equal(HttpStatusCode.BadRequest, admin.Upload(editor, new { }, "Upload", "notes.txt", "text/plain", Pdf).StatusCode);
                using (var anonymous = new Site())
                    Assert.Equal(HttpStatusCode.Unauthorized, anonymous.Upload(editor, new { }, "Upload", "resim.png", "image/png", Png).StatusCode);
                // Neither refused upload left a file under its uploaded name.
                Assert.False(File.Exists(Path.Combine(Site.WebRoot, "Uploads", "notes.txt")) || File.Exists(Path.Combine(Site.WebRoot, "Uploads", "resim.png")));
            }
        }

        [Fact]
        public void FileUploadTakesImagesOnly()
        {
            using (var admin = Site.Admin())
            {
                // This action keeps the client's file name, so the test builds one with
                // Site.Unique and reads it back under that name.
                var fileName = Site.Unique("resim") + ".png";
                Assert.Equal("işlem tamamdır", Site.Read(admin.Upload("/UserAction/FileUpload", new { }, "File", fileName, "image/png", Png)));
                Assert.Equal(Png, File.ReadAllBytes(Path.Combine(Site.WebRoot, "uploads", fileName)));
                // A non-image name is refused whether the content type is text/plain or, as on the
                // next line, application/octet-stream.
                Assert.Equal("Please choose either a GIF, JPG or PNG image.", Site.Read(admin.Upload("/UserAction/FileUpload", new { }, "File", "not.txt", "text/plain", Pdf)));
                Assert.Equal("Please choose either a GIF, JPG or PNG image.", Site.Read(admin.Upload("/UserAction/FileUpload", new { }, "File", "not.txt", "application/octet-stream", Pdf)));
                Assert.False(File.Exists(Path.Combine(Site.WebRoot, "uploads", "not.txt")));
                // Reusing an existing name is refused, and the next line shows the original PNG
                // bytes were not replaced by the PDF body.
                Assert.Equal("A file with this name already exists.", Site.Read(admin.Upload("/UserAction/FileUpload", new { }, "File", fileName, "image/png", Pdf)));
                Assert.Equal(Png, File.ReadAllBytes(Path.Combine(Site.WebRoot, "uploads", fileName)));
            }
        }
    }
}
