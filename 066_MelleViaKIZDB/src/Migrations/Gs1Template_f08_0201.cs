/*
 * Widens the fur type and size Name columns to 500 characters and adds a required flag to both
 * tables plus an optional declaration type column; Down restores widths of 70 and 50 and removes
 * the additions.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Gs1Template_f08_0201 : DbMigration
    {
        public override void Up()
        {
            // The Name indexes are dropped first because SQL Server will not alter a column that
            // an index depends on; they are rebuilt after the change.
            DropIndex("dbo.FurTypes", new[] { "Name" });
            DropIndex("dbo.Sizes", new[] { "Name" });
            AddColumn("dbo.Declarations", "DeclarationType", c => c.String(maxLength: 4000));
            AddColumn("dbo.FurTypes", "IsGs1Template_f08_0201", c => c.Boolean(nullable: false));
            AddColumn("dbo.Sizes", "IsGs1Template_f08_0201", c => c.Boolean(nullable: false));
            AlterColumn("dbo.FurTypes", "Name", c => c.String(maxLength: 500));
            AlterColumn("dbo.Sizes", "Name", c => c.String(maxLength: 500));
            CreateIndex("dbo.FurTypes", "Name");
            CreateIndex("dbo.Sizes", "Name");
        }
        
        public override void Down()
        {
            DropIndex("dbo.Sizes", new[] { "Name" });
            DropIndex("dbo.FurTypes", new[] { "Name" });
            // Narrowing back fails if any stored name is longer than the old limit.
            AlterColumn("dbo.Sizes", "Name", c => c.String(maxLength: 70));
            AlterColumn("dbo.FurTypes", "Name", c => c.String(maxLength: 50));
            DropColumn("dbo.Sizes", "IsGs1Template_f08_0201");
            DropColumn("dbo.FurTypes", "IsGs1Template_f08_0201");
            DropColumn("dbo.Declarations", "DeclarationType");
            CreateIndex("dbo.Sizes", "Name");
            CreateIndex("dbo.FurTypes", "Name");
        }
    }
}
