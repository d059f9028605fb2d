/*
 * Migrations configuration for Context: automatic migrations are off, so schema changes come only
 * from explicit migration classes, and Seed adds nothing.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<Context>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(Context context)
        {
        }
    }
}
