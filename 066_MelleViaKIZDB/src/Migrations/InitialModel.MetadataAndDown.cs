    /*
     * Supplies the Entity Framework 6 metadata and the rollback step for the migration that
     * creates the whole schema, plus two hooks for an ISimpleMigration runner. The metadata lets
     * EF identify the migration and compare its stored model with the current one. Down removes
     * every foreign key first, then the indexes, then all 25 tables. Prepare only sets a static
     * flag that persists for the process, and OnFinish does nothing.
     */
    namespace MelleVia.KIZ.DB.Migrations
    {
        using MelleVia.KIZ.DB.Abstract;
using Alnotor.Core;
        using System.Data.Entity.Migrations;
        using System.Data.Entity.Migrations.Infrastructure;
        using System.Resources;
        
        public sealed partial class InitialModel : DbMigration, ISimpleMigration, IMigrationMetadata
        {
            /// <summary>
            /// Looks up the resources embedded for this class by its type, so Target fails at run
            /// time if the generated resource file is not compiled into the same assembly.
            /// </summary>
            private readonly ResourceManager Resources = new ResourceManager(typeof(InitialModel));

            /// <summary>
            /// EF records this Id in its migration history table and orders migrations by its
            /// leading digits, so it must stay unchanged once any database has applied it.
            /// </summary>
            string IMigrationMetadata.Id
            {
                get { return "201607261057292_InitialModel"; }
            }

            /// <summary>
            /// No snapshot of the model before this migration is supplied; EF works from Target
            /// alone.
            /// </summary>
            string IMigrationMetadata.Source
            {
                get { return null; }
            }

            /// <summary>
            /// Returns the compressed model snapshot stored under the key "Target". EF compares it
            /// with the current code model to decide whether changes are still pending, so it must
            /// be regenerated together with the migration.
            /// </summary>
            string IMigrationMetadata.Target
            {
                get { return Resources.GetString("Target"); }
            }

            /// <summary>
            /// Removes all 34 foreign keys, 50 indexes and 25 tables. A table added to the schema
            /// needs its constraints, indexes and table dropped in the matching phase here.
            /// </summary>
            public override void Down()
            {
                // Foreign keys go first because SQL Server will not drop a table that another
                // table still references. Some references form cycles: DressModelTemplates points
                // to FurTypes through MainFur_ID and FurType_ID, while FurTypes points back
                // through DressModelTemplate_ID. No order of DropTable calls alone could remove
                // those tables, so the constraints must be gone before any table is dropped.
                DropForeignKey("dbo.DressModelTemplates", "Size_ID", "dbo.Sizes");
                DropForeignKey("dbo.MarkingItems", "MarkingSession_ID", "dbo.MarkingSessions");
                DropForeignKey("dbo.MarkingItems", "KIZEntity_ID", "dbo.KIZEntities");
                DropForeignKey("dbo.MarkingItems", "DressModel_ID", "dbo.DressModels");
                DropForeignKey("dbo.DressModelTemplates", "DressType_ID", "dbo.DressTypes");
                DropForeignKey("dbo.DressModelTemplates", "SleeveType_ID", "dbo.SleeveTypes");
                DropForeignKey("dbo.FurTypes", "DressModelTemplate_ID", "dbo.DressModelTemplates");
                DropForeignKey("dbo.DressModelTemplates", "Manufacturer_ID", "dbo.Manufacturers");
                DropForeignKey("dbo.DressModelTemplates", "MainFur_ID", "dbo.FurTypes");
                DropForeignKey("dbo.DressModelTemplates", "LabelName_ID", "dbo.LabelNames");
                DropForeignKey("dbo.Images", "DressModelTemplate_ID", "dbo.DressModelTemplates");
                DropForeignKey("dbo.RemainMovements", "Store_ID", "dbo.Stores");
                DropForeignKey("dbo.RemainMovements", "Remain_ID", "dbo.Remains");
                DropForeignKey("dbo.RemainMovements", "KIZ_ID", "dbo.KIZEntities");
                DropForeignKey("dbo.RemainMovements", "DressModel_ID", "dbo.DressModels");
                DropForeignKey("dbo.DressModelTemplates", "FurType_ID", "dbo.FurTypes");
                DropForeignKey("dbo.FurTypeDressModels", "DressModel_ID", "dbo.DressModels");
                DropForeignKey("dbo.FurTypeDressModels", "FurType_ID", "dbo.FurTypes");
                DropForeignKey("dbo.FurTypes", "TNVED_ID", "dbo.TNVEDs");
                DropForeignKey("dbo.ColorFurTypes", "FurType_ID", "dbo.FurTypes");
                DropForeignKey("dbo.ColorFurTypes", "Color_ID", "dbo.Colors");
                DropForeignKey("dbo.KIZEntities", "DressModel_ID", "dbo.DressModels");
                DropForeignKey("dbo.Remains", "StoreId", "dbo.Stores");
                DropForeignKey("dbo.KIZEntities", "Owner_ID", "dbo.Remains");
                DropForeignKey("dbo.Remains", "DressModelId", "dbo.DressModels");
                DropForeignKey("dbo.DressModels", "DressModelTemplate_ID", "dbo.DressModelTemplates");
                DropForeignKey("dbo.DressModelTemplates", "Declaration_ID", "dbo.Declarations");
                DropForeignKey("dbo.DressModelTemplates", "Country_ID", "dbo.Countries");
                DropForeignKey("dbo.DressModelTemplates", "CollarType_ID", "dbo.CollarTypes");
                DropForeignKey("dbo.DressModelTemplates", "BrandName_ID", "dbo.BrandNames");
                DropForeignKey("dbo.CountryManufacturers", "Manufacturer_ID", "dbo.Manufacturers");
                DropForeignKey("dbo.CountryManufacturers", "Country_ID", "dbo.Countries");
                DropForeignKey("dbo.ManufacturerBrandNames", "BrandName_ID", "dbo.BrandNames");
                DropForeignKey("dbo.ManufacturerBrandNames", "Manufacturer_ID", "dbo.Manufacturers");
                // Each column array is resolved to EF's default index name for those columns, so
                // it must list the same columns the index was created with or the drop will not
                // find it.
                DropIndex("dbo.FurTypeDressModels", new[] { "DressModel_ID" });
                DropIndex("dbo.FurTypeDressModels", new[] { "FurType_ID" });
                DropIndex("dbo.ColorFurTypes", new[] { "FurType_ID" });
                DropIndex("dbo.ColorFurTypes", new[] { "Color_ID" });
                DropIndex("dbo.CountryManufacturers", new[] { "Manufacturer_ID" });
                DropIndex("dbo.CountryManufacturers", new[] { "Country_ID" });
                DropIndex("dbo.ManufacturerBrandNames", new[] { "BrandName_ID" });
                DropIndex("dbo.ManufacturerBrandNames", new[] { "Manufacturer_ID" });
                DropIndex("dbo.Sizes", new[] { "Name" });
                DropIndex("dbo.MarkingItems", new[] { "MarkingSession_ID" });
                DropIndex("dbo.MarkingItems", new[] { "KIZEntity_ID" });
                DropIndex("dbo.MarkingItems", new[] { "DressModel_ID" });
                DropIndex("dbo.SleeveTypes", new[] { "Name" });
                DropIndex("dbo.SleeveTypes", new[] { "GS1Value" });
                DropIndex("dbo.LabelNames", new[] { "Name" });
                DropIndex("dbo.Images", new[] { "DressModelTemplate_ID" });
                DropIndex("dbo.RemainMovements", new[] { "Store_ID" });
                DropIndex("dbo.RemainMovements", new[] { "Remain_ID" });
                DropIndex("dbo.RemainMovements", new[] { "KIZ_ID" });
                DropIndex("dbo.RemainMovements", new[] { "DressModel_ID" });
                DropIndex("dbo.Colors", new[] { "Name" });
                DropIndex("dbo.FurTypes", new[] { "DressModelTemplate_ID" });
                DropIndex("dbo.FurTypes", new[] { "TNVED_ID" });
                DropIndex("dbo.FurTypes", new[] { "Name" });
                DropIndex("dbo.Remains", new[] { "UnmarkedCount" });
                // This index was created under an explicit name, so it is dropped by that name
                // rather than by a column list.
                DropIndex("dbo.Remains", "IX_DressModelAndStore");
                DropIndex("dbo.KIZEntities", new[] { "DressModel_ID" });
                DropIndex("dbo.KIZEntities", new[] { "Owner_ID" });
                DropIndex("dbo.DressModels", new[] { "DressModelTemplate_ID" });
                DropIndex("dbo.DressModels", new[] { "GTIN" });
                DropIndex("dbo.Declarations", new[] { "Name" });
                DropIndex("dbo.CollarTypes", new[] { "Name" });
                DropIndex("dbo.CollarTypes", new[] { "GS1Value" });
                DropIndex("dbo.DressModelTemplates", new[] { "Size_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "DressType_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "SleeveType_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "Manufacturer_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "MainFur_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "LabelName_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "FurType_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "Declaration_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "Country_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "CollarType_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "BrandName_ID" });
                DropIndex("dbo.DressModelTemplates", new[] { "FullName" });
                DropIndex("dbo.DressModelTemplates", new[] { "ModelName" });
                DropIndex("dbo.Countries", new[] { "Name" });
                DropIndex("dbo.Countries", new[] { "GS1Value" });
                DropIndex("dbo.Manufacturers", new[] { "Name" });
                DropIndex("dbo.BrandNames", new[] { "Name" });
                // The many-to-many join tables are dropped first, then the rest. With every
                // foreign key already removed, the order among the remaining tables no longer
                // depends on references.
                DropTable("dbo.FurTypeDressModels");
                DropTable("dbo.ColorFurTypes");
                DropTable("dbo.CountryManufacturers");
                DropTable("dbo.ManufacturerBrandNames");
                DropTable("dbo.Sizes");
                DropTable("dbo.MarkingItems");
                DropTable("dbo.MarkingSessions");
                DropTable("dbo.DressTypes");
                DropTable("dbo.SleeveTypes");
                DropTable("dbo.LabelNames");
                DropTable("dbo.Images");
                DropTable("dbo.RemainMovements");
                DropTable("dbo.TNVEDs");
                DropTable("dbo.Colors");
                DropTable("dbo.FurTypes");
                DropTable("dbo.Stores");
                DropTable("dbo.Remains");
                DropTable("dbo.KIZEntities");
                DropTable("dbo.DressModels");
                DropTable("dbo.Declarations");
                DropTable("dbo.CollarTypes");
                DropTable("dbo.DressModelTemplates");
                DropTable("dbo.Countries");
                DropTable("dbo.Manufacturers");
                DropTable("dbo.BrandNames");
            }
            
            #region ISimpleMigration

            /// <summary>
            /// Because the field is static, every instance and every later migration run in the
            /// same process sees the value. Nothing shown resets it, so once Prepare sets it to
            /// true it stays true for the life of the process.
            /// </summary>
            private static bool _noNeedInitialModel = false;

            /// <summary>
            /// Ignores the log and only raises the shared flag, so calling it more than once has
            /// the same effect as calling it once.
            /// </summary>
            public void Prepare( ILog log )
            {
                _noNeedInitialModel = true;
            }

            /// <summary>
            /// Leaves the log unused and performs no work after the migration completes.
            /// </summary>
            public void OnFinish(ILog log)
            {            
            }

            #endregion
        }
    }
