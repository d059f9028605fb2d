/*
 * Entity Framework migration that adds a nullable AdditionalCode string column, capped at 4000
 * characters, to DressModels, and drops it again on rollback.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddAdditionalCodeToDressModel : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DressModels", "AdditionalCode", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DressModels", "AdditionalCode");
        }
    }
}
