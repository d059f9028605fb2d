namespace MelleVia.KIZ.DB.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class GS1ExchangeTaskAsLoadAll : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(GS1ExchangeTaskAsLoadAll));
        
        string IMigrationMetadata.Id
        {
            get { return "201608260858374_GS1ExchangeTaskAsLoadAll"; }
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
