namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class KIZ_GTINFromGISM : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.KIZEntities", "GTINFromGISM", c => c.String(maxLength: 18));
            CreateIndex("dbo.KIZEntities", "GTINFromGISM");
        }
        
        public override void Down()
        {
            DropIndex("dbo.KIZEntities", new[] { "GTINFromGISM" });
            DropColumn("dbo.KIZEntities", "GTINFromGISM");
        }
    }
}
