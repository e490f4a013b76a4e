/*
 * Adds two nullable text columns, Thumbnail and Duration, each capped at 300 characters, to the
 * Files table; Down removes both again.
 */
namespace PublicBlog.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddFilesThumbnailAndDuration : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Files", "Thumbnail", c => c.String(maxLength: 300));
            AddColumn("dbo.Files", "Duration", c => c.String(maxLength: 300));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse order that Up added them.
            DropColumn("dbo.Files", "Duration");
            DropColumn("dbo.Files", "Thumbnail");
        }
    }
}
