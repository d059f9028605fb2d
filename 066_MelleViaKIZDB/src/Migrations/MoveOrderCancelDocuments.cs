/*
 * Migration that adds a table of move order cancel documents, each tied to a required parent
 * incoming move document, and lets an exchange document optionally reference one. Down drops both
 * foreign keys and indexes before the column and table they depend on.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MoveOrderCancelDocuments : DbMigration
    {
        public override void Up()
        {
            // Parent_Id is non-nullable with cascade delete, so deleting an incoming move document
            // also deletes its cancel documents. Kiz_Guid and Kiz_CompleteDate may be null.
            CreateTable(
                "dbo.MoveOrderCancelDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Created = c.DateTime(nullable: false),
                        Kiz_Guid = c.Guid(),
                        Kiz_Complete = c.Boolean(nullable: false),
                        Kiz_CompleteDate = c.DateTime(),
                        IsCancelled = c.Boolean(nullable: false),
                        Parent_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.IncomingMoveDocuments", t => t.Parent_Id, cascadeDelete: true)
                .Index(t => t.Parent_Id);
            
            // The column is nullable, so existing exchange document rows need no value, and the
            // new table must exist before the foreign key can point at it.
            AddColumn("dbo.MarcyroniaExchangeDocuments", "MoveOrderCancelDocument_Id", c => c.Int());
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "MoveOrderCancelDocument_Id");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "MoveOrderCancelDocument_Id", "dbo.MoveOrderCancelDocuments", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.MoveOrderCancelDocuments", "Parent_Id", "dbo.IncomingMoveDocuments");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "MoveOrderCancelDocument_Id", "dbo.MoveOrderCancelDocuments");
            DropIndex("dbo.MoveOrderCancelDocuments", new[] { "Parent_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "MoveOrderCancelDocument_Id" });
            DropColumn("dbo.MarcyroniaExchangeDocuments", "MoveOrderCancelDocument_Id");
            DropTable("dbo.MoveOrderCancelDocuments");
        }
    }
}
