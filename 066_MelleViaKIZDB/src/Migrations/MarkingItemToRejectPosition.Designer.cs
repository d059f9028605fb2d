namespace MelleVia.KIZ.DB.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class MarkingItemToRejectPosition : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MarkingItemToRejectPosition));

        string IMigrationMetadata.Id
        {
            get { return "201612091449180_MarkingItemToRejectPosition"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
