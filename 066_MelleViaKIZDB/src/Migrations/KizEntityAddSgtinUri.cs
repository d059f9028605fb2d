/*
 * Adds two string columns, Sgtin96_Uri and TagIdFromGism, to KIZEntities, and Down drops them in
 * reverse order.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class KizEntityAddSgtinUri : DbMigration
    {
        public override void Up()
        {
            // Both columns are nullable with a 4000-character limit, so existing rows need no
            // value.
            AddColumn("dbo.KIZEntities", "Sgtin96_Uri", c => c.String(maxLength: 4000));
            AddColumn("dbo.KIZEntities", "TagIdFromGism", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            DropColumn("dbo.KIZEntities", "TagIdFromGism");
            DropColumn("dbo.KIZEntities", "Sgtin96_Uri");
        }
    }
}
