namespace MelleVia.KIZ.DB.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class KIZ_GTINFromGISM : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(KIZ_GTINFromGISM));
        
        string IMigrationMetadata.Id
        {
            get { return "201610271503056_KIZ_GTINFromGISM"; }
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
