/*
 * Adds the translation tables. Each Text row owns TextDetail rows, each tagged with a LanguageID
 * and linked back through a foreign key on TextID. Up creates the parent table before the child,
 * and Down removes them in the reverse order.
 */
namespace Veldavel.Data.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Translate1 : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Text",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        CreateUser = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // This table is created after Text because its foreign key points at dbo.Text. The
            // index on TextID speeds lookups from a text to its details.
            CreateTable(
                "dbo.TextDetail",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        LanguageID = c.Int(nullable: false),
                        TextID = c.Int(nullable: false),
                        TextValue = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Text", t => t.TextID)
                .Index(t => t.TextID);
            
        }
        
        public override void Down()
        {
            // The foreign key and index are dropped first, so TextDetail and then Text can be
            // removed.
            DropForeignKey("dbo.TextDetail", "TextID", "dbo.Text");
            DropIndex("dbo.TextDetail", new[] { "TextID" });
            DropTable("dbo.TextDetail");
            DropTable("dbo.Text");
        }
    }
}
