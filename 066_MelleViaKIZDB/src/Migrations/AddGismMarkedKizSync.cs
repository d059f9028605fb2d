/*
 * Creates two tables for sync sessions and their items, and removes them again on rollback. Each
 * item row links through foreign keys to a dress model, a KIZ entity and a session, so one session
 * can own many items. Down undoes Up by dropping the keys and indexes before it drops the tables.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddGismMarkedKizSync : DbMigration
    {
        public override void Up()
        {
            // All three reference columns are nullable ints, so an item row may point at no model,
            // no KIZ entity or no session. Each key column gets its own index.
            CreateTable(
                "dbo.GismStokedMarkedKizSyncItems",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DressModel_ID = c.Int(),
                        Kiz_ID = c.Int(),
                        SyncSession_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.DressModels", t => t.DressModel_ID)
                .ForeignKey("dbo.KIZEntities", t => t.Kiz_ID)
                .ForeignKey("dbo.GismStokedMarkedKizSyncSessions", t => t.SyncSession_Id)
                .Index(t => t.DressModel_ID)
                .Index(t => t.Kiz_ID)
                .Index(t => t.SyncSession_Id);
            
            CreateTable(
                "dbo.GismStokedMarkedKizSyncSessions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Timestamp = c.DateTime(nullable: false),
                        IsCompleted = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // The keys are dropped first because the items table still references sessions.
            // Without this, dropping the sessions table below would fail.
            DropForeignKey("dbo.GismStokedMarkedKizSyncItems", "SyncSession_Id", "dbo.GismStokedMarkedKizSyncSessions");
            DropForeignKey("dbo.GismStokedMarkedKizSyncItems", "Kiz_ID", "dbo.KIZEntities");
            DropForeignKey("dbo.GismStokedMarkedKizSyncItems", "DressModel_ID", "dbo.DressModels");
            DropIndex("dbo.GismStokedMarkedKizSyncItems", new[] { "SyncSession_Id" });
            DropIndex("dbo.GismStokedMarkedKizSyncItems", new[] { "Kiz_ID" });
            DropIndex("dbo.GismStokedMarkedKizSyncItems", new[] { "DressModel_ID" });
            // The sessions table is dropped before the items table, which works only because the
            // key pointing at it was removed above.
            DropTable("dbo.GismStokedMarkedKizSyncSessions");
            DropTable("dbo.GismStokedMarkedKizSyncItems");
        }
    }
}
