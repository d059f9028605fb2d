using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
namespace MelleVia.KIZ.DB.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class FreeColors : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(FreeColors));
        string IMigrationMetadata.Id
        {
            get { return "201607261329267_FreeColors"; }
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
