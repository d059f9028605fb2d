/*
 * Replaces the many-to-many link between FurTypes and DressModels, held in the FurTypeDressModels
 * join table, with a nullable DressModel_ID foreign key on FurTypes. It also drops the FurType_ID
 * column from DressModelTemplates. Down rebuilds the join table and that column. Rows of the join
 * table are not carried over into the new column.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class SimplificationRelationFurType : DbMigration
    {
        public override void Up()
        {
            // Foreign keys and indexes are removed first, since the column and table they point at
            // cannot be dropped while those constraints still exist.
            DropForeignKey("dbo.FurTypeDressModels", "FurType_ID", "dbo.FurTypes");
            DropForeignKey("dbo.FurTypeDressModels", "DressModel_ID", "dbo.DressModels");
            DropForeignKey("dbo.DressModelTemplates", "FurType_ID", "dbo.FurTypes");
            DropIndex("dbo.DressModelTemplates", new[] { "FurType_ID" });
            DropIndex("dbo.FurTypeDressModels", new[] { "FurType_ID" });
            DropIndex("dbo.FurTypeDressModels", new[] { "DressModel_ID" });
            AddColumn("dbo.FurTypes", "DressModel_ID", c => c.Int());
            CreateIndex("dbo.FurTypes", "DressModel_ID");
            AddForeignKey("dbo.FurTypes", "DressModel_ID", "dbo.DressModels", "ID");
            DropColumn("dbo.DressModelTemplates", "FurType_ID");
            DropTable("dbo.FurTypeDressModels");
        }
        
        public override void Down()
        {
            // The join table is keyed on both ids, so a fur type can link to a given dress model
            // only once, and its keys cascade when either side is deleted.
            CreateTable(
                "dbo.FurTypeDressModels",
                c => new
                    {
                        FurType_ID = c.Int(nullable: false),
                        DressModel_ID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.FurType_ID, t.DressModel_ID });
            
            AddColumn("dbo.DressModelTemplates", "FurType_ID", c => c.Int());
            DropForeignKey("dbo.FurTypes", "DressModel_ID", "dbo.DressModels");
            DropIndex("dbo.FurTypes", new[] { "DressModel_ID" });
            DropColumn("dbo.FurTypes", "DressModel_ID");
            CreateIndex("dbo.FurTypeDressModels", "DressModel_ID");
            CreateIndex("dbo.FurTypeDressModels", "FurType_ID");
            CreateIndex("dbo.DressModelTemplates", "FurType_ID");
            AddForeignKey("dbo.DressModelTemplates", "FurType_ID", "dbo.FurTypes", "ID");
            AddForeignKey("dbo.FurTypeDressModels", "DressModel_ID", "dbo.DressModels", "ID", cascadeDelete: true);
            AddForeignKey("dbo.FurTypeDressModels", "FurType_ID", "dbo.FurTypes", "ID", cascadeDelete: true);
        }
    }
}
