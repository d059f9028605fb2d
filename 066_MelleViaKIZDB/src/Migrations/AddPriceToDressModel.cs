namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddPriceToDressModel : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DressModels", "Price", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.DressModels", "DiscountPrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DressModels", "DiscountPrice");
            DropColumn("dbo.DressModels", "Price");
        }
    }
}
