namespace MelleVia.KIZ.DB.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddFurAlias : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddFurAlias));
        
        string IMigrationMetadata.Id
        {
            get { return "201811201032057_AddFurAlias"; }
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
