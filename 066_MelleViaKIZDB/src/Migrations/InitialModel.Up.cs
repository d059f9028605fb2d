/*
 * Creates the initial database schema in one Entity Framework migration: each CreateTable call in
 * Up defines a table with its identity or composite primary key, its foreign keys and its indexes.
 * When _noNeedInitialModel is true, Up returns before queuing any operation, so the database is
 * left unchanged. Lookup tables such as brands, manufacturers, countries, fur types, colors and
 * sizes are referenced by DressModelTemplates, which DressModels refer to. KIZEntities, Remains,
 * RemainMovements and MarkingItems then reference DressModels. The four two-column tables at the
 * end hold many-to-many links.
 */
using MelleVia.KIZ.DB.Abstract;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Annotations;
using System.Data.Entity.Migrations;
using System.Linq;

namespace MelleVia.KIZ.DB.Migrations
{
	using System;
	using System.CodeDom.Compiler;
	using System.Data.Entity.Migrations;
	using System.Data.Entity.Migrations.Infrastructure;
	using System.Resources;

	public sealed partial class InitialModel : DbMigration, ISimpleMigration
	{
		/// <summary>
		/// Only the schema is built here and no rows are inserted. Foreign keys in several tables
		/// point at tables created further down in this method; for example, DressModelTemplates
		/// references CollarTypes, Declarations and FurTypes before they appear.
		/// </summary>
		public override void Up()
		{
            // The flag is checked once, before any table is queued, so either all of the tables
            // below are created or none of them are.
            if (_noNeedInitialModel)
                return;
            
            // Name is capped at 250 characters and has a non-unique index, so duplicate brand
            // names are allowed. Default is a required bit.
            CreateTable(
				"dbo.BrandNames",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 250),
						Default = c.Boolean(nullable: false),
					})
				.PrimaryKey(t => t.ID)
				.Index(t => t.Name);
			
			// Same shape as BrandNames, but with a 200-character name limit.
			CreateTable(
				"dbo.Manufacturers",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 200),
						Default = c.Boolean(nullable: false),
					})
				.PrimaryKey(t => t.ID)
				.Index(t => t.Name);
			
			// Name and GS1Value each get their own non-unique index. Priority is nullable, so a
			// country may have no priority.
			CreateTable(
				"dbo.Countries",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 200),
						GS1Value = c.String(maxLength: 150),
						Priority = c.Int(),
					})
				.PrimaryKey(t => t.ID)
				.Index(t => t.GS1Value)
				.Index(t => t.Name);
			
			// Every reference column except MainFur_ID is nullable, so a template can exist
			// without a brand, country, size and so on, but it must name a main fur. MainFur_ID
			// cascades, so deleting a FurTypes row deletes the templates whose main fur it is. The
			// other foreign keys keep the default of no cascade, so deleting a referenced brand,
			// country or similar row fails while a template still points at it. FurTypes is
			// referenced twice, through FurType_ID and through MainFur_ID, and each foreign key
			// column gets its own index.
			CreateTable(
				"dbo.DressModelTemplates",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						ModelName = c.String(maxLength: 200),
                        Fur = c.Boolean(),
                        FullName = c.String(maxLength: 300),
                        DressType_Skifit_decor = c.Int(nullable: false),
                        BrandName_ID = c.Int(),
                        CollarType_ID = c.Int(),
                        Country_ID = c.Int(),
                        Declaration_ID = c.Int(),
                        FurType_ID = c.Int(),
                        LabelName_ID = c.Int(),
                        MainFur_ID = c.Int(nullable: false),
                        Manufacturer_ID = c.Int(),
                        SleeveType_ID = c.Int(),
                        DressType_ID = c.Int(),
                        Size_ID = c.Int(),
                    })
				.PrimaryKey(t => t.ID)
				.ForeignKey("dbo.BrandNames", t => t.BrandName_ID)
				.ForeignKey("dbo.CollarTypes", t => t.CollarType_ID)
				.ForeignKey("dbo.Countries", t => t.Country_ID)
				.ForeignKey("dbo.Declarations", t => t.Declaration_ID)
				.ForeignKey("dbo.FurTypes", t => t.FurType_ID)
				.ForeignKey("dbo.LabelNames", t => t.LabelName_ID)
				.ForeignKey("dbo.FurTypes", t => t.MainFur_ID, cascadeDelete: true)
				.ForeignKey("dbo.Manufacturers", t => t.Manufacturer_ID)
				.ForeignKey("dbo.SleeveTypes", t => t.SleeveType_ID)
				.ForeignKey("dbo.DressTypes", t => t.DressType_ID)
				.ForeignKey("dbo.Sizes", t => t.Size_ID)
				.Index(t => t.ModelName)
				.Index(t => t.FullName)
				.Index(t => t.BrandName_ID)
				.Index(t => t.CollarType_ID)
				.Index(t => t.Country_ID)
				.Index(t => t.Declaration_ID)
				.Index(t => t.FurType_ID)
				.Index(t => t.LabelName_ID)
				.Index(t => t.MainFur_ID)
				.Index(t => t.Manufacturer_ID)
				.Index(t => t.SleeveType_ID)
				.Index(t => t.DressType_ID)
				.Index(t => t.Size_ID);

			// CollarTypes and SleeveTypes share this layout: a 100-character name and an
			// 80-character GS1Value, each with its own index.
			CreateTable(
				"dbo.CollarTypes",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 100),
						GS1Value = c.String(maxLength: 80),
					})
				.PrimaryKey(t => t.ID)
				.Index(t => t.GS1Value)
				.Index(t => t.Name);
			
			// Number is required, while Date is nullable. Only Name is indexed.
			CreateTable(
				"dbo.Declarations",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 256),
						Number = c.Int(nullable: false),
						Date = c.DateTime(),
						Default = c.Boolean(nullable: false),
					})
				.PrimaryKey(t => t.ID)
				.Index(t => t.Name);
			
			// ModelCode is the only required string and is limited to 300 characters, while most
			// other text columns allow 4000. GTIN is indexed and limited to 20 characters. The
			// link to DressModelTemplates is optional and has no cascade, so a template cannot be
			// deleted while models still reference it.
			CreateTable(
				"dbo.DressModels",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						ModelName = c.String(maxLength: 200),
						TNVEDCode = c.String(maxLength: 4000),
						FurList = c.String(maxLength: 4000),
						FurColorList = c.String(maxLength: 4000),
						HeightClass = c.String(maxLength: 4000),
						FrontMaterial = c.String(maxLength: 4000),
						Net_body = c.Boolean(),
						ModelCode = c.String(nullable: false, maxLength: 300),
						BackMaterial = c.String(maxLength: 4000),
						LiningMaterial = c.String(maxLength: 4000),
						InsulationMaterial = c.String(maxLength: 4000),
						AddMaterials = c.String(maxLength: 4000),
						AddMaterials_GTIN = c.String(maxLength: 4000),
						DressType_Warm_semiated = c.Int(nullable: false),
						SizeList = c.String(maxLength: 4000),
						Full_TNVEDCode = c.String(maxLength: 4000),
						Kitted = c.Boolean(nullable: false),
						ModelPostfix = c.String(maxLength: 4000),
						AddDate = c.DateTime(),
						GTIN = c.String(maxLength: 20),
						Description = c.String(maxLength: 4000),
						DressModelTemplate_ID = c.Int(),
					})
				.PrimaryKey(t => t.ID)
				.ForeignKey("dbo.DressModelTemplates", t => t.DressModelTemplate_ID)
				.Index(t => t.GTIN)
				.Index(t => t.DressModelTemplate_ID);

            // Owner_ID points at Remains and DressModel_ID at DressModels; both are optional and
            // neither cascades. Marked, Printed, Packed and EatTagOnMLK are required byte columns
            // holding values from 0 to 255, not bits. Serial is capped at 40 characters and Crypto
            // at 24.
            CreateTable(
                "dbo.KIZEntities",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
					GTIN = c.String(maxLength: 20),
					Serial = c.String(maxLength: 40),
					Crypto = c.String(maxLength: 24),
					EatTag = c.Boolean(nullable: false),
					PackInfo = c.String(maxLength: 96),
					BornDate = c.DateTime(),
					ProduceDate = c.DateTime(),
					AddDate = c.DateTime(),
					BarCode = c.String(maxLength: 4000),
					SourceOfInfo = c.String(maxLength: 4),
					Marked = c.Byte(nullable: false),
					Printed = c.Byte(nullable: false),
					Packed = c.Byte(nullable: false),
					EatTagOnMLK = c.Byte(nullable: false),
					Owner_ID = c.Int(),
					DressModel_ID = c.Int(),
                })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Remains", t => t.Owner_ID)
                .ForeignKey("dbo.DressModels", t => t.DressModel_ID)
                .Index(t => t.Owner_ID)
                .Index(t => t.DressModel_ID);
            
            // The unique index IX_DressModelAndStore allows at most one row for each pair of model
            // and store. Because StoreId is nullable, and SQL Server treats nulls as equal in a
            // unique index, a model can also have only one row without a store. Deleting a
            // DressModels row deletes its rows here, but a store that still has rows here cannot
            // be deleted.
            CreateTable(
                "dbo.Remains",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
                    DressModelId = c.Int(nullable: false),
					UnmarkedCount = c.Int(nullable: false),
					MarkedCount = c.Int(nullable: false),
					StoreId = c.Int(),
				})
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.DressModels", t => t.DressModelId, cascadeDelete: true)
                .ForeignKey("dbo.Stores", t => t.StoreId)
                .Index(t => new {t.DressModelId, t.StoreId}, unique : true, name: "IX_DressModelAndStore")
				.Index(t => t.UnmarkedCount);
			
			// Holds only an identity ID and an unindexed name of up to 4000 characters.
			CreateTable(
				"dbo.Stores",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 4000),
					})
				.PrimaryKey(t => t.ID);
			
			// TNVED_ID is required and cascades, so deleting a TNVEDs row also deletes its fur
			// types, and the cascades on those fur types then apply in turn. DressModelTemplate_ID
			// is an optional link back to templates and does not cascade.
			CreateTable(
				"dbo.FurTypes",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 50),
						Decorative = c.Boolean(nullable: false),
						TNVED_ID = c.Int(nullable: false),
						DressModelTemplate_ID = c.Int(),
                    })
				.PrimaryKey(t => t.ID)
				.ForeignKey("dbo.TNVEDs", t => t.TNVED_ID, cascadeDelete: true)
				.ForeignKey("dbo.DressModelTemplates", t => t.DressModelTemplate_ID)
				.Index(t => t.Name)
				.Index(t => t.TNVED_ID)
				.Index(t => t.DressModelTemplate_ID);
			
			// Colors are tied to fur types only through the ColorFurTypes link table below.
			CreateTable(
				"dbo.Colors",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 50),
						Default = c.Boolean(nullable: false),
					})
				.PrimaryKey(t => t.ID)
				.Index(t => t.Name);
			
			// Has no index besides the primary key. GS1Value is limited to 10 characters.
			CreateTable(
				"dbo.TNVEDs",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						FurFromPrim = c.String(maxLength: 100),
						FurFromVar = c.String(maxLength: 100),
						GS1Value = c.String(maxLength: 10),
					})
				.PrimaryKey(t => t.ID);
			
			// Each movement must name a dress model, and deleting that model deletes its
			// movements. The links to a KIZ, a remain and a store are optional and do not cascade,
			// so they block deletion of the referenced row. Type is stored as a plain int.
			CreateTable(
				"dbo.RemainMovements",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						BirthDate = c.DateTime(nullable: false),
						Type = c.Int(nullable: false),
						OperationData = c.String(maxLength: 4000),
						DressModel_ID = c.Int(nullable: false),
						KIZ_ID = c.Int(),
						Remain_ID = c.Int(),
						Store_ID = c.Int(),
					})
				.PrimaryKey(t => t.ID)
				.ForeignKey("dbo.DressModels", t => t.DressModel_ID, cascadeDelete: true)
				.ForeignKey("dbo.KIZEntities", t => t.KIZ_ID)
				.ForeignKey("dbo.Remains", t => t.Remain_ID)
				.ForeignKey("dbo.Stores", t => t.Store_ID)
				.Index(t => t.DressModel_ID)
				.Index(t => t.KIZ_ID)
				.Index(t => t.Remain_ID)
				.Index(t => t.Store_ID);
			
			// Stores only a file name. The optional template link does not cascade.
			CreateTable(
				"dbo.Images",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						FileName = c.String(maxLength: 4000),
						DressModelTemplate_ID = c.Int(),
					})
				.PrimaryKey(t => t.ID)
				.ForeignKey("dbo.DressModelTemplates", t => t.DressModelTemplate_ID)
				.Index(t => t.DressModelTemplate_ID);
			
			// Has the same layout as BrandNames: a 300-character indexed name and a required
			// Default bit.
			CreateTable(
				"dbo.LabelNames",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 300),
						Default = c.Boolean(nullable: false),
					})
				.PrimaryKey(t => t.ID)
				.Index(t => t.Name);
			
			// Like CollarTypes, both columns are indexed.
			CreateTable(
				"dbo.SleeveTypes",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 100),
						GS1Value = c.String(maxLength: 80),
					})
				.PrimaryKey(t => t.ID)
				.Index(t => t.GS1Value)
				.Index(t => t.Name);
			
			// Has a 50-character name, no index on it and no Default column.
			CreateTable(
				"dbo.DressTypes",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						Name = c.String(maxLength: 50),
					})
				.PrimaryKey(t => t.ID);
			
			// A session holds only its required creation timestamp; its items are stored in
			// MarkingItems.
			CreateTable(
				"dbo.MarkingSessions",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						BirthDate = c.DateTime(nullable: false),
					})
				.PrimaryKey(t => t.ID);
			
			// All three references are optional and none of them cascade, so a session, model or
			// KIZ that has marking items cannot be deleted until those items are removed.
			CreateTable(
				"dbo.MarkingItems",
				c => new
					{
						ID = c.Int(nullable: false, identity: true),
						DressModel_ID = c.Int(),
						KIZEntity_ID = c.Int(),
						MarkingSession_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.DressModels", t => t.DressModel_ID)
                .ForeignKey("dbo.KIZEntities", t => t.KIZEntity_ID)
                .ForeignKey("dbo.MarkingSessions", t => t.MarkingSession_ID)
                .Index(t => t.DressModel_ID)
                .Index(t => t.KIZEntity_ID)
                .Index(t => t.MarkingSession_ID);
            
            // Names are limited to 20 characters. Decorative is a required bit, and FactorIncluded
            // is a required byte rather than a bit.
            CreateTable(
                "dbo.Sizes",
                c => new
                {
                    ID = c.Int(nullable: false, identity: true),
                    Name = c.String(maxLength: 20),
					Decorative = c.Boolean(nullable: false),
					FactorIncluded = c.Byte(nullable: false),
                })
                .PrimaryKey(t => t.ID)
                .Index(t => t.Name);
			
			// The composite primary key forbids storing the same manufacturer and brand pair
			// twice. Both keys cascade, so deleting either side removes its link rows without
			// touching the other side.
			CreateTable(
				"dbo.ManufacturerBrandNames",
				c => new
					{
						Manufacturer_ID = c.Int(nullable: false),
						BrandName_ID = c.Int(nullable: false),
					})
				.PrimaryKey(t => new { t.Manufacturer_ID, t.BrandName_ID })
				.ForeignKey("dbo.Manufacturers", t => t.Manufacturer_ID, cascadeDelete: true)
				.ForeignKey("dbo.BrandNames", t => t.BrandName_ID, cascadeDelete: true)
				.Index(t => t.Manufacturer_ID)
				.Index(t => t.BrandName_ID);
			
			// Uses the same composite-key, cascade-on-both-sides pattern to link countries to
			// manufacturers.
			CreateTable(
				"dbo.CountryManufacturers",
				c => new
					{
						Country_ID = c.Int(nullable: false),
						Manufacturer_ID = c.Int(nullable: false),
					})
				.PrimaryKey(t => new { t.Country_ID, t.Manufacturer_ID })
				.ForeignKey("dbo.Countries", t => t.Country_ID, cascadeDelete: true)
				.ForeignKey("dbo.Manufacturers", t => t.Manufacturer_ID, cascadeDelete: true)
				.Index(t => t.Country_ID)
				.Index(t => t.Manufacturer_ID);
			
			// Uses the same pattern to link colors to fur types.
			CreateTable(
				"dbo.ColorFurTypes",
				c => new
					{
						Color_ID = c.Int(nullable: false),
						FurType_ID = c.Int(nullable: false),
					})
				.PrimaryKey(t => new { t.Color_ID, t.FurType_ID })
				.ForeignKey("dbo.Colors", t => t.Color_ID, cascadeDelete: true)
				.ForeignKey("dbo.FurTypes", t => t.FurType_ID, cascadeDelete: true)
				.Index(t => t.Color_ID)
				.Index(t => t.FurType_ID);
			
			// Uses the same pattern; deleting a dress model or a fur type drops only its link rows
			// here.
			CreateTable(
				"dbo.FurTypeDressModels",
				c => new
					{
						FurType_ID = c.Int(nullable: false),
						DressModel_ID = c.Int(nullable: false),
					})
				.PrimaryKey(t => new { t.FurType_ID, t.DressModel_ID })
				.ForeignKey("dbo.FurTypes", t => t.FurType_ID, cascadeDelete: true)
				.ForeignKey("dbo.DressModels", t => t.DressModel_ID, cascadeDelete: true)
				.Index(t => t.FurType_ID)
				.Index(t => t.DressModel_ID);
			
		}
	}
}
