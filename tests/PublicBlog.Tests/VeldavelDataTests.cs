/*
 * Uses the data library directly against its own database: drops it over a plain Npgsql connection
 * to the postgres database, lets a new VeldavelDBContext create it on first use, stores a user
 * with related post, tag, cover image, song, translation, schedule log and performance rows in one
 * SaveChanges, and reads them back through a second context. The second context has nothing
 * tracked, so each value read back, including those reached through navigation properties, must
 * come from the database.
 */
using System;
using System.Linq;
using Npgsql;
using Veldavel.Data;
using Veldavel.Data.Models;
using Xunit;

namespace PublicBlog.Tests
{
    /// <summary>
    /// Veldavel.Data as its callers use it: its own database (veldavel_test in App.config),
    /// created by VeldavelDBInitializer on first use, related rows stored and read back.
    /// </summary>
    public class VeldavelDataTests
    {
        [Fact]
        public void ContextCreatesItsDatabaseAndReadsBackRelatedRows()
        {
            // The port comes from PG_PORT or defaults to 5433; the connection targets the postgres
            // database because PostgreSQL refuses to drop the database a session is connected to.
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("PG_PORT") ?? "5433") + ";Database=postgres;Username=postgres"))
            using (var drop = new NpgsqlCommand("DROP DATABASE IF EXISTS veldavel_test", connection))
            {
                connection.Open();
                drop.ExecuteNonQuery();
            }
            var now = new DateTime(2026, 12, 14, 10, 30, 0);
            // The +3 h offset exercises offset-carrying values; DateTimeOffset equality compares
            // the UTC instant, so the check further down passes if the instant survives even when
            // the offset does not.
            var start = new DateTimeOffset(2026, 12, 14, 10, 30, 0, TimeSpan.FromHours(3));
            int userId;
            using (var db = new VeldavelDBContext())
            {
                var user = new UserProfile { UserName = "veldavel", Email = "veldavel@mail.example", Password = "x", CreateDate = now };
                var post = new Posts { UserProfile = user, Title = "Başlık", SefURL = "baslik", QuickContent = "Özet", Content = "İçerik", PostGuid = "g", SeoAuthor = "a", SeoDescription = "d", SeoKeywords = "k", CreateDate = now };
                // Adding the join rows also adds the post, tag and user they reference, since
                // Entity Framework marks the whole reachable graph as added.
                db.PostTags.Add(new PostTags { Posts = post, Tags = new Tags { UserProfile = user, TagName = "Haber", SeoTagName = "haber", CreateDate = now } });
                db.PostCoverImage.Add(new PostCoverImage { Posts = post, Files = new Files { UserProfile = user, Path = "kapak.jpg", Name = "Kapak", Duration = TimeSpan.FromSeconds(90), CreateDate = now } });
                db.Musics.Add(new Music { UserProfile = user, Artist = "Sanatçı", Title = "Şarkı", FilePath = "sarki.mp3", Size = 3.5, Rating = 4.5, CreateDate = now });
                var text = new TextModel { WordCount = 4 };
                text.TextDetail.Add(new TextDetailModel { WordCount = 1 });
                text.TextDetail.Add(new TextDetailModel { WordCount = 3 });
                db.TranslateText.Add(text);
                db.ScheduleLog.Add(new ScheduleLogModel { TriggerName = "gece", StartDate = start, NextFireDate = start.AddDays(1), EffectedRowCount = 3 });
                db.PerformanceMonitor.Add(new PerformanceMonitorModel { ExecuteDate = now, ProcessInterval = 12.5, RequestPath = "/" });
                db.SaveChanges();
                // The user's ID is filled in by SaveChanges from the store-generated key and is
                // the only link to the second context.
                userId = user.ID;
            }
            using (var db = new VeldavelDBContext())
            {
                var user = db.UserProfile.Find(userId);
                var post = user.Posts.Single();
                Assert.Equal("Haber", post.PostTags.Single().Tags.TagName);
                Assert.Equal(TimeSpan.FromSeconds(90), post.PostCoverImage.Single().Files.Duration);
                Assert.Equal(4.5, user.Music.Single().Rating);
                // The detail rows' order is not fixed, so their counts are sorted before comparing
                // with 1 and 3.
                Assert.Equal(new[] { 1, 3 }, db.TranslateText.Single().TextDetail.Select(d => d.WordCount).OrderBy(c => c));
                var log = db.ScheduleLog.Single(l => l.TriggerName == "gece");
                Assert.Equal(start, log.StartDate);
                Assert.Equal(start.AddDays(1), log.NextFireDate);
                // FinalDate was never set, so it must come back null.
                Assert.Null(log.FinalDate);
                Assert.Equal(now, db.PerformanceMonitor.Single().ExecuteDate);
            }
        }
    }
}
