/*
 * Adds a string RequestPath column to PerformanceMonitor; Down drops it with its stored values.
 */
namespace Veldavel.Data.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPerformanceMonitor5 : DbMigration
    {
        public override void Up()
        {
            // Nullable by default, so existing rows stay valid.
            AddColumn("dbo.PerformanceMonitor", "RequestPath", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.PerformanceMonitor", "RequestPath");
        }
    }
}
