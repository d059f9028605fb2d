using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using MelleVia.KIZ.DB.Abstract;
namespace MelleVia.KIZ.DB.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialModel : DbMigration, ISimpleMigration, IMigration, IMigrationMetadata
    {
        public override void Up()
        {
            this.CreateTable(
                "dbo.Logs",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ModificationTime = c.DateTime(nullable: false),
                        MainEntityType = c.Int(nullable: false),
                        PrimaryEntityID = c.Int(),
                        DataStatementCode = c.String(),
                        DataStatementParams = c.String(),
                        AffectedEntityType = c.Int(),
                        UserName = c.String(maxLength: 300),
                        AffectedEntityID = c.Int(),
                        AffectedForeignKeyID = c.Int(),
                        DependedAffectedEntityType = c.Int(),
                        DependedAffectedEntityID = c.Int(),
                    })
                .PrimaryKey(t => t.ID);
            
            this.CreateTable(
                "dbo.LogMessages",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Message = c.String(nullable: false, maxLength: 100),
                        Description = c.String(maxLength: 80),
                        Order = c.Int(),
                    })
                .PrimaryKey(t => t.ID);
            
            this.CreateTable(
                "dbo.Settings",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        SettingName = c.String(nullable: false, maxLength: 50),
                        SettingValue = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            this.CreateTable(
                "dbo.UsersState",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        EntityType = c.Int(nullable: false),
                        ModificationDate = c.DateTime(nullable: false),
                        ModifiedQuantity = c.Int(nullable: false),
                        ResidualQuantity = c.Int(nullable: false),
                        MarkingQuantity = c.Int(nullable: false),
                        WmsInstanceTag = c.String(maxLength: 4000),
                        FurTypeID = c.Int(),
                        ColorID = c.Int(),
                        SpecificationID = c.Int(),
                        SheetSize = c.Int(),
                        MaterialType = c.String(nullable: false, maxLength: 300),
                        NonStandard = c.Boolean(nullable: false),
                        FurTypeMark = c.String(maxLength: 20),
                        IsFinished = c.Boolean(nullable: false),
                        ExpectedSpecifications = c.String(maxLength: 4000),
                        LatestSpecificationID = c.Int(nullable: false),
                        NextSpecificationID = c.Int(),
                        ModifiedSize = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            this.CreateTable(
                "dbo.GroupNodes",
                c => new
                    {
                        RootSubgroup_ID = c.Int(nullable: false),
                        ChildSubgroup_ID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.RootSubgroup_ID, t.ChildSubgroup_ID })
                .ForeignKey("dbo.UsersState", t => t.RootSubgroup_ID, cascadeDelete: false)
                .ForeignKey("dbo.UsersState", t => t.ChildSubgroup_ID, cascadeDelete: false)
                .Index(t => t.RootSubgroup_ID)
                .Index(t => t.ChildSubgroup_ID);
            
            CreateTable(
                "dbo.Colors",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 100),
                        Code = c.String(maxLength: 100),
                        DefaultMark = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.Templates",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        TemplateContent = c.String(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.DocumentTypes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        TemplateID = c.Int(nullable: false),
                        EntityType = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.Templates", t => t.TemplateID, cascadeDelete: false)
                .Index(t => t.TemplateID);
            
            CreateTable(
                "dbo.Documents",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        DocType = c.Int(nullable: false),
                        EntityType = c.Int(nullable: false),
                        DocDate = c.DateTime(nullable: false),
                        DocNumber = c.Int(nullable: false),
                        EntityId = c.Int(nullable: false),
                        UserState_ID = c.Int(nullable: false),
                        UserID = c.Int(nullable: false),
                        Comment = c.String(maxLength: 4000),
                        Month = c.Int(nullable: false),
                        Year = c.Int(nullable: false),
                        Quartal = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.UsersState", t => t.UserState_ID, cascadeDelete: false)
                .Index(t => t.UserState_ID);
            
            CreateTable(
                "dbo.Equipments",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        EquipmentType = c.Int(nullable: false),
                        ModificationDate = c.DateTime(nullable: false),
                        ModifiedQuantity = c.Int(nullable: false),
                        WmsInstanceTag = c.String(maxLength: 4000),
                        State = c.Int(nullable: false),
                        RepaireDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.FrameParameters",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ModificationDate = c.DateTime(nullable: false),
                        ModifiedQuantity = c.Int(nullable: false),
                        WmsInstanceTag = c.String(maxLength: 4000),
                        FrameWidth = c.Int(nullable: false),
                        FrameHeight = c.Int(nullable: false),
                        SegmentShift = c.Int(nullable: false),
                        SegmentWidth = c.Int(nullable: false),
                        State = c.Int(nullable: false),
                        RepaireDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.FurTypes",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Mark = c.String(maxLength: 20),
                        Description = c.String(maxLength: 4000),
                        ParentType_ID = c.Int(),
                    })
                .PrimaryKey(t => t.ID)
                .ForeignKey("dbo.FurTypes", t => t.ParentType_ID)
                .Index(t => t.ParentType_ID);
            
            CreateTable(
                "dbo.MarkingSpecifications",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ModificationDate = c.DateTime(nullable: false),
                        RangeLower = c.Int(nullable: false),
                        RangeUpper = c.Int(nullable: false),
                        FurTypeID = c.Int(nullable: false),
                        IsInUse = c.Boolean(nullable: false),
                        SmartCode = c.String(maxLength: 4000),
                        Division = c.Byte(nullable: false),
                        ShiftA = c.Int(nullable: false),
                        RepeatA = c.Int(nullable: false),
                        ShiftB = c.Int(nullable: false),
                        RepeatB = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.QuarantineZones",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ModificationDate = c.DateTime(nullable: false),
                        ModifiedQuantity = c.Int(nullable: false),
                        WmsInstanceTag = c.String(maxLength: 4000),
                        LayerPlaceCount = c.Int(nullable: false),
                        PackPlaceCount = c.Int(nullable: false),
                        PackPlaceCountInRow = c.Int(nullable: false),
                        LayerPlaceCountInColumn = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.Workers",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        ModificationDate = c.DateTime(nullable: false),
                        ModifiedQuantity = c.Int(nullable: false),
                        WmsInstanceTag = c.String(maxLength: 4000),
                        Name = c.String(nullable: false, maxLength: 100),
                        Patr = c.String(maxLength: 80),
                        IsActive = c.Boolean(nullable: false),
                        Password = c.String(nullable: false, maxLength: 10),
                    })
                .PrimaryKey(t => t.ID);
            
            CreateTable(
                "dbo.ColorFurTypes",
                c => new
                    {
                        Color_ID = c.Int(nullable: false),
                        FurType_ID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => new { t.Color_ID, t.FurType_ID })
                .ForeignKey("dbo.Colors", t => t.Color_ID, cascadeDelete: false)
                .ForeignKey("dbo.FurTypes", t => t.FurType_ID, cascadeDelete: false)
                .Index(t => t.Color_ID)
                .Index(t => t.FurType_ID);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.FurTypes", "ParentType_ID", "dbo.FurTypes");
            DropForeignKey("dbo.Documents", "UserState_ID", "dbo.UsersState");
            DropForeignKey("dbo.DocumentTypes", "TemplateID", "dbo.Templates");
            DropForeignKey("dbo.ColorFurTypes", "FurType_ID", "dbo.FurTypes");
            DropForeignKey("dbo.ColorFurTypes", "Color_ID", "dbo.Colors");
            DropIndex("dbo.FurTypes", new[] { "ParentType_ID" });
            DropIndex("dbo.Documents", new[] { "UserState_ID" });
            DropIndex("dbo.DocumentTypes", new[] { "TemplateID" });
            DropIndex("dbo.ColorFurTypes", new[] { "FurType_ID" });
            DropIndex("dbo.ColorFurTypes", new[] { "Color_ID" });
            DropTable("dbo.ColorFurTypes");
            DropTable("dbo.Workers");
            DropTable("dbo.QuarantineZones");
            DropTable("dbo.MarkingSpecifications");
            DropTable("dbo.FurTypes");
            DropTable("dbo.FrameParameters");
            DropTable("dbo.Equipments");
            DropTable("dbo.Documents");
            DropTable("dbo.DocumentTypes");
            DropTable("dbo.Templates");
            DropTable("dbo.Colors");
            this.DropForeignKey("dbo.GroupNodes", "ChildSubgroup_ID", "dbo.UsersState");
            this.DropForeignKey("dbo.GroupNodes", "RootSubgroup_ID", "dbo.UsersState");
            this.DropIndex("dbo.GroupNodes", new[] { "ChildSubgroup_ID" });
            this.DropIndex("dbo.GroupNodes", new[] { "RootSubgroup_ID" });
            this.DropTable("dbo.GroupNodes");
            this.DropTable("dbo.UsersState");
            this.DropTable("dbo.Settings");
            this.DropTable("dbo.LogMessages");
            this.DropTable("dbo.Logs");
        }
    }
}
