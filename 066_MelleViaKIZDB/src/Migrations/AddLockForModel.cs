/*
 * Adds creation and lock tracking columns to both the DressModelTemplates and DressModels tables,
 * and removes them again on rollback.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddLockForModel : DbMigration
    {
        /// <summary>
        /// Each table gets a required CreateDateTime, a required IsLocked flag and a nullable
        /// LockDateTime, which can stay empty for rows that are not locked.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.DressModelTemplates", "CreateDateTime", c => c.DateTime(nullable: false));
            AddColumn("dbo.DressModelTemplates", "LockDateTime", c => c.DateTime());
            AddColumn("dbo.DressModelTemplates", "IsLocked", c => c.Boolean(nullable: false));
            AddColumn("dbo.DressModels", "CreateDateTime", c => c.DateTime(nullable: false));
            AddColumn("dbo.DressModels", "LockDateTime", c => c.DateTime());
            AddColumn("dbo.DressModels", "IsLocked", c => c.Boolean(nullable: false));
        }
        
        /// <summary>
        /// Drops the six columns in the reverse order that Up adds them, starting with DressModels.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.DressModels", "IsLocked");
            DropColumn("dbo.DressModels", "LockDateTime");
            DropColumn("dbo.DressModels", "CreateDateTime");
            DropColumn("dbo.DressModelTemplates", "IsLocked");
            DropColumn("dbo.DressModelTemplates", "LockDateTime");
            DropColumn("dbo.DressModelTemplates", "CreateDateTime");
        }
    }
}
