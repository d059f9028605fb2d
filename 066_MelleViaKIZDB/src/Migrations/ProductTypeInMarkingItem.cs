/*
 * Adds a non-nullable byte column, ProductType, to MarkingItems, and Down removes it again.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ProductTypeInMarkingItem : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MarkingItems", "ProductType", c => c.Byte(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MarkingItems", "ProductType");
        }
    }
}
