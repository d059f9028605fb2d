/*
 * Adds a required single-byte ProductType column to the marking sessions table on upgrade and
 * drops it again, with its data, on rollback.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddProductTypeForMarkingSession : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MarkingSessions", "ProductType", c => c.Byte(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MarkingSessions", "ProductType");
        }
    }
}
