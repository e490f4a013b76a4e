/*
 * Widens Musics.Rating from single to double precision, keeping it required; Down narrows it back.
 */
namespace PublicBlog.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangeMusicRatingToDouble : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Musics", "Rating", c => c.Double(nullable: false));
        }
        
        public override void Down()
        {
            // Narrowing to single precision keeps only about seven significant digits of each
            // rating.
            AlterColumn("dbo.Musics", "Rating", c => c.Single(nullable: false));
        }
    }
}
