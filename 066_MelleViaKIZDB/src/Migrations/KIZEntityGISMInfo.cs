/*
 * Entity Framework migration adding two GISM flags to KIZEntities, a required SyncGISM boolean and
 * a nullable IsMarkedInGISM boolean; Down drops them in reverse order.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class KIZEntityGISMInfo : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.KIZEntities", "SyncGISM", c => c.Boolean(nullable: false));
            AddColumn("dbo.KIZEntities", "IsMarkedInGISM", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("dbo.KIZEntities", "IsMarkedInGISM");
            DropColumn("dbo.KIZEntities", "SyncGISM");
        }
    }
}
