/*
 * Removes the ColorFurTypes join table linking colors to fur types on upgrade, and rebuilds it
 * with its composite key, indexes and foreign keys on downgrade.
 */
using System.Data.Entity.Migrations;
namespace MelleVia.KIZ.DB.Migrations
{
    public partial class FreeColors : DbMigration
    {
        public override void Up()
        {
            // Foreign keys and indexes are dropped before the table they belong to.
            DropForeignKey("dbo.ColorFurTypes", "Color_ID", "dbo.Colors");
            DropForeignKey("dbo.ColorFurTypes", "FurType_ID", "dbo.FurTypes");
            DropIndex("dbo.ColorFurTypes", new[] { "Color_ID" });
            DropIndex("dbo.ColorFurTypes", new[] { "FurType_ID" });
            DropTable("dbo.ColorFurTypes");
        }
        
        public override void Down()
        {
            // Recreates an empty table; link rows removed by Up are not restored.
            CreateTable(
                "dbo.ColorFurTypes",
                c => new
                    {
                        Color_ID = c.Int(nullable: false),
                        FurType_ID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.Color_ID, t.FurType_ID });
            
            CreateIndex("dbo.ColorFurTypes", "FurType_ID");
            CreateIndex("dbo.ColorFurTypes", "Color_ID");
            // With cascade delete off, deleting a referenced fur type or color is rejected.
            AddForeignKey("dbo.ColorFurTypes", "FurType_ID", "dbo.FurTypes", "ID", cascadeDelete: false);
            AddForeignKey("dbo.ColorFurTypes", "Color_ID", "dbo.Colors", "ID", cascadeDelete: false);
        }
    }
}
