/*
 * Defines the Entity Framework code-first model for the blog database: entity classes for posts,
 * post–tag links, roles, tags and text details, and the DbContext that exposes sets for these and
 * other entities. Constructing PublicDBContext binds it to the "DefaultConnection" connection
 * string and registers PublicDBInitializer before the context is first used. OnModelCreating
 * declares every listed one-to-many relationship as required and turns cascade delete off. As a
 * result, the database refuses to delete a parent row that still has dependent rows, rather than
 * removing those rows with it.
 */
using System.Data.Entity;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System;
using PublicBlog.Data;

namespace PublicBlog.Models
{
    public class Posts
    {
        /// <summary>
        /// Creates empty navigation collections so that a new, untracked post can have attachments,
        /// cover images and tags added without null checks. It also starts the post as not deleted,
        /// not approved and with zero views. CreateDate, PostGuid and the other required values are
        /// left for the caller to set.
        /// </summary>
        public Posts()
        {
            PostAttachment = new HashSet<PostAttachment>();
            PostCoverImage = new HashSet<PostCoverImage>();

            this.PostTags = new HashSet<PostTags>();
            IsDeleted = false;
            ViewCount = 0;
            HasApproval = false;
        }
        
        public int ID { get; set; }
        
        /// <summary>
        /// On a non-nullable int, bool or DateTime, [Required] can never reject a missing value,
        /// because the property always holds at least its default (0, false or DateTime.MinValue).
        /// </summary>
        [Required]
        public int CreateUser { get; set; }
        
        /// <summary>
        /// Remote validation makes the browser call the IsTitleAvailable action on the Database
        /// controller while the form is being filled in. It is not checked again when the entity is
        /// saved, so nothing in this model makes titles unique.
        /// </summary>
        [Required]
        [StringLength(250)]
        [Remote("IsTitleAvailable", "Database", ErrorMessage = "Başlık daha önce kullanılmış")]
        public string Title { get; set; }

        [Required]
        [StringLength(250)]
        public string SefURL { get; set; }

        [Required]
        [StringLength(500)]
        public string QuickContent { get; set; }

        [Required]
        public string Content { get; set; }

        [Required]
        public string PostGuid { get; set; }

        [Required]
        public int PostType { get; set; }

        [Required]
        public DateTime CreateDate { get; set; }

        [Required]
        public bool IsDeleted { get; set; }

        [Required]
        public bool HasApproval { get; set; }

        [Required]
        [StringLength(250)]
        public string SeoAuthor { get; set; }

        [Required]
        [StringLength(500)]
        public string SeoDescription { get; set; }

        [Required]
        [StringLength(500)]
        public string SeoKeywords { get; set; }

        [Required]
        public int ViewCount { get; set; }

        public virtual ICollection<PostAttachment> PostAttachment { get; set; }

        public virtual ICollection<PostCoverImage> PostCoverImage { get; set; }

        public virtual UserProfile UserProfile { get; set; }

        public virtual ICollection<PostTags> PostTags { get; set; }
    }
    /// <summary>
    /// Link entity between Posts and Tags with its own ID and IsDeleted flag. Nothing in this model
    /// makes a PostID/TagID pair unique.
    /// </summary>
    public class PostTags
    {
        public int ID { get; set; }
        public int PostID { get; set; }

        public int TagID { get; set; }

        public bool IsDeleted { get; set; }
        
        public virtual Posts Posts { get; set; }

        public virtual Tags Tags { get; set; }
    }

    public class PublicDBContext : DbContext
    {
        public PublicDBContext()
            : base("DefaultConnection")
        {
            // SetInitializer is static and applies to the whole AppDomain, so each new context
            // registers the initializer again. The initializer still runs only when the model is
            // first used.
            System.Data.Entity.Database.SetInitializer<PublicDBContext>(new PublicDBInitializer());
        }


        public virtual DbSet<TextDetailModel> TranslateTextDetail { get; set; }
        public virtual DbSet<TextModel> TranslateText { get; set; }
        public virtual DbSet<ContactFormMessages> ContactFormMessages { get; set; }
        public virtual DbSet<FeaturedDate> FeaturedDate { get; set; }
        public virtual DbSet<Files> Files { get; set; }

        public virtual DbSet<PostAttachment> PostAttachment { get; set; }

        public virtual DbSet<PostCoverImage> PostCoverImage { get; set; }

        public virtual DbSet<Posts> Posts { get; set; }

        public virtual DbSet<PostTags> PostTags { get; set; }

        public virtual DbSet<Role> Role { get; set; }

        public virtual DbSet<Tags> Tags { get; set; }

        public virtual DbSet<UserProfile> UserProfile { get; set; }

        public virtual DbSet<UserRole> UserRole { get; set; }

        public virtual DbSet<Music> Musics { get; set; }

        public virtual DbSet<MailBlackList> MailBlackList { get; set; }

        public virtual DbSet<MusicPlayLists> MusicPlayLists { get; set; }

        public virtual DbSet<PlayerListMusics> PlayerListMusics { get; set; }
        /// <summary>
        /// Entity Framework calls this once per AppDomain and caches the resulting model, so
        /// changes here take effect only after a restart. Each block names the principal entity,
        /// its collection, the required back-reference and, where given, the foreign-key property
        /// on the dependent.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<Files>()
                .HasMany(e => e.FeaturedDate)
                .WithRequired(e => e.Files)
                .HasForeignKey(e => e.FileID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Files>()
                .HasMany(e => e.PostAttachment)
                .WithRequired(e => e.Files)
                .HasForeignKey(e => e.FileID)
                .WillCascadeOnDelete(false);

            // No HasForeignKey is given, so the column that links a cover image to its file is
            // chosen by Code First naming convention.
            modelBuilder.Entity<Files>()
                .HasMany(e => e.PostCoverImage)
                .WithRequired(e => e.Files)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Posts>()
                .HasMany(e => e.PostAttachment)
                .WithRequired(e => e.Posts)
                .HasForeignKey(e => e.PostID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Posts>()
                .HasMany(e => e.PostCoverImage)
                .WithRequired(e => e.Posts)
                .HasForeignKey(e => e.PostID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Posts>()
                .HasMany(e => e.PostTags)
                .WithRequired(e => e.Posts)
                .HasForeignKey(e => e.PostID)
                .WillCascadeOnDelete(false);

            // This relationship also has no explicit foreign key, so the UserRole column that
            // points to Role is found by convention.
            modelBuilder.Entity<Role>()
                .HasMany(e => e.UserRole)
                .WithRequired(e => e.Role)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Tags>()
               .HasMany(e => e.PostTags)
               .WithRequired(e => e.Tags)
               .HasForeignKey(e => e.TagID)
               .WillCascadeOnDelete(false);

            // UserProfile is the principal for feature dates, files, posts, tags, roles, music and
            // playlists. With cascade off, a user who owns any of these cannot be deleted until
            // their dependent rows are removed or reassigned.
            modelBuilder.Entity<UserProfile>()
                .HasMany(e => e.FeaturedDate)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.UserID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<UserProfile>()
                .HasMany(e => e.Files)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.CreateUser)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<UserProfile>()
                .HasMany(e => e.Posts)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.CreateUser)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<UserProfile>()
                .HasMany(e => e.Tags)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.CreateUser)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<UserProfile>()
                .HasMany(e => e.UserRole)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.UserID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<UserProfile>()
                .HasMany(e => e.Music)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.UserID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<TextModel>()
                .HasMany(e => e.TextDetail)
                .WithRequired(e => e.Text)
                .HasForeignKey(e => e.TextID)
                .WillCascadeOnDelete(false);

            // PlayerListMusics links a playlist and a music row through PlayListID and MusicID.
            // The relationship with Music is configured below, so a link row requires both parents
            // to exist.
            modelBuilder.Entity<MusicPlayLists>()
                .HasMany(e => e.PlayerListMusics)
                .WithRequired(e => e.MusicPlayLists)
                .HasForeignKey(e => e.PlayListID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<UserProfile>()
                .HasMany(e => e.MusicPlayLists)
                .WithRequired(e => e.UserProfile)
                .HasForeignKey(e => e.UserID)
                .WillCascadeOnDelete(false);

            modelBuilder.Entity<Music>()
                .HasMany(e => e.PlayerListMusics)
                .WithRequired(e => e.Music)
                .HasForeignKey(e => e.MusicID)
                .WillCascadeOnDelete(false);
        }
    }
    /// <summary>
    /// The explicit table name overrides Code First's default pluralised table name for this
    /// entity.
    /// </summary>
    [Table("Role")]
    public class Role
    {
        /// <summary>
        /// Only the UserRole collection and IsDeleted are initialised; CreateDate stays
        /// DateTime.MinValue unless the caller sets it.
        /// </summary>
        public Role()
        {
            UserRole = new HashSet<UserRole>();
            IsDeleted = false;
        }

        public int ID { get; set; }

        [Required]
        [StringLength(200)]
        public string RoleName { get; set; }

        public DateTime CreateDate { get; set; }

        public bool IsDeleted { get; set; }

        public virtual ICollection<UserRole> UserRole { get; set; }
    }
    
    
    /// <summary>
    /// A tag's CreateUser is the foreign key to UserProfile, as configured in OnModelCreating. Its
    /// PostTags collection holds links to posts, not the posts themselves.
    /// </summary>
    public class Tags
    {
        public Tags()
        {
            PostTags = new HashSet<PostTags>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(300)]
        public string TagName { get; set; }

        [Required]
        [StringLength(300)]
        public string SeoTagName { get; set; }

        public int CreateUser { get; set; }

        public DateTime CreateDate { get; set; }

        public bool IsDeleted { get; set; }

        public virtual ICollection<PostTags> PostTags { get; set; }

        public virtual UserProfile UserProfile { get; set; }
    }
    /// <summary>
    /// Mapped to the "TextDetail" table and tied to its parent TextModel through TextID, a required
    /// relationship with cascade delete off.
    /// </summary>
    [Table("TextDetail")]
    public class TextDetailModel
    {
        public int ID { get; set; }
        public int TextID { get; set; }
        /// <summary>
        /// Stored as given; nothing in this model computes it from the text properties.
        /// </summary>
        public int WordCount { get; set; }
        public string Cumle { get; set; }
        public string TranslatedText { get; set; }

        public virtual TextModel Text { get; set; }
    }
}
