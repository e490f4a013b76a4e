namespace PublicBlog.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangeFilesDurationToTime : DbMigration
    {
        public override void Up()
        {
            // Non-nullable time: rows that AddFilesThumbnailAndDuration left without a duration get
            // zero first; strings that cannot convert to a time still make this change fail.
            Sql("UPDATE dbo.Files SET Duration = '00:00:00' WHERE Duration IS NULL");
            AlterColumn("dbo.Files", "Duration", c => c.Time(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Files", "Duration", c => c.String(maxLength: 300));
        }
    }
}
