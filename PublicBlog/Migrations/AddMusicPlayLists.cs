/*
 * Entity Framework code-first migration that adds playlist storage. It creates a MusicPlayLists
 * table owned by a UserProfile row and a PlayerListMusics table that links Musics rows to a
 * playlist with a position. It also adds an IsPrivate flag to Musics. Down undoes each step,
 * removing indexes and foreign keys before the tables and column they touch.
 */
namespace PublicBlog.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddMusicPlayLists : DbMigration
    {
        public override void Up()
        {
            // MusicPlayLists must exist before PlayerListMusics is created, because the second
            // table declares a foreign key to it.
            CreateTable(
                "dbo.MusicPlayLists",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ListName = c.String(nullable: false, maxLength: 300),
                        IsDeleted = c.Boolean(nullable: false),
                        UserID = c.Int(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        IsDefault = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.UserProfile", t => t.UserID)
                .Index(t => t.UserID);
            
            // Deleting a Musics row cascades to its entries here. The playlist key has no cascade,
            // so a playlist that still has entries cannot be deleted while they reference it.
            CreateTable(
                "dbo.PlayerListMusics",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        MusicID = c.Int(nullable: false),
                        PlayListID = c.Int(nullable: false),
                        Order = c.Int(nullable: false),
                        CreateDate = c.DateTime(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Musics", t => t.MusicID, cascadeDelete: true)
                .ForeignKey("dbo.MusicPlayLists", t => t.PlayListID)
                .Index(t => t.MusicID)
                .Index(t => t.PlayListID);
            
            AddColumn("dbo.Musics", "IsPrivate", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // PlayerListMusics is dropped before MusicPlayLists because its PlayListID key
            // references that table.
            DropIndex("dbo.PlayerListMusics", new[] { "PlayListID" });
            DropIndex("dbo.PlayerListMusics", new[] { "MusicID" });
            DropIndex("dbo.MusicPlayLists", new[] { "UserID" });
            DropForeignKey("dbo.PlayerListMusics", "PlayListID", "dbo.MusicPlayLists");
            DropForeignKey("dbo.PlayerListMusics", "MusicID", "dbo.Musics");
            DropForeignKey("dbo.MusicPlayLists", "UserID", "dbo.UserProfile");
            DropColumn("dbo.Musics", "IsPrivate");
            DropTable("dbo.PlayerListMusics");
            DropTable("dbo.MusicPlayLists");
        }
    }
}
