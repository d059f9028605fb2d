namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class EnlargeInnerDBRestrictions : DbMigration
    {
        public override void Up()
        {
            DropIndex("dbo.LabelNames", new[] { "Name" });
            DropIndex("dbo.Colors", new[] { "Name" });
            DropIndex("dbo.Sizes", new[] { "Name" });
            AlterColumn("dbo.LabelNames", "Name", c => c.String(maxLength: 1024));
            AlterColumn("dbo.Colors", "Name", c => c.String(maxLength: 80));
            AlterColumn("dbo.Sizes", "Name", c => c.String(maxLength: 70));
            CreateIndex("dbo.LabelNames", "Name", unique: true);
            CreateIndex("dbo.Colors", "Name", unique: true);
            CreateIndex("dbo.Sizes", "Name", unique: true);
        }
        
        public override void Down()
        {
            DropIndex("dbo.Sizes", new[] { "Name" });
            DropIndex("dbo.Colors", new[] { "Name" });
            DropIndex("dbo.LabelNames", new[] { "Name" });
            AlterColumn("dbo.Sizes", "Name", c => c.String(maxLength: 20));
            AlterColumn("dbo.Colors", "Name", c => c.String(maxLength: 50));
            AlterColumn("dbo.LabelNames", "Name", c => c.String(maxLength: 300));
            CreateIndex("dbo.Sizes", "Name", unique: true);
            CreateIndex("dbo.Colors", "Name", unique: true);
            CreateIndex("dbo.LabelNames", "Name", unique: true);
        }
    }
}
