/*
 * Migrations configuration for PublicDBContext that lets Entity Framework apply model changes
 * automatically and seeds no data.
 */
namespace PublicBlog.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using Models;

    internal sealed class Configuration : DbMigrationsConfiguration<PublicBlog.Models.PublicDBContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
        }

        protected override void Seed(PublicDBContext context)
        {
        }
    }
}
