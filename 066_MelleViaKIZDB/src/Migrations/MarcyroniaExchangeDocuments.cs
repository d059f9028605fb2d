/*
 * Up adds two tables to the schema: exchange documents, which may point to a marking session and a
 * sale document, and tickets, which may point to a parent exchange document. It also adds a
 * nullable Guid column to MarkingSessions and SaleDocuments and rebuilds the MarkingSession index
 * on MarkingItems. Down undoes every step, removing constraints before the tables and columns they
 * depend on.
 */
using System;
using System.Data.Entity.Migrations;

namespace MelleVia.KIZ.DB.Migrations
{
    public partial class MarcyroniaExchangeDocuments : DbMigration
    {
        public override void Up()
        {
            // The MarkingItems index on the session column is dropped here and created again at
            // the end of Up, so the table keeps exactly one index on that column.
            DropIndex("dbo.MarkingItems", new[] { "MarkingSession_ID" });
            // MarkingSession_Id and SaleDocument_Id are nullable, so a document may reference
            // either parent, both or neither. Input_id and Session_ui are required and indexed but
            // get no foreign key. Each string column is capped at 4000 characters.
            CreateTable(
                "dbo.MarcyroniaExchangeDocuments",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Hid = c.Guid(nullable: false),
                        JSon = c.String(maxLength: 4000),
                        ModifiedAt = c.DateTime(nullable: false),
                        RemovedAt = c.DateTime(),
                        AppliedAt = c.DateTime(),
                        Type = c.Int(nullable: false),
                        DocID = c.String(maxLength: 4000),
                        DocStatus = c.String(maxLength: 4000),
                        DocProblem = c.Int(nullable: false),
                        ProblemKeyNumbers = c.String(maxLength: 4000),
                        ErrorCode = c.Int(nullable: false),
                        ProblemsCount = c.Int(),
                        Input_id = c.Int(nullable: false),
                        Session_ui = c.Int(nullable: false),
                        MarkingSession_Id = c.Int(),
                        SaleDocument_Id = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.MarkingSessions", t => t.MarkingSession_Id)
                .ForeignKey("dbo.SaleDocuments", t => t.SaleDocument_Id)
                .Index(t => t.Input_id)
                .Index(t => t.Session_ui)
                .Index(t => t.MarkingSession_Id)
                .Index(t => t.SaleDocument_Id);
            
            // This table is created after the documents table because its Parent_ID foreign key
            // points there. Parent_ID is nullable, so a ticket can exist without a parent
            // document.
            CreateTable(
                "dbo.MarcyroniaExchangeDocumentTickets",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Barcode = c.String(maxLength: 4000),
                        ModifiedAt = c.DateTime(nullable: false),
                        Status = c.Int(nullable: false),
                        Problem = c.String(maxLength: 4000),
                        RadioTag = c.String(maxLength: 4000),
                        GTIN = c.Int(nullable: false),
                        Sgtin = c.String(maxLength: 4000),
                        Session_ui = c.Int(nullable: false),
                        Message = c.String(maxLength: 4000),
                        Parent_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.MarcyroniaExchangeDocuments", t => t.Parent_ID)
                .Index(t => t.Session_ui)
                .Index(t => t.Parent_ID);
            
            // The new column is a nullable Guid, so existing rows receive null and need no default
            // value.
            AddColumn("dbo.MarkingSessions", "LastExchangeDocument_DocID", c => c.Guid());
            AddColumn("dbo.SaleDocuments", "LastExchangeDocument_DocID", c => c.Guid());
            CreateIndex("dbo.MarkingItems", "MarkingSession_Id");
        }
        
        /// <summary>
        /// Foreign keys are dropped first, so no constraint still refers to a table or column when
        /// it is removed below.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "SaleDocument_Id", "dbo.SaleDocuments");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "MarkingSession_Id", "dbo.MarkingSessions");
            DropForeignKey("dbo.MarcyroniaExchangeDocumentTickets", "Parent_ID", "dbo.MarcyroniaExchangeDocuments");
            DropIndex("dbo.MarcyroniaExchangeDocumentTickets", new[] { "Parent_ID" });
            DropIndex("dbo.MarcyroniaExchangeDocumentTickets", new[] { "Session_ui" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "SaleDocument_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "MarkingSession_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "Session_ui" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "Input_id" });
            DropIndex("dbo.MarkingItems", new[] { "MarkingSession_Id" });
            DropColumn("dbo.SaleDocuments", "LastExchangeDocument_DocID");
            DropColumn("dbo.MarkingSessions", "LastExchangeDocument_DocID");
            DropTable("dbo.MarcyroniaExchangeDocumentTickets");
            DropTable("dbo.MarcyroniaExchangeDocuments");
            // This restores the MarkingItems index that Up dropped, using the same column spelling
            // as that drop.
            CreateIndex("dbo.MarkingItems", "MarkingSession_ID");
        }
    }
}
