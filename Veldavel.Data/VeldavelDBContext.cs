/*
 * Maps the Veldavel entity classes to database tables through Entity Framework 6 and exposes each
 * as a queryable set. The constructor registers an initializer that creates the database only when
 * it is missing. OnModelCreating then describes the one-to-many links between entities. Every link
 * configured there is required and has cascading delete switched off, so a parent row cannot be
 * deleted while dependent rows still point at it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Veldavel.Data
{
    public class VeldavelDBContext : DbContext
    {
        /// <summary>
        /// Passes DefaultConnection to DbContext, which EF resolves as a named connection string
        /// from configuration, or otherwise treats as a database name.
        /// </summary>
        public VeldavelDBContext()
            : base("DefaultConnection")
        {
            // The initializer is registered per context type, so the database check runs once per
            // application domain on first use, not on every construction; repeated calls only
            // replace the registration.
            Database.SetInitializer(new VeldavelDBInitializer());
        }

        /// <summary>
        /// Sets are virtual so a test double can override them. Some property names differ from
        /// their model names, such as TranslateText for TextModel and Musics for Music.
        /// </summary>
        public virtual DbSet<Models.TextDetailModel> TranslateTextDetail { get; set; }
        public virtual DbSet<Models.TextModel> TranslateText { get; set; }
        public virtual DbSet<Models.ScheduleLogModel> ScheduleLog { get; set; }
        public virtual DbSet<Models.PerformanceMonitorModel> PerformanceMonitor { get; set; }
        public virtual DbSet<Models.ContactFormMessages> ContactFormMessages { get; set; }
        public virtual DbSet<Models.FeaturedDate> FeaturedDate { get; set; }
        public virtual DbSet<Models.Files> Files { get; set; }
        public virtual DbSet<Models.PostAttachment> PostAttachment { get; set; }
        public virtual DbSet<Models.PostCoverImage> PostCoverImage { get; set; }
        public virtual DbSet<Models.Posts> Posts { get; set; }
        public virtual DbSet<Models.PostTags> PostTags { get; set; }
        public virtual DbSet<Models.Role> Role { get; set; }
        public virtual DbSet<Models.Tags> Tags { get; set; }
        public virtual DbSet<Models.UserProfile> UserProfile { get; set; }
        public virtual DbSet<Models.UserRole> UserRole { get; set; }
        public virtual DbSet<Models.Music> Musics { get; set; }
        public virtual DbSet<Models.MailBlackList> MailBlackList { get; set; }
        

        /// <summary>
        /// EF calls this once when it first builds the model for this context type and caches the
        /// result. With the create-if-missing initializer, changes here do not alter a database
        /// that already exists.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // WithRequired makes FileID non-nullable. With cascade off, deleting a Files row that
            // still has FeaturedDate rows fails with a foreign key error instead of removing them.
            modelBuilder.Entity<Models.Files>()
                .HasMany(e => e.FeaturedDate)
                .WithRequired(e => e.Files)
                .HasForeignKey(e => e.FileID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.Files>()
                .HasMany(e => e.PostAttachment)
                .WithRequired(e => e.Files)
                .HasForeignKey(e => e.FileID)
                .WillCascadeOnDelete(false);

            // No foreign key property is named for this link, so EF picks one by convention,
            // whereas the Posts side below names PostID for the same child.
            modelBuilder.Entity<Models.Files>()
                .HasMany(e => e.PostCoverImage)
                .WithRequired(e => e.Files)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.Posts>()
                .HasMany(e => e.PostAttachment)
                .WithRequired(e => e.Posts)
                .HasForeignKey(e => e.PostID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.Posts>()
                .HasMany(e => e.PostCoverImage)
                .WithRequired(e => e.Posts)
                .HasForeignKey(e => e.PostID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.Posts>()
                .HasMany(e => e.PostTags)
                .WithRequired(e => e.Posts)
                .HasForeignKey(e => e.PostID)
                .WillCascadeOnDelete(false);

            // Like the Files-to-PostCoverImage link, this leaves the foreign key to EF
            // conventions, while the UserProfile side further down names UserID.
            modelBuilder.Entity<Models.Role>()
                .HasMany(e => e.UserRole)
                .WithRequired(e => e.Role)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.Tags>()
                .HasMany(e => e.PostTags)
                .WithRequired(e => e.Tags)
                .HasForeignKey(e => e.TagID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.UserProfile>()
                .HasMany(e => e.FeaturedDate)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.UserID)
                .WillCascadeOnDelete(false);

            // Files, Posts and Tags all point to their creator through CreateUser, so a profile
            // that has created any of them cannot be deleted until they are removed or reassigned.
            modelBuilder.Entity<Models.UserProfile>()
                .HasMany(e => e.Files)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.CreateUser)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.UserProfile>()
                .HasMany(e => e.Posts)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.CreateUser)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.UserProfile>()
                .HasMany(e => e.Tags)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.CreateUser)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.UserProfile>()
                .HasMany(e => e.UserRole)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.UserID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Models.UserProfile>()
                .HasMany(e => e.Music)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.UserID)
                .WillCascadeOnDelete(false);

            // Each TextDetailModel row must belong to a TextModel through TextID, so a text's
            // details have to be deleted before the text itself.
            modelBuilder.Entity<Models.TextModel>()
                .HasMany(e => e.TextDetail)
                .WithRequired(e => e.Text)
                .HasForeignKey(e => e.TextID)
                .WillCascadeOnDelete(false);
        }
    }
}
