/*
 * Creates the database on first use only when it is missing, adding no seed data.
 */
using System.Data.Entity;

namespace Veldavel.Data
{
    public class VeldavelDBInitializer : CreateDatabaseIfNotExists<VeldavelDBContext>
    {
        protected override void Seed(VeldavelDBContext context)
        {
            base.Seed(context);
        }
    }
}
