/*
 * Widens PerformanceMonitor.ProcessInterval from int to double, and Down narrows it back.
 */
namespace Veldavel.Data.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPerformanceMonitor3 : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.PerformanceMonitor", "ProcessInterval", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Going back to int cannot keep fractional intervals, such as 2.5.
            AlterColumn("dbo.PerformanceMonitor", "ProcessInterval", c => c.Int(nullable: false));
        }
    }
}
