/*
 * Links each SalesReturnDocumentPositions row to at most one MarkingItems row through a new
 * nullable MarkingItem_ID column, indexed and backed by a foreign key.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MarkingItemToRejectPosition : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SalesReturnDocumentPositions", "MarkingItem_ID", c => c.Int());
            CreateIndex("dbo.SalesReturnDocumentPositions", "MarkingItem_ID");
            AddForeignKey("dbo.SalesReturnDocumentPositions", "MarkingItem_ID", "dbo.MarkingItems", "ID");
        }
        
        public override void Down()
        {
            // Down reverses Up step by step: the foreign key and index must be removed before the
            // column they depend on can be dropped.
            DropForeignKey("dbo.SalesReturnDocumentPositions", "MarkingItem_ID", "dbo.MarkingItems");
            DropIndex("dbo.SalesReturnDocumentPositions", new[] { "MarkingItem_ID" });
            DropColumn("dbo.SalesReturnDocumentPositions", "MarkingItem_ID");
        }
    }
}
