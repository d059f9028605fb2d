/*
 * Adds a required IsHide flag to six tables and drops it on rollback: templates, models, KIZ
 * entities, marking sessions, move documents and sale documents.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddIHidable : DbMigration
    {
        public override void Up()
        {
            // Each column is non-nullable, so rows already in these tables must receive a value
            // when the column is added.
            AddColumn("dbo.DressModelTemplates", "IsHide", c => c.Boolean(nullable: false));
            AddColumn("dbo.DressModels", "IsHide", c => c.Boolean(nullable: false));
            AddColumn("dbo.KIZEntities", "IsHide", c => c.Boolean(nullable: false));
            AddColumn("dbo.MarkingSessions", "IsHide", c => c.Boolean(nullable: false));
            AddColumn("dbo.MoveDocuments", "IsHide", c => c.Boolean(nullable: false));
            AddColumn("dbo.SaleDocuments", "IsHide", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Drops the same six columns in the reverse order of Up.
            DropColumn("dbo.SaleDocuments", "IsHide");
            DropColumn("dbo.MoveDocuments", "IsHide");
            DropColumn("dbo.MarkingSessions", "IsHide");
            DropColumn("dbo.KIZEntities", "IsHide");
            DropColumn("dbo.DressModels", "IsHide");
            DropColumn("dbo.DressModelTemplates", "IsHide");
        }
    }
}
