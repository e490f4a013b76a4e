namespace PublicBlog.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangeFilesDurationToTime : DbMigration
    {
        public override void Up()
        {
            // Non-nullable time, so null durations or strings that cannot convert to a time make
            // this change fail.
            AlterColumn("dbo.Files", "Duration", c => c.Time(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Files", "Duration", c => c.String(maxLength: 300));
        }
    }
}
