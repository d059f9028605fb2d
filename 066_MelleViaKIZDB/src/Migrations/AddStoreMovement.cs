/*
 * Entity Framework 6 migration that adds store movement documents and their positions. Up creates
 * a documents table with a date and two optional references to Stores, and a positions table that
 * links a KIZEntities row to a document, indexing every foreign key column. Down removes the
 * foreign keys, then the indexes, then both tables.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddStoreMovement : DbMigration
    {
        public override void Up()
        {
            // Created first because the positions table below declares a foreign key to this
            // table.
            CreateTable(
                "dbo.StoreMovementDocuments",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Date = c.DateTime(nullable: false),
                        DistanceStore_ID = c.Int(),
                        SourceStore_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Stores", t => t.DistanceStore_ID)
                .ForeignKey("dbo.Stores", t => t.SourceStore_ID)
                .Index(t => t.DistanceStore_ID)
                .Index(t => t.SourceStore_ID);
            
            // Both reference columns are nullable, so a position can be saved without a KIZ entity
            // or a document.
            CreateTable(
                "dbo.StoreMovementPositions",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        KIZEntity_ID = c.Int(),
                        MovementDocument_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.KIZEntities", t => t.KIZEntity_ID)
                .ForeignKey("dbo.StoreMovementDocuments", t => t.MovementDocument_ID)
                .Index(t => t.KIZEntity_ID)
                .Index(t => t.MovementDocument_ID);
        }
        
        public override void Down()
        {
            // Constraints go before indexes and tables; dropping a table still referenced by
            // another table's foreign key would fail.
            DropForeignKey("dbo.StoreMovementDocuments", "SourceStore_ID", "dbo.Stores");
            DropForeignKey("dbo.StoreMovementPositions", "MovementDocument_ID", "dbo.StoreMovementDocuments");
            DropForeignKey("dbo.StoreMovementPositions", "KIZEntity_ID", "dbo.KIZEntities");
            DropForeignKey("dbo.StoreMovementDocuments", "DistanceStore_ID", "dbo.Stores");
            DropIndex("dbo.StoreMovementPositions", new[] { "MovementDocument_ID" });
            DropIndex("dbo.StoreMovementPositions", new[] { "KIZEntity_ID" });
            DropIndex("dbo.StoreMovementDocuments", new[] { "SourceStore_ID" });
            DropIndex("dbo.StoreMovementDocuments", new[] { "DistanceStore_ID" });
            // Tables are dropped in the reverse of their creation order in Up.
            DropTable("dbo.StoreMovementPositions");
            DropTable("dbo.StoreMovementDocuments");
        }
    }
}
