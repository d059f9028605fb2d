/*
 * Adds three document kinds: reject KIZ documents with their positions, reject marked KIZ
 * documents, and sales return documents with their positions. Each is linked to
 * MarcyroniaExchangeDocuments through its own nullable column. Up creates the tables and then
 * extends the exchange table. Down reverses the work in the opposite order: constraints first,
 * then indexes, columns and tables, with child tables before parents.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ReturnRejectEntities : DbMigration
    {
        /// <summary>
        /// Parent document tables are created before their position tables, because each position
        /// table's foreign key needs its parent to exist. KIZEntities, Stores, DressModels and
        /// MarcyroniaExchangeDocuments must already exist when this runs.
        /// </summary>
        public override void Up()
        {
            // Store_ID is a required int here, but no foreign key or index is declared for it. The
            // database therefore does not check its value against Stores.
            CreateTable(
                "dbo.RejectKizDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Number = c.String(maxLength: 4000),
                        Store_ID = c.Int(nullable: false),
                        Guid = c.Guid(),
                        Applied = c.Boolean(nullable: false),
                        DateCreated = c.DateTime(),
                        Used = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Cascade delete on the parent key means that deleting a RejectKizDocuments row also
            // removes its positions. The KIZEntities key has no cascade, so a KIZ row that a
            // position still points to cannot be deleted. DocId is a plain nullable int with no
            // constraint.
            CreateTable(
                "dbo.RejectKizDocumentPositions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Kiz_ID = c.Int(nullable: false),
                        DocId = c.Int(),
                        RejectKizDocument_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.KIZEntities", t => t.Kiz_ID)
                .ForeignKey("dbo.RejectKizDocuments", t => t.RejectKizDocument_Id, cascadeDelete: true)
                .Index(t => t.Kiz_ID)
                .Index(t => t.RejectKizDocument_Id);
            
            // Unlike the other two document kinds, this one has no positions table. It holds at
            // most one KIZ and one store directly, and both are nullable, so either may be left
            // empty.
            CreateTable(
                "dbo.RejectMarkedKizDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Number = c.String(maxLength: 4000),
                        Date = c.DateTime(nullable: false),
                        Guid = c.Guid(),
                        Applied = c.Boolean(nullable: false),
                        DateCreated = c.DateTime(),
                        Used = c.Boolean(nullable: false),
                        Kiz_ID = c.Int(),
                        Store_ID = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.KIZEntities", t => t.Kiz_ID)
                .ForeignKey("dbo.Stores", t => t.Store_ID)
                .Index(t => t.Kiz_ID)
                .Index(t => t.Store_ID);
            
            // Date and DocDate are required, while DateCreated may be null. Store_ID is nullable,
            // so a return can exist without a store.
            CreateTable(
                "dbo.SalesReturnDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Number = c.String(maxLength: 4000),
                        Date = c.DateTime(nullable: false),
                        DocDate = c.DateTime(nullable: false),
                        DocNumber = c.String(maxLength: 4000),
                        Guid = c.Guid(),
                        Applied = c.Boolean(nullable: false),
                        DateCreated = c.DateTime(),
                        Used = c.Boolean(nullable: false),
                        Store_ID = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Stores", t => t.Store_ID)
                .Index(t => t.Store_ID);
            
            // With precision 18 and scale 2, Number keeps two decimal places and up to 16 digits
            // before the point. For example, 3 is stored as 3.00. Kiz_ID and Model_ID are both
            // optional, so a position may reference a KIZ, a dress model, both or neither.
            CreateTable(
                "dbo.SalesReturnDocumentPositions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Number = c.Decimal(nullable: false, precision: 18, scale: 2),
                        IsEmptyModel = c.Boolean(nullable: false),
                        IsGlobalEmptyModel = c.Boolean(nullable: false),
                        Kiz_ID = c.Int(),
                        Model_ID = c.Int(),
                        SalesReturnDocument_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.KIZEntities", t => t.Kiz_ID)
                .ForeignKey("dbo.DressModels", t => t.Model_ID)
                .ForeignKey("dbo.SalesReturnDocuments", t => t.SalesReturnDocument_Id, cascadeDelete: true)
                .Index(t => t.Kiz_ID)
                .Index(t => t.Model_ID)
                .Index(t => t.SalesReturnDocument_Id);
            
            // The new columns are nullable, so existing exchange rows receive NULL. This lets the
            // columns be added to a populated table without a default value.
            AddColumn("dbo.MarcyroniaExchangeDocuments", "RejectKizDocument_Id", c => c.Int());
            AddColumn("dbo.MarcyroniaExchangeDocuments", "RejectMarkedKizDocument_Id", c => c.Int());
            AddColumn("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id", c => c.Int());
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "RejectKizDocument_Id");
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "RejectMarkedKizDocument_Id");
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id");
            // These keys are created after the referenced tables above exist, and they have no
            // cascade. A reject or return document cannot be deleted while an exchange document
            // still refers to it.
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "RejectKizDocument_Id", "dbo.RejectKizDocuments", "Id");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "RejectMarkedKizDocument_Id", "dbo.RejectMarkedKizDocuments", "Id");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments", "Id");
        }
        
        /// <summary>
        /// Down removes exactly what Up added and leaves the tables that already existed, such as
        /// Stores, KIZEntities, DressModels and MarcyroniaExchangeDocuments, untouched.
        /// </summary>
        public override void Down()
        {
            // Every foreign key is dropped before any index, column or table. A referenced table
            // cannot be dropped while a constraint still points at it.
            DropForeignKey("dbo.SalesReturnDocuments", "Store_ID", "dbo.Stores");
            DropForeignKey("dbo.SalesReturnDocumentPositions", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments");
            DropForeignKey("dbo.SalesReturnDocumentPositions", "Model_ID", "dbo.DressModels");
            DropForeignKey("dbo.SalesReturnDocumentPositions", "Kiz_ID", "dbo.KIZEntities");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments");
            DropForeignKey("dbo.RejectMarkedKizDocuments", "Store_ID", "dbo.Stores");
            DropForeignKey("dbo.RejectMarkedKizDocuments", "Kiz_ID", "dbo.KIZEntities");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "RejectMarkedKizDocument_Id", "dbo.RejectMarkedKizDocuments");
            DropForeignKey("dbo.RejectKizDocumentPositions", "RejectKizDocument_Id", "dbo.RejectKizDocuments");
            DropForeignKey("dbo.RejectKizDocumentPositions", "Kiz_ID", "dbo.KIZEntities");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "RejectKizDocument_Id", "dbo.RejectKizDocuments");
            // The indexes are removed after their foreign keys and before their columns and
            // tables.
            DropIndex("dbo.SalesReturnDocumentPositions", new[] { "SalesReturnDocument_Id" });
            DropIndex("dbo.SalesReturnDocumentPositions", new[] { "Model_ID" });
            DropIndex("dbo.SalesReturnDocumentPositions", new[] { "Kiz_ID" });
            DropIndex("dbo.SalesReturnDocuments", new[] { "Store_ID" });
            DropIndex("dbo.RejectMarkedKizDocuments", new[] { "Store_ID" });
            DropIndex("dbo.RejectMarkedKizDocuments", new[] { "Kiz_ID" });
            DropIndex("dbo.RejectKizDocumentPositions", new[] { "RejectKizDocument_Id" });
            DropIndex("dbo.RejectKizDocumentPositions", new[] { "Kiz_ID" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "SalesReturnDocument_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "RejectMarkedKizDocument_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "RejectKizDocument_Id" });
            // Removing these columns from the exchange table discards any links it stored to the
            // documents that are dropped next.
            DropColumn("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id");
            DropColumn("dbo.MarcyroniaExchangeDocuments", "RejectMarkedKizDocument_Id");
            DropColumn("dbo.MarcyroniaExchangeDocuments", "RejectKizDocument_Id");
            // Position tables are dropped before their parent document tables, mirroring the
            // creation order in Up in reverse.
            DropTable("dbo.SalesReturnDocumentPositions");
            DropTable("dbo.SalesReturnDocuments");
            DropTable("dbo.RejectMarkedKizDocuments");
            DropTable("dbo.RejectKizDocumentPositions");
            DropTable("dbo.RejectKizDocuments");
        }
    }
}
