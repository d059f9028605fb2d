/*
 * Adds a required boolean CanceledByReceiverAtGism to MoveDocuments; because it is non-nullable,
 * every existing row needs a value when it is added, and Down drops it with its data.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MoveDocumentAddCanceledByReceiverAtGism : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MoveDocuments", "CanceledByReceiverAtGism", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MoveDocuments", "CanceledByReceiverAtGism");
        }
    }
}
