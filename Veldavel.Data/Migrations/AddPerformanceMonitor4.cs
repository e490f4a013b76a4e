/*
 * Adds a string IpAddress column to PerformanceMonitor; Down drops it with its stored values.
 */
namespace Veldavel.Data.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPerformanceMonitor4 : DbMigration
    {
        public override void Up()
        {
            // With no arguments the column is nullable, so existing rows get null.
            AddColumn("dbo.PerformanceMonitor", "IpAddress", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.PerformanceMonitor", "IpAddress");
        }
    }
}
