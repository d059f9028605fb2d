/*
 * Entity Framework migration that creates the sales schema: sale documents optionally tied to a
 * store, sale positions that each belong to one document and may point to a document type and a
 * KIZ entity, and a lookup table of position document types. Down undoes Up by dropping the
 * foreign keys first, then their indexes, then the tables.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddSalesTables : DbMigration
    {
        public override void Up()
        {
            // Store_ID is a nullable foreign key to Stores, so a sale document need not name a
            // store; it is indexed.
            CreateTable(
                "dbo.SaleDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Comment = c.String(maxLength: 4000),
                        OperationDateTime = c.DateTime(nullable: false),
                        InnerCode = c.Int(nullable: false),
                        Store_ID = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Stores", t => t.Store_ID)
                .Index(t => t.Store_ID);
            
            // Only SaleDocument_Id is required, and its cascade delete removes a document's
            // positions along with it; DocType_Id and Kiz_ID stay nullable. Quantity and CostPrice
            // are decimal(18,2), so 1.5 units is stored as 1.50.
            CreateTable(
                "dbo.SalePositions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Quantity = c.Decimal(nullable: false, precision: 18, scale: 2),
                        OperationDateTime = c.DateTime(nullable: false),
                        CostPrice = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Comment = c.String(maxLength: 4000),
                        Description = c.String(maxLength: 4000),
                        DocType_Id = c.Int(),
                        Kiz_ID = c.Int(),
                        SaleDocument_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SalePositionDocTypes", t => t.DocType_Id)
                .ForeignKey("dbo.KIZEntities", t => t.Kiz_ID)
                .ForeignKey("dbo.SaleDocuments", t => t.SaleDocument_Id, cascadeDelete: true)
                .Index(t => t.DocType_Id)
                .Index(t => t.Kiz_ID)
                .Index(t => t.SaleDocument_Id);
            
            // Lookup table whose Id is the target of SalePositions.DocType_Id.
            CreateTable(
                "dbo.SalePositionDocTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 4000),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // Constraints come off before any table is dropped, because a table still referenced
            // by a foreign key cannot be removed.
            DropForeignKey("dbo.SaleDocuments", "Store_ID", "dbo.Stores");
            DropForeignKey("dbo.SalePositions", "SaleDocument_Id", "dbo.SaleDocuments");
            DropForeignKey("dbo.SalePositions", "Kiz_ID", "dbo.KIZEntities");
            DropForeignKey("dbo.SalePositions", "DocType_Id", "dbo.SalePositionDocTypes");
            DropIndex("dbo.SalePositions", new[] { "SaleDocument_Id" });
            DropIndex("dbo.SalePositions", new[] { "Kiz_ID" });
            DropIndex("dbo.SalePositions", new[] { "DocType_Id" });
            DropIndex("dbo.SaleDocuments", new[] { "Store_ID" });
            // With every foreign key already gone, the three tables can be dropped in this order
            // without constraint errors.
            DropTable("dbo.SalePositionDocTypes");
            DropTable("dbo.SalePositions");
            DropTable("dbo.SaleDocuments");
        }
    }
}
