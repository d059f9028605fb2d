namespace MelleVia.KIZ.DB.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddGismMarkedKizSync : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddGismMarkedKizSync));
        
        string IMigrationMetadata.Id
        {
            get { return "201611170657355_AddGismMarkedKizSync"; }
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
