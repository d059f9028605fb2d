/*
 * Moves the template-to-fur relation out of FurTypes.DressModelTemplate_ID into a new join table,
 * DressModelTemplates_OtherFurs, copies the existing links into it with SQL, and adds
 * DressModels.OtherFursSerialized for RepairOtherFurs2 to fill. The six foreign keys on
 * ManufacturerBrandNames, CountryManufacturers and GS1ExchangeTaskDressModel are dropped and
 * re-added with cascade delete, and Down restores them without it. FurTypes keeps its two old
 * columns and their foreign keys here, because RepairOtherFurs2 reads DressModel_ID and then drops
 * both columns.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class RepairOtherFurs1 : DbMigration
    {
        public override void Up()
        {
            // Dropped only so they can be re-added at the end of Up with cascadeDelete: true.
            DropForeignKey("dbo.ManufacturerBrandNames", "Manufacturer_ID", "dbo.Manufacturers");
            DropForeignKey("dbo.ManufacturerBrandNames", "BrandName_ID", "dbo.BrandNames");
            DropForeignKey("dbo.CountryManufacturers", "Country_ID", "dbo.Countries");
            DropForeignKey("dbo.CountryManufacturers", "Manufacturer_ID", "dbo.Manufacturers");
            DropForeignKey("dbo.GS1ExchangeTaskDressModel", "GS1ExchangeTask_ID", "dbo.GS1ExchangeTask");
            DropForeignKey("dbo.GS1ExchangeTaskDressModel", "DressModel_ID", "dbo.DressModels");
            // Only the indexes go here; the columns they cover stay until RepairOtherFurs2, which
            // still needs the DressModel_ID data.
            DropIndex("dbo.FurTypes", new[] { "DressModel_ID" });
            DropIndex("dbo.FurTypes", new[] { "DressModelTemplate_ID" });
            // The composite primary key on both ids keeps each template and fur pair unique, and
            // deleting a template or a fur type removes its link rows.
            CreateTable(
                "dbo.DressModelTemplates_OtherFurs",
                c => new
                    {
                        DressModelTemplateRefId = c.Int(nullable: false),
                        OtherFurRefId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.DressModelTemplateRefId, t.OtherFurRefId })
                .ForeignKey("dbo.DressModelTemplates", t => t.DressModelTemplateRefId, cascadeDelete: true)
                .ForeignKey("dbo.FurTypes", t => t.OtherFurRefId, cascadeDelete: true)
                .Index(t => t.DressModelTemplateRefId)
                .Index(t => t.OtherFurRefId);
            
            // Must run after CreateTable and before the source column is dropped; a FurTypes row
            // with ID 7 and DressModelTemplate_ID 3 becomes the link (3, 7), and rows without a
            // template are skipped.
            Sql("INSERT INTO DressModelTemplates_OtherFurs(OtherFurRefId, DressModelTemplateRefId) select ID, DressModelTemplate_ID from FurTypes where (DressModelTemplate_ID IS NOT NULL)");
            
            // Nullable string of at most 4000 characters; RepairOtherFurs2.Prepare writes fur
            // names into it.
            AddColumn("dbo.DressModels", "OtherFursSerialized", c => c.String(maxLength: 4000));
            AddForeignKey("dbo.ManufacturerBrandNames", "Manufacturer_ID", "dbo.Manufacturers", "ID", cascadeDelete: true);
            AddForeignKey("dbo.ManufacturerBrandNames", "BrandName_ID", "dbo.BrandNames", "ID", cascadeDelete: true);
            AddForeignKey("dbo.CountryManufacturers", "Country_ID", "dbo.Countries", "ID", cascadeDelete: true);
            AddForeignKey("dbo.CountryManufacturers", "Manufacturer_ID", "dbo.Manufacturers", "ID", cascadeDelete: true);
            AddForeignKey("dbo.GS1ExchangeTaskDressModel", "GS1ExchangeTask_ID", "dbo.GS1ExchangeTask", "ID", cascadeDelete: true);
            AddForeignKey("dbo.GS1ExchangeTaskDressModel", "DressModel_ID", "dbo.DressModels", "ID", cascadeDelete: true);
        }
        
        public override void Down()
        {
            // RepairOtherFurs2.Down is empty, so once it is reverted these two columns are absent,
            // and they are recreated here as nullable ints.
            AddColumn("dbo.FurTypes", "DressModelTemplate_ID", c => c.Int());
            AddColumn("dbo.FurTypes", "DressModel_ID", c => c.Int());
            DropForeignKey("dbo.GS1ExchangeTaskDressModel", "DressModel_ID", "dbo.DressModels");
            DropForeignKey("dbo.GS1ExchangeTaskDressModel", "GS1ExchangeTask_ID", "dbo.GS1ExchangeTask");
            DropForeignKey("dbo.CountryManufacturers", "Manufacturer_ID", "dbo.Manufacturers");
            DropForeignKey("dbo.CountryManufacturers", "Country_ID", "dbo.Countries");
            DropForeignKey("dbo.ManufacturerBrandNames", "BrandName_ID", "dbo.BrandNames");
            DropForeignKey("dbo.ManufacturerBrandNames", "Manufacturer_ID", "dbo.Manufacturers");
            // Foreign keys and indexes on the join table must go before DropTable, and the join
            // table's link rows are discarded along with it.
            DropForeignKey("dbo.DressModelTemplates_OtherFurs", "OtherFurRefId", "dbo.FurTypes");
            DropForeignKey("dbo.DressModelTemplates_OtherFurs", "DressModelTemplateRefId", "dbo.DressModelTemplates");
            DropIndex("dbo.DressModelTemplates_OtherFurs", new[] { "OtherFurRefId" });
            DropIndex("dbo.DressModelTemplates_OtherFurs", new[] { "DressModelTemplateRefId" });
            DropColumn("dbo.DressModels", "OtherFursSerialized");
            DropTable("dbo.DressModelTemplates_OtherFurs");
            CreateIndex("dbo.FurTypes", "DressModelTemplate_ID");
            CreateIndex("dbo.FurTypes", "DressModel_ID");
            // Re-added without cascadeDelete, so deleting a referenced row no longer removes the
            // rows that point to it.
            AddForeignKey("dbo.GS1ExchangeTaskDressModel", "DressModel_ID", "dbo.DressModels", "ID");
            AddForeignKey("dbo.GS1ExchangeTaskDressModel", "GS1ExchangeTask_ID", "dbo.GS1ExchangeTask", "ID");
            AddForeignKey("dbo.CountryManufacturers", "Manufacturer_ID", "dbo.Manufacturers", "ID");
            AddForeignKey("dbo.CountryManufacturers", "Country_ID", "dbo.Countries", "ID");
            AddForeignKey("dbo.ManufacturerBrandNames", "BrandName_ID", "dbo.BrandNames", "ID");
            AddForeignKey("dbo.ManufacturerBrandNames", "Manufacturer_ID", "dbo.Manufacturers", "ID");
            AddForeignKey("dbo.FurTypes", "DressModelTemplate_ID", "dbo.DressModelTemplates", "ID");
            AddForeignKey("dbo.FurTypes", "DressModel_ID", "dbo.DressModels", "ID");
        }
    }
}
