/*
 * Adds a required boolean MarkingRest column to MarkingSessions on upgrade, with a default of
 * false so existing rows get a value, and drops the column on downgrade.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public partial class MarkingSessionModify : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MarkingSessions", "MarkingRest", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MarkingSessions", "MarkingRest");
        }
    }
}
