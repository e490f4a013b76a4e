/*
 * Sets up Entity Framework code-first migrations for VeldavelDBContext. Its Seed step inserts
 * nothing.
 */
namespace Veldavel.Data.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<Veldavel.Data.VeldavelDBContext>
    {
        public Configuration()
        {
            // Model changes must come as explicit migration classes.
            AutomaticMigrationsEnabled = false;
            ContextKey = "Veldavel.Data.VeldavelDBContext";
        }

        protected override void Seed(Veldavel.Data.VeldavelDBContext context)
        {
            
        }
    }
}
