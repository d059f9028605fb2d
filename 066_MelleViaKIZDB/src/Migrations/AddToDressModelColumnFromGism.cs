/*
 * Adds a required FromGism boolean column to DressModels, and Down drops it again. Because the
 * column is non-nullable, existing rows need a value.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddToDressModelColumnFromGism : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DressModels", "FromGism", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DressModels", "FromGism");
        }
    }
}
