// Example: stores related rows through Veldavel.Data's VeldavelDBContext and reads them back in a
// new context. VeldavelDBInitializer creates the database (DefaultConnection in App.config) on first use.
using System;
using System.Linq;
using Veldavel.Data;
using Veldavel.Data.Models;

class Program
{
    static void Main()
    {
        // One timestamp shared by every row written in this run.
        var now = DateTime.Now;
        int userId;
        using (var db = new VeldavelDBContext())
        {
            var user = new UserProfile { UserName = "example", Email = "example@example.org", Password = "secret", CreateDate = now };
            var post = new Posts { UserProfile = user, Title = "Hello", SefURL = "hello", QuickContent = "A first post", Content = "Hello, world.",
                PostGuid = Guid.NewGuid().ToString(), SeoAuthor = "example", SeoDescription = "A first post", SeoKeywords = "hello", CreateDate = now };
            var tag = new Tags { UserProfile = user, TagName = "News", SeoTagName = "news", CreateDate = now };
            var cover = new Files { UserProfile = user, Path = "/Uploads/cover.jpg", Name = "cover.jpg", Duration = TimeSpan.FromSeconds(90), CreateDate = now };
            // Only the join rows are added explicitly; adding them also marks the post, tag, cover
            // file and user they reference as new.
            db.PostTags.Add(new PostTags { Posts = post, Tags = tag });
            db.PostCoverImage.Add(new PostCoverImage { Posts = post, Files = cover });
            db.Musics.Add(new Music { UserProfile = user, Artist = "Artist", Title = "Song", FilePath = "/Musics/song.mp3", Duration = 215, Size = 3.5, Rating = 4.5, CreateDate = now });
            // WordCount 4 is set by hand as the sum of the two details of 2 words each.
            var text = new TextModel { WordCount = 4 };
            text.TextDetail.Add(new TextDetailModel { WordCount = 2 });
            text.TextDetail.Add(new TextDetailModel { WordCount = 2 });
            db.TranslateText.Add(text);
            db.ScheduleLog.Add(new ScheduleLogModel { TriggerName = "nightly", TriggerGroupName = "jobs", StartDate = DateTimeOffset.Now,
                LastFireDate = DateTimeOffset.Now.AddHours(-1), NextFireDate = DateTimeOffset.Now.AddDays(1), EffectedRowCount = 3, EffectedTableName = "Posts" });
            db.PerformanceMonitor.Add(new PerformanceMonitorModel { ExecuteDate = now, ProcessInterval = 12.5, IpAddress = "127.0.0.1", RequestPath = "/" });
            // One SaveChanges writes all the rows and fills in their generated keys, which is why
            // user.ID is read only after it.
            db.SaveChanges();
            // Only the ID leaves the first context, so the second context has to look everything
            // up again.
            userId = user.ID;
        }

        // A fresh context has nothing tracked, so everything printed below is read back from the
        // database.
        using (var db = new VeldavelDBContext())
        {
            var user = db.UserProfile.Find(userId);
            // The count covers the whole table, so it includes users left by earlier runs.
            Console.WriteLine("User {0}: {1} <{2}>, {3} users in all", user.ID, user.UserName, user.Email, db.UserProfile.Count());
            foreach (var post in user.Posts)
            {
                Console.WriteLine("  Post {0}: {1}, tags: {2}", post.ID, post.Title, string.Join(", ", post.PostTags.Select(t => t.Tags.TagName)));
                foreach (var c in post.PostCoverImage)
                    Console.WriteLine("  Cover image: {0}, {1}", c.Files.Path, c.Files.Duration);
            }
            foreach (var m in user.Music) Console.WriteLine("  Music: {0} - {1}, rating {2}", m.Artist, m.Title, m.Rating);
            // The highest ID is this run's row only as long as nothing else writes to the table in
            // the meantime.
            var text = db.TranslateText.OrderByDescending(t => t.ID).First();
            Console.WriteLine("Text {0}: {1} words in {2} details", text.ID, text.WordCount, text.TextDetail.Count);
            var log = db.ScheduleLog.OrderByDescending(l => l.ID).First();
            // The o format prints the round-trip ISO 8601 form, including the offset of the
            // DateTimeOffset values.
            Console.WriteLine("Schedule log {0}: started {1:o}, next {2:o}", log.TriggerName, log.StartDate, log.NextFireDate);
            var perf = db.PerformanceMonitor.OrderByDescending(p => p.ID).First();
            Console.WriteLine("Performance: {0} took {1} ms at {2:o}", perf.RequestPath, perf.ProcessInterval, perf.ExecuteDate);
        }
    }
}
