/*
 * Test helpers that drive the running blog over HTTP and check its side effects. Site acts as a
 * browser and posts forms with the antiforgery token scraped from the page. Admin signs in as the
 * seeded administrator and, once per process, confirms its e-mail through the link that Mail
 * finds. Db reads single values from PostgreSQL, and Media makes small files to upload. Tests run
 * one at a time because they share the site, the database and that static state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PublicBlog.Tests
{
    /// <summary>
    /// A browser against the started site: keeps cookies, reads the antiforgery token from the
    /// form it posts.
    /// </summary>
    public class Site : IDisposable
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080";
        public static readonly string WebRoot = Environment.GetEnvironmentVariable("WEB_ROOT") ?? Path.GetFullPath("../../../../PublicBlog");
        public const string AdminPassword = "<admin-password>";
        /// <summary>
        /// The flag is set only after a confirmation succeeds, so only the first Admin call in a
        /// process sends and follows the mail.
        /// </summary>
        private static bool adminConfirmed;
        private readonly HttpClient http;

        public Site(bool followRedirects = true)
        {
            // Each Site has its own CookieContainer, so two instances are two sessions. With
            // followRedirects false, a test sees the redirect response itself.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = followRedirects })
            {
                BaseAddress = new Uri(Url),
                Timeout = TimeSpan.FromMinutes(5)
            };
        }

        public HttpResponseMessage Get(string path, bool ajax = false)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, path);
            // MVC's IsAjaxRequest looks for this header, so the site answers as it would to a
            // script call.
            if (ajax)
                request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            // Responses with error status codes are returned, not thrown.
            return http.SendAsync(request).Result;
        }

        public string Text(string path, bool ajax = false)
        {
            return Read(Get(path, ajax));
        }

        public static string Read(HttpResponseMessage response)
        {
            return WebUtility.HtmlDecode(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Posts fields to path; with formPath, first opens that page and sends its antiforgery token.
        /// </summary>
        public HttpResponseMessage Post(string path, object fields, string formPath = null, bool ajax = false)
        {
            // Each public property of the anonymous object becomes one form field, with its value
            // converted to a string.
            var values = fields.GetType().GetProperties().ToDictionary(p => p.Name, p => Convert.ToString(p.GetValue(fields)));
            if (formPath != null)
                values["__RequestVerificationToken"] = Token(Text(formPath));
            var request = new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(values) };
            if (ajax)
                request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            return http.SendAsync(request).Result;
        }

        public HttpResponseMessage Upload(string path, object fields, string fileField, string fileName, string contentType, byte[] bytes)
        {
            var content = new MultipartFormDataContent();
            foreach (var p in fields.GetType().GetProperties())
                content.Add(new StringContent(Convert.ToString(p.GetValue(fields))), p.Name);
            var file = new ByteArrayContent(bytes);
            file.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            content.Add(file, fileField, fileName);
            return http.PostAsync(path, content).Result;
        }

        public static string Token(string html)
        {
            // Matches only the attribute order name, type, value; a page without the field raises
            // no exception.
            return Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        }

        public HttpResponseMessage SignIn(string userName, string password, string returnUrl = null)
        {
            // returnUrl is escaped so that its own ? and & stay inside the parameter.
            var path = "/Account/Login" + (returnUrl == null ? "" : "?returnUrl=" + Uri.EscapeDataString(returnUrl));
            return Post(path, new { UserName = userName, Password = password }, "/Account/Login");
        }

        /// <summary>
        /// Signed in as the seeded siteadmin, whose e-mail is confirmed through the mailed link once.
        /// </summary>
        public static Site Admin()
        {
            var site = new Site();
            site.SignIn("siteadmin", AdminPassword);
            if (!adminConfirmed)
            {
                // The time is taken before the request, so WaitFor skips older messages to the
                // same address.
                var since = DateTime.UtcNow;
                site.Get("/Account/SendConfirmEmail");
                // Fetching the mailed Account/Confirm link with the signed-in cookies is what
                // confirms the address.
                site.Get(Mail.Link(Mail.WaitFor("siteadmin@mail.example", since), "Account/Confirm"));
                adminConfirmed = true;
            }
            return site;
        }

        public static string Unique(string prefix)
        {
            // Unique("post") gives "post" followed by 8 hex characters of a new GUID.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public void Dispose()
        {
            http.Dispose();
        }
    }

    /// <summary>
    /// The mail folder that the local mail server writes (MAIL_DIR).
    /// </summary>
    public static class Mail
    {
        private static readonly string Folder = Environment.GetEnvironmentVariable("MAIL_DIR");

        /// <summary>
        /// The decoded text of the first message to address written after since.
        /// </summary>
        public static string WaitFor(string address, DateTime since)
        {
            // Polls up to 100 times, 200 ms apart, about 20 seconds in all, before throwing.
            for (var i = 0; i < 100; i++)
            {
                if (Directory.Exists(Folder))
                    foreach (var file in new DirectoryInfo(Folder).GetFiles().Where(f => f.LastWriteTimeUtc >= since.AddSeconds(-1)).OrderBy(f => f.LastWriteTimeUtc))
                    {
                        var text = Decode(File.ReadAllText(file.FullName));
                        // Multiline makes ^ match at every line start, so any To header line that
                        // contains the address matches.
                        if (Regex.IsMatch(text, "^To: .*" + Regex.Escape(address), RegexOptions.Multiline))
                            return text;
                    }
                Thread.Sleep(200);
            }
            throw new TimeoutException("no mail to " + address);
        }

        /// <summary>
        /// Headers as they are, the body decoded from base64 or quoted-printable.
        /// </summary>
        private static string Decode(string message)
        {
            // Splits at the first blank line, headers before and body after; CRLF is normalized
            // first so the split works with either line ending.
            var parts = message.Replace("\r\n", "\n").Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
            var body = parts.Length > 1 ? parts[1] : "";
            if (Regex.IsMatch(parts[0], "Content-Transfer-Encoding: base64", RegexOptions.IgnoreCase))
                body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, "\\s", "")));
            else if (Regex.IsMatch(parts[0], "Content-Transfer-Encoding: quoted-printable", RegexOptions.IgnoreCase))
                body = Encoding.UTF8.GetString(Regex.Split(body.Replace("=\n", ""), "(=[0-9A-F]{2})")
                    .SelectMany(s => s.Length == 3 && s[0] == '=' ? new[] { Convert.ToByte(s.Substring(1), 16) } : Encoding.ASCII.GetBytes(s)).ToArray());
            return parts[0] + "\n\n" + body;
        }

        /// <summary>
        /// The site-relative address of the link to path in a mail.
        /// </summary>
        public static string Link(string mail, string path)
        {
            // Takes the first href containing path followed by ?id=. new Uri needs it to be
            // absolute, and PathAndQuery drops the host so the link is fetched from Site.Url.
            var link = Regex.Match(mail, "href=\"([^\"]*" + Regex.Escape(path) + "\\?id=[^\"]+)\"").Groups[1].Value;
            return new Uri(link).PathAndQuery;
        }
    }

    public static class Db
    {
        public static object Scalar(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("PG_PORT") ?? "5433") + ";Database=publicblog;Username=postgres"))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                for (var i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                // Returns the first column of the first row, or null when there are no rows.
                return command.ExecuteScalar();
            }
        }

        public static long Count(string sql, params object[] values)
        {
            return Convert.ToInt64(Scalar(sql, values));
        }
    }

    /// <summary>
    /// Short media made by ffmpeg at test time.
    /// </summary>
    public static class Media
    {
        public static string Make(string fileName, string source)
        {
            // -y lets ffmpeg overwrite a file of the same name left in the temp folder by an
            // earlier run.
            var path = Path.Combine(Path.GetTempPath(), fileName);
            var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-y -loglevel error " + source + " \"" + path + "\"") { UseShellExecute = false });
            ffmpeg.WaitForExit();
            return path;
        }

        /// <summary>
        /// A 3-second 440 Hz sine tone from ffmpeg's lavfi generator, while Mp4 makes a 4-second
        /// 160x120 test pattern at 10 frames per second.
        /// </summary>
        public static string Mp3(string fileName) { return Make(fileName, "-f lavfi -i sine=frequency=440:duration=3"); }

        public static string Mp4(string fileName) { return Make(fileName, "-f lavfi -i testsrc=duration=4:size=160x120:rate=10 -pix_fmt yuv420p"); }
    }
}
