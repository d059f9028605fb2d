namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class AddMoveDocuments : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.MoveDocuments",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CreationDate = c.DateTime(nullable: false),
                        Guid = c.Guid(nullable: false),
                        ChangeDate = c.DateTime(nullable: false),
                        Comment = c.String(maxLength: 4000),
                        MoveDocumentCreationState = c.DateTime(nullable: false),
                        State = c.Byte(nullable: false),
                        Receiver_ID = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.Organizations", t => t.Receiver_ID, cascadeDelete: true)
                .Index(t => t.Receiver_ID);
            
            CreateTable(
                "dbo.MovePositions",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        ScannedGTIN = c.Decimal(nullable: false, precision: 18, scale: 2),
                        GTIN = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Position = c.Int(),
                        Kiz_ID = c.Int(nullable: false),
                        MoveDocument_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.KIZEntities", t => t.Kiz_ID, cascadeDelete: true)
                .ForeignKey("dbo.MoveDocuments", t => t.MoveDocument_Id, cascadeDelete: true)
                .Index(t => t.Kiz_ID)
                .Index(t => t.MoveDocument_Id);
            
            AddColumn("dbo.MarcyroniaExchangeDocuments", "MoveDocument_Id", c => c.Int());
            AddColumn("dbo.Organizations", "IsGISMMember", c => c.Boolean(nullable: false));
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "MoveDocument_Id");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "MoveDocument_Id", "dbo.MoveDocuments", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.MoveDocuments", "Receiver_ID", "dbo.Organizations");
            DropForeignKey("dbo.MovePositions", "MoveDocument_Id", "dbo.MoveDocuments");
            DropForeignKey("dbo.MovePositions", "Kiz_ID", "dbo.KIZEntities");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "MoveDocument_Id", "dbo.MoveDocuments");
            DropIndex("dbo.MovePositions", new[] { "MoveDocument_Id" });
            DropIndex("dbo.MovePositions", new[] { "Kiz_ID" });
            DropIndex("dbo.MoveDocuments", new[] { "Receiver_ID" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "MoveDocument_Id" });
            DropColumn("dbo.Organizations", "IsGISMMember");
            DropColumn("dbo.MarcyroniaExchangeDocuments", "MoveDocument_Id");
            DropTable("dbo.MovePositions");
            DropTable("dbo.MoveDocuments");
        }
    }
}
