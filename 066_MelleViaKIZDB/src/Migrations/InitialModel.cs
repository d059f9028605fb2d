namespace MelleVia.KIZ.DB.Migrations
{
    using Abstract;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialModel : DbMigration, ISimpleMigration, IMigration, IMigrationMetadata
    {
        private static bool _noNeedInitialModel;
    }
}
