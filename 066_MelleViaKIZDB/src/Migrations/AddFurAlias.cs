/*
 * Adds three optional fur alias text columns to the dress model templates table, each capped at
 * 4000 characters, and removes them again when rolled back.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddFurAlias : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DressModelTemplates", "MainFurAlias", c => c.String(maxLength: 4000));
            AddColumn("dbo.DressModelTemplates", "SecondFurAlias", c => c.String(maxLength: 4000));
            AddColumn("dbo.DressModelTemplates", "ThirdFurAlias", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            // Drops the columns in the reverse of the order Up added them.
            DropColumn("dbo.DressModelTemplates", "ThirdFurAlias");
            DropColumn("dbo.DressModelTemplates", "SecondFurAlias");
            DropColumn("dbo.DressModelTemplates", "MainFurAlias");
        }
    }
}
