/*
 * Gives marking sessions, move documents and sale documents a lock state made of an optional
 * LockDateTime and a required IsLocked flag. Down removes both.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class IsLockForDocuments : DbMigration
    {
        public override void Up()
        {
            // LockDateTime is nullable and may stay empty, while IsLocked must have a value on
            // every row, existing rows included.
            AddColumn("dbo.MarkingSessions", "LockDateTime", c => c.DateTime());
            AddColumn("dbo.MarkingSessions", "IsLocked", c => c.Boolean(nullable: false));
            AddColumn("dbo.MoveDocuments", "LockDateTime", c => c.DateTime());
            AddColumn("dbo.MoveDocuments", "IsLocked", c => c.Boolean(nullable: false));
            AddColumn("dbo.SaleDocuments", "LockDateTime", c => c.DateTime());
            AddColumn("dbo.SaleDocuments", "IsLocked", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Removes each table's pair of columns in the reverse order of Up.
            DropColumn("dbo.SaleDocuments", "IsLocked");
            DropColumn("dbo.SaleDocuments", "LockDateTime");
            DropColumn("dbo.MoveDocuments", "IsLocked");
            DropColumn("dbo.MoveDocuments", "LockDateTime");
            DropColumn("dbo.MarkingSessions", "IsLocked");
            DropColumn("dbo.MarkingSessions", "LockDateTime");
        }
    }
}
