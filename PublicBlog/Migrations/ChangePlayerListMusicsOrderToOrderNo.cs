/*
 * Migration that replaces the Order column of PlayerListMusics with a new OrderNo column. It also
 * re-creates the MusicID foreign key without cascading delete. Down restores Order and the
 * cascading key.
 */
namespace PublicBlog.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ChangePlayerListMusicsOrderToOrderNo : DbMigration
    {
        public override void Up()
        {
            // The key and its index are removed first so the key can be added again without
            // cascadeDelete.
            DropForeignKey("dbo.PlayerListMusics", "MusicID", "dbo.Musics");
            DropIndex("dbo.PlayerListMusics", new[] { "MusicID" });
            AddColumn("dbo.PlayerListMusics", "OrderNo", c => c.Int(nullable: false));
            AddForeignKey("dbo.PlayerListMusics", "MusicID", "dbo.Musics", "ID");
            CreateIndex("dbo.PlayerListMusics", "MusicID");
            // Order is dropped without its values being copied into OrderNo.
            DropColumn("dbo.PlayerListMusics", "Order");
        }
        
        public override void Down()
        {
            AddColumn("dbo.PlayerListMusics", "Order", c => c.Int(nullable: false));
            DropIndex("dbo.PlayerListMusics", new[] { "MusicID" });
            DropForeignKey("dbo.PlayerListMusics", "MusicID", "dbo.Musics");
            DropColumn("dbo.PlayerListMusics", "OrderNo");
            CreateIndex("dbo.PlayerListMusics", "MusicID");
            AddForeignKey("dbo.PlayerListMusics", "MusicID", "dbo.Musics", "ID", cascadeDelete: true);
        }
    }
}
