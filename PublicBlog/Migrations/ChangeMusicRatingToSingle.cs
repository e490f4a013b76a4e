/*
 * Does the opposite of ChangeMusicRatingToDouble: Up narrows Musics.Rating to single precision and
 * Down widens it to double.
 */
namespace PublicBlog.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChangeMusicRatingToSingle : DbMigration
    {
        public override void Up()
        {
            // After this, each stored rating keeps only about seven significant digits.
            AlterColumn("dbo.Musics", "Rating", c => c.Single(nullable: false));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Musics", "Rating", c => c.Double(nullable: false));
        }
    }
}
