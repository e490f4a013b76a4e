/*
 * Creates the ScheduleLog table, where each row holds start and execution times in plain and
 * offset-aware form, a duration and free-text fields; Down drops the table and its rows.
 */
namespace Veldavel.Data.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class schedule1 : DbMigration
    {
        public override void Up()
        {
            // The plain DateTime times may be null, while the DateTimeOffset pair and Duration are
            // required; precision 7 keeps offsets to 100-nanosecond ticks.
            CreateTable(
                "dbo.ScheduleLog",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ApplicationName = c.String(),
                        UserName = c.String(),
                        StartTime = c.DateTime(),
                        ExecutedTime = c.DateTime(),
                        StartTimeOffset = c.DateTimeOffset(nullable: false, precision: 7),
                        ExecutedTimeOffset = c.DateTimeOffset(nullable: false, precision: 7),
                        Duration = c.Int(nullable: false),
                        Machine = c.String(),
                        Note = c.String(),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.ScheduleLog");
        }
    }
}
