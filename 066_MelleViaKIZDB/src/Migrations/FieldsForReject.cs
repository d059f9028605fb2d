/*
 * Moves the KIZEntities link off RejectMarkedKizDocuments into a new child table of positions, and
 * adds DocNumber and CreateDateTime to the reject document tables. Each position holds one Kiz_ID
 * and an optional Type. Down restores the single Kiz_ID column and drops the positions table.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FieldsForReject : DbMigration
    {
        public override void Up()
        {
            // The foreign key and index on Kiz_ID are removed first because DropColumn at the end
            // of Up cannot drop the column while they still depend on it.
            DropForeignKey("dbo.RejectMarkedKizDocuments", "Kiz_ID", "dbo.KIZEntities");
            DropIndex("dbo.RejectMarkedKizDocuments", new[] { "Kiz_ID" });
            // Deleting a RejectMarkedKizDocuments row cascades to its positions. The Kiz_ID key
            // has no cascade, so a KIZEntities row that a position still references cannot be
            // deleted through it.
            CreateTable(
                "dbo.RejectMarkedKizDocumentPositions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Kiz_ID = c.Int(nullable: false),
                        Type = c.Int(),
                        RejectMarkedKizDocument_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.KIZEntities", t => t.Kiz_ID)
                .ForeignKey("dbo.RejectMarkedKizDocuments", t => t.RejectMarkedKizDocument_Id, cascadeDelete: true)
                .Index(t => t.Kiz_ID)
                .Index(t => t.RejectMarkedKizDocument_Id);
            
            AddColumn("dbo.RejectKizDocuments", "DocNumber", c => c.String(maxLength: 4000));
            AddColumn("dbo.RejectKizDocuments", "CreateDateTime", c => c.DateTime(nullable: false));
            AddColumn("dbo.RejectMarkedKizDocuments", "CreateDateTime", c => c.DateTime(nullable: false));
            DropColumn("dbo.RejectMarkedKizDocuments", "Kiz_ID");
        }
        
        public override void Down()
        {
            // Kiz_ID comes back nullable, so existing rows get null: position rows are dropped
            // with their table, and their Kiz_ID values are not copied back.
            AddColumn("dbo.RejectMarkedKizDocuments", "Kiz_ID", c => c.Int());
            DropForeignKey("dbo.RejectMarkedKizDocumentPositions", "RejectMarkedKizDocument_Id", "dbo.RejectMarkedKizDocuments");
            DropForeignKey("dbo.RejectMarkedKizDocumentPositions", "Kiz_ID", "dbo.KIZEntities");
            DropIndex("dbo.RejectMarkedKizDocumentPositions", new[] { "RejectMarkedKizDocument_Id" });
            DropIndex("dbo.RejectMarkedKizDocumentPositions", new[] { "Kiz_ID" });
            DropColumn("dbo.RejectMarkedKizDocuments", "CreateDateTime");
            DropColumn("dbo.RejectKizDocuments", "CreateDateTime");
            DropColumn("dbo.RejectKizDocuments", "DocNumber");
            DropTable("dbo.RejectMarkedKizDocumentPositions");
            CreateIndex("dbo.RejectMarkedKizDocuments", "Kiz_ID");
            AddForeignKey("dbo.RejectMarkedKizDocuments", "Kiz_ID", "dbo.KIZEntities", "ID");
        }
    }
}
