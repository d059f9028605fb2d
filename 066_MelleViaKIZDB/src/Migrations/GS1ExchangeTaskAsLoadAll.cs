/*
 * Adds a required byte column Type to dbo.GS1ExchangeTask; Down drops the column and whatever
 * values it held.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class GS1ExchangeTaskAsLoadAll : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GS1ExchangeTask", "Type", c => c.Byte(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.GS1ExchangeTask", "Type");
        }
    }
}
