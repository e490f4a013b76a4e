/*
 * Creates the PerformanceMonitor table, whose ID the database assigns itself on insert; Down drops
 * the table and every row in it.
 */
namespace Veldavel.Data.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddPerformanceMonitor : DbMigration
    {
        public override void Up()
        {
            // All three columns are non-nullable, which needs no defaults here because the table
            // starts empty.
            CreateTable(
                "dbo.PerformanceMonitor",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        createDate = c.DateTime(nullable: false),
                        ProcessInterval = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.PerformanceMonitor");
        }
    }
}
