/*
 * Adds a required, unbounded text column PostGuid and a required boolean HasApproval to the Posts
 * table; Down drops both.
 */
namespace PublicBlog.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPostGuidAndHasApproval : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Posts", "PostGuid", c => c.String(nullable: false));
            AddColumn("dbo.Posts", "HasApproval", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Reverses Up, so any stored values in both columns are lost.
            DropColumn("dbo.Posts", "HasApproval");
            DropColumn("dbo.Posts", "PostGuid");
        }
    }
}
