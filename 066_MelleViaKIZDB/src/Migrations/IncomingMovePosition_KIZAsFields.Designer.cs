namespace MelleVia.KIZ.DB.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Builders;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Migrations.Utilities;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class IncomingMovePosition_KIZAsFields : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(IncomingMovePosition_KIZAsFields));
        
        string IMigrationMetadata.Id
        {
            get { return "201611300949593_IncomingMovePosition_KIZAsFields"; }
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
