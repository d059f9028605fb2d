namespace MelleVia.KIZ.DB.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class Gs1Template_f08_0201 : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Gs1Template_f08_0201));
        
        string IMigrationMetadata.Id
        {
            get { return "201804100821548_Gs1Template_f08_0201"; }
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
