/*
 * Makes no schema change, because Up and Down are both empty; applying or reverting it only
 * records this migration step.
 */
namespace PublicBlog.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class EmptyMigration : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
