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
    public sealed partial class AddDressModelToIncomingMovePosition : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AddDressModelToIncomingMovePosition));
        
        string IMigrationMetadata.Id
        {
            get { return "201611281549386_AddDressModelToIncomingMovePosition"; }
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
