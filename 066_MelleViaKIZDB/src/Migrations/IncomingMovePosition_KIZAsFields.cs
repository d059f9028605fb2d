/*
 * Migration that replaces the incoming move position's foreign key to KIZEntities with four string
 * columns holding KIZ values directly. Up drops the key and index before the column they cover,
 * and Down rebuilds them after re-adding Kiz_ID.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class IncomingMovePosition_KIZAsFields : DbMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.IncomingMovePositions", "Kiz_ID", "dbo.KIZEntities");
            DropIndex("dbo.IncomingMovePositions", new[] { "Kiz_ID" });
            AddColumn("dbo.IncomingMovePositions", "Kiz_SignNum", c => c.String(maxLength: 100));
            AddColumn("dbo.IncomingMovePositions", "Kiz_SignTID", c => c.String(maxLength: 100));
            AddColumn("dbo.IncomingMovePositions", "Kiz_SGTIN96", c => c.String(maxLength: 100));
            AddColumn("dbo.IncomingMovePositions", "Kiz_GTIN", c => c.String(maxLength: 20));
            // Up moves no data, so the new columns start empty and any linked Kiz_ID values are
            // lost here.
            DropColumn("dbo.IncomingMovePositions", "Kiz_ID");
        }
        
        public override void Down()
        {
            // Re-added as nullable and empty, so Down cannot restore links that Up discarded.
            AddColumn("dbo.IncomingMovePositions", "Kiz_ID", c => c.Int());
            DropColumn("dbo.IncomingMovePositions", "Kiz_GTIN");
            DropColumn("dbo.IncomingMovePositions", "Kiz_SGTIN96");
            DropColumn("dbo.IncomingMovePositions", "Kiz_SignTID");
            DropColumn("dbo.IncomingMovePositions", "Kiz_SignNum");
            CreateIndex("dbo.IncomingMovePositions", "Kiz_ID");
            AddForeignKey("dbo.IncomingMovePositions", "Kiz_ID", "dbo.KIZEntities", "ID");
        }
    }
}
