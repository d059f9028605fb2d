#pragma warning disable 1591

namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using MelleVia.KIZ.DB.Abstract;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialModel : DbMigration, ISimpleMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Contracts",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 200),
                        IsDefault = c.Boolean(),
                        ContractRequisitesJson = c.String(maxLength: 300),
                        PacketSizeGlobal = c.Int(nullable: false),
                        PacketSizeKG = c.Int(),
                        PacketSizeKM = c.Int(),
                        PacketSizeKMDL = c.Int(),
                        PacketSizeKMZ = c.Int(),
                        PacketSizeL = c.Int(),
                        PacketSizeLP = c.Int(),
                        PacketSizePlan = c.Int(nullable: false),
                        PacketSizePlanKG = c.Int(),
                        PacketSizePlanKM = c.Int(),
                        PacketSizePlanKMDL = c.Int(),
                        PacketSizePlanKMZ = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.LastPacketInfoBoxes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Ssccline = c.String(maxLength: 256),
                        IsLast = c.Int(nullable: false),
                        LastUseTime = c.DateTime(),
                        IsUsed = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.LastPacketInfoCodes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(),
                        Index = c.Int(nullable: false),
                        LabelId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.LastPacketInfoes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Gtin = c.String(maxLength: 200),
                        PackTypeName = c.String(maxLength: 4000),
                        LastPacketContractJson = c.String(maxLength: 4000),
                        LevelCodeJson = c.String(maxLength: 4000),
                        FullCodeJson = c.String(maxLength: 4000),
                        CisInfoJson = c.String(maxLength: 4000),
                        IsClosed = c.Boolean(),
                        SscclLevelJson = c.String(nullable: false, maxLength: 300),
                        OrganizationJson = c.String(maxLength: 4000),
                        OwnerOrganizationJson = c.String(maxLength: 4000),
                        ProdDate = c.String(maxLength: 4000),
                        ExpDate = c.String(maxLength: 4000),
                        Batch = c.String(maxLength: 4000),
                        CurNumber = c.Int(nullable: false),
                        Reserve = c.String(maxLength: 4000),
                        UserName = c.String(maxLength: 4000),
                        CheckCodes = c.Boolean(nullable: false),
                        UnconvertedHigherCodes = c.String(maxLength: 4000),
                        TransferTime = c.DateTime(),
                        LineCode = c.String(maxLength: 20),
                        CharacteristicsJson = c.String(maxLength: 4000),
                        NetWeight = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.RefBarCodeTypes",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Code = c.String(maxLength: 20),
                        Description = c.String(maxLength: 40),
                        FormatPrefix = c.String(maxLength: 24),
                        UseLabeling = c.Boolean(nullable: false),
                        GroupName = c.String(maxLength: 96),
                        TerminateDate = c.DateTime(),
                        EditDate = c.DateTime(),
                        CreateDate = c.DateTime(),
                        EditUser = c.String(maxLength: 4000),
                        UnitCode = c.String(maxLength: 4),
                        NumberOfCodes = c.Byte(nullable: false),
                        HigherNumberOfCodes = c.Byte(nullable: false),
                        HigherLowerLevelCode = c.Byte(nullable: false),
                        LowerNumberOfCodes = c.Byte(nullable: false),
                        Volume = c.Int(),
                        PhisicalVolume = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.Roles",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 100),
                        Description = c.String(maxLength: 80),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.TbMM_Barcode_Seria",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 50),
                        IsPermanent = c.Boolean(nullable: false),
                        StartValue = c.Int(nullable: false),
                        EndValue = c.Int(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.TbMM_Barcode_Seria");
            DropTable("dbo.Roles");
            DropTable("dbo.RefBarCodeTypes");
            DropTable("dbo.LastPacketInfoes");
            DropTable("dbo.LastPacketInfoCodes");
            DropTable("dbo.LastPacketInfoBoxes");
            DropTable("dbo.Contracts");
        }
    }
}

#pragma warning restore 1591
