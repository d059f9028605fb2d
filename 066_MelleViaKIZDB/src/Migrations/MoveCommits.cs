/*
 * Entity Framework schema migration that adds tables for incoming move documents, their positions
 * and two kinds of commit documents, and links the existing MarcyroniaExchangeDocuments table to
 * both commit tables. Up creates the tables with their keys and indexes, then adds the new
 * nullable columns and relations on the existing table. Down undoes all of it in reverse
 * dependency order: foreign keys first, then indexes, then columns, then tables.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MoveCommits : DbMigration
    {
        /// <summary>
        /// Applies the schema change; the migration id and target model come from the metadata half
        /// of this partial class.
        /// </summary>
        public override void Up()
        {
            // Sender_ID is required and cascades, so deleting an Organizations row deletes its
            // incoming documents. Through their cascading children, it also deletes those
            // documents' positions and commit documents.
            CreateTable(
                "dbo.IncomingMoveDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DocumentDate = c.DateTime(nullable: false),
                        OrderId = c.Int(nullable: false),
                        DocumentDate1 = c.DateTime(nullable: false),
                        Number = c.String(maxLength: 4000),
                        Date = c.DateTime(nullable: false),
                        Status = c.Byte(nullable: false),
                        Published = c.Boolean(nullable: false),
                        Sender_ID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Organizations", t => t.Sender_ID, cascadeDelete: true)
                .Index(t => t.OrderId)
                .Index(t => t.Sender_ID);
            
            // Count and Primary_count keep two digits after the point and at most sixteen before
            // it. Kiz_ID and both commit document links are nullable, so a position may exist
            // without them, and deleting a referenced row there is not cascaded. Parent_Id is
            // required and cascades from the parent document.
            CreateTable(
                "dbo.IncomingMovePositions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Count = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Primary_count = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Kiz_ID = c.Int(),
                        Parent_Id = c.Int(nullable: false),
                        MoveOrderCommitDocument_Id = c.Int(),
                        MoveCommitSignsDocument_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.KIZEntities", t => t.Kiz_ID)
                .ForeignKey("dbo.IncomingMoveDocuments", t => t.Parent_Id, cascadeDelete: true)
                .ForeignKey("dbo.MoveOrderCommitDocuments", t => t.MoveOrderCommitDocument_Id)
                .ForeignKey("dbo.MoveCommitSignsDocuments", t => t.MoveCommitSignsDocument_Id)
                .Index(t => t.Kiz_ID)
                .Index(t => t.Parent_Id)
                .Index(t => t.MoveOrderCommitDocument_Id)
                .Index(t => t.MoveCommitSignsDocument_Id);
            
            // Parent_Id is required, so every row of this table belongs to exactly one incoming
            // move document and is removed along with it.
            CreateTable(
                "dbo.MoveCommitSignsDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SelectDocumentDate = c.DateTime(nullable: false),
                        Guid = c.Guid(),
                        IsSigns = c.Boolean(nullable: false),
                        PrintDate = c.DateTime(),
                        IsEmission = c.Boolean(nullable: false),
                        ProductionOrderCommitDocumentDate = c.DateTime(nullable: false),
                        Parent_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.IncomingMoveDocuments", t => t.Parent_Id, cascadeDelete: true)
                .Index(t => t.Parent_Id);
            
            // Id is not an identity column: it is both the primary key and a foreign key to
            // MoveCommitSignsDocuments.Id. An insert must therefore supply the Id of an existing
            // signs document, which gives at most one order commit per signs document.
            CreateTable(
                "dbo.MoveOrderCommitDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false),
                        PrintDate = c.DateTime(nullable: false),
                        Guid = c.Guid(),
                        IsSigns = c.Boolean(nullable: false),
                        PrintDate1 = c.DateTime(),
                        IsEmission = c.Boolean(nullable: false),
                        PrintDate2 = c.DateTime(nullable: false),
                        Number = c.String(maxLength: 4000),
                        Parent_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.IncomingMoveDocuments", t => t.Parent_Id, cascadeDelete: true)
                .ForeignKey("dbo.MoveCommitSignsDocuments", t => t.Id)
                .Index(t => t.Id)
                .Index(t => t.Parent_Id);
            
            // The new columns are nullable, so existing rows in this table stay valid with no
            // value for either link.
            AddColumn("dbo.MarcyroniaExchangeDocuments", "MoveCommitSignsDocument_Id", c => c.Int());
            AddColumn("dbo.MarcyroniaExchangeDocuments", "MoveOrderCommitDocument_Id", c => c.Int());
            // The columns are indexed before the foreign keys on them are added, the same order
            // the CreateTable calls above use.
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "MoveCommitSignsDocument_Id");
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "MoveOrderCommitDocument_Id");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "MoveCommitSignsDocument_Id", "dbo.MoveCommitSignsDocuments", "Id");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "MoveOrderCommitDocument_Id", "dbo.MoveOrderCommitDocuments", "Id");
        }
        
        /// <summary>
        /// Reverts Up. Every foreign key touching the new tables is dropped before any index,
        /// column or table, because a table cannot be dropped while a constraint still refers to
        /// it.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.IncomingMovePositions", "MoveCommitSignsDocument_Id", "dbo.MoveCommitSignsDocuments");
            DropForeignKey("dbo.MoveCommitSignsDocuments", "Parent_Id", "dbo.IncomingMoveDocuments");
            // This drops the shared-key relation between the two commit tables. It has to go
            // before MoveCommitSignsDocuments can be dropped.
            DropForeignKey("dbo.MoveOrderCommitDocuments", "Id", "dbo.MoveCommitSignsDocuments");
            DropForeignKey("dbo.IncomingMovePositions", "MoveOrderCommitDocument_Id", "dbo.MoveOrderCommitDocuments");
            DropForeignKey("dbo.MoveOrderCommitDocuments", "Parent_Id", "dbo.IncomingMoveDocuments");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "MoveOrderCommitDocument_Id", "dbo.MoveOrderCommitDocuments");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "MoveCommitSignsDocument_Id", "dbo.MoveCommitSignsDocuments");
            DropForeignKey("dbo.IncomingMoveDocuments", "Sender_ID", "dbo.Organizations");
            DropForeignKey("dbo.IncomingMovePositions", "Parent_Id", "dbo.IncomingMoveDocuments");
            DropForeignKey("dbo.IncomingMovePositions", "Kiz_ID", "dbo.KIZEntities");
            // Indexes are removed only after their foreign keys are gone, mirroring the order in
            // which Up created them.
            DropIndex("dbo.MoveOrderCommitDocuments", new[] { "Parent_Id" });
            DropIndex("dbo.MoveOrderCommitDocuments", new[] { "Id" });
            DropIndex("dbo.MoveCommitSignsDocuments", new[] { "Parent_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "MoveOrderCommitDocument_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "MoveCommitSignsDocument_Id" });
            DropIndex("dbo.IncomingMovePositions", new[] { "MoveCommitSignsDocument_Id" });
            DropIndex("dbo.IncomingMovePositions", new[] { "MoveOrderCommitDocument_Id" });
            DropIndex("dbo.IncomingMovePositions", new[] { "Parent_Id" });
            DropIndex("dbo.IncomingMovePositions", new[] { "Kiz_ID" });
            DropIndex("dbo.IncomingMoveDocuments", new[] { "Sender_ID" });
            DropIndex("dbo.IncomingMoveDocuments", new[] { "OrderId" });
            // The columns on the existing table are dropped before the tables they pointed to.
            // This leaves MarcyroniaExchangeDocuments as it was before Up.
            DropColumn("dbo.MarcyroniaExchangeDocuments", "MoveOrderCommitDocument_Id");
            DropColumn("dbo.MarcyroniaExchangeDocuments", "MoveCommitSignsDocument_Id");
            // By this point no constraints remain, so the four new tables can be dropped, starting
            // with the dependent commit tables and ending with their parent.
            DropTable("dbo.MoveOrderCommitDocuments");
            DropTable("dbo.MoveCommitSignsDocuments");
            DropTable("dbo.IncomingMovePositions");
            DropTable("dbo.IncomingMoveDocuments");
        }
    }
}
