/*
 * Makes the three ScheduleLog date columns nullable DateTimeOffset values, and Down restores their
 * previous types.
 */
namespace Veldavel.Data.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class schedule2 : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.ScheduleLog", "LastFireDate", c => c.DateTimeOffset(precision: 7));
            AlterColumn("dbo.ScheduleLog", "NextFireDate", c => c.DateTimeOffset(precision: 7));
            AlterColumn("dbo.ScheduleLog", "FinalDate", c => c.DateTimeOffset(precision: 7));
        }
        
        public override void Down()
        {
            // Reverting FinalDate to non-nullable needs every row to hold a value. The other two
            // columns go back to plain DateTime.
            AlterColumn("dbo.ScheduleLog", "FinalDate", c => c.DateTimeOffset(nullable: false, precision: 7));
            AlterColumn("dbo.ScheduleLog", "NextFireDate", c => c.DateTime());
            AlterColumn("dbo.ScheduleLog", "LastFireDate", c => c.DateTime());
        }
    }
}
