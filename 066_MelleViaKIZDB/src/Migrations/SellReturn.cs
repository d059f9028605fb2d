namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class SellReturn : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SellReturn));
        
        string IMigrationMetadata.Id
        {
            get { return "201612121050237_SellReturn"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments");
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "SalesReturnDocument_Id" });
            CreateTable(
                "dbo.SignDetails",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        Timestamp = c.DateTime(nullable: false),
                        DocID = c.Guid(),
                        IsOvercode = c.Boolean(nullable: false),
                        EndDateTimestamp = c.DateTime(),
                        _IsApplyToDocument = c.Boolean(nullable: false),
                        Parent_Id = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.SalesReturnDocuments", t => t.Parent_Id, cascadeDelete: true)
                .Index(t => t.Parent_Id);
            
            CreateTable(
                "dbo.ReturnSigns",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        StartDateTimestamp = c.DateTime(nullable: false),
                        Timestamp = c.DateTime(nullable: false),
                        Data = c.String(maxLength: 4000),
                        DocID = c.Guid(),
                        IsOvercode = c.Boolean(nullable: false),
                        EndDateTimestamp = c.DateTime(),
                        _IsApplyToDocument = c.Boolean(nullable: false),
                        Parent_Id = c.Int(),
                        PreviousDocumentKey = c.Int(nullable: false),
                        NextDocumentKey = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.RejectMarkedKizDocuments", t => t.NextDocumentKey)
                .ForeignKey("dbo.SalesReturnDocuments", t => t.Parent_Id, cascadeDelete: true)
                .ForeignKey("dbo.RejectMarkedKizDocuments", t => t.PreviousDocumentKey)
                .Index(t => t.NextDocumentKey)
                .Index(t => t.Parent_Id)
                .Index(t => t.PreviousDocumentKey);
            
            AddColumn("dbo.MarcyroniaExchangeDocuments", "SignDetail_Id", c => c.Int());
            AddColumn("dbo.MarcyroniaExchangeDocuments", "ReturnSigns_Id", c => c.Int());
            AddColumn("dbo.MarkingSessions", "SalesReturnDocument_Id", c => c.Int());
            AddColumn("dbo.MarkingSessions", "PreviousDocumentKey", c => c.Int());
            AddColumn("dbo.MarkingSessions", "NextDocumentKey", c => c.Int());
            AddColumn("dbo.RejectMarkedKizDocuments", "NextDocumentKey", c => c.Int());
            AddColumn("dbo.RejectMarkedKizDocuments", "SalesReturnDocument_Id", c => c.Int());
            AddColumn("dbo.RejectMarkedKizDocuments", "PreviousDocumentKey", c => c.Int());
            AddColumn("dbo.SalesReturnDocumentPositions", "ReturnSigns_Id", c => c.Int());
            AddColumn("dbo.SalesReturnDocumentPositions", "SignDetail_Id", c => c.Int());
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "SignDetail_Id");
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "ReturnSigns_Id");
            CreateIndex("dbo.MarkingSessions", "SalesReturnDocument_Id");
            CreateIndex("dbo.MarkingSessions", "PreviousDocumentKey");
            CreateIndex("dbo.MarkingSessions", "NextDocumentKey");
            CreateIndex("dbo.SalesReturnDocumentPositions", "ReturnSigns_Id");
            CreateIndex("dbo.SalesReturnDocumentPositions", "SignDetail_Id");
            CreateIndex("dbo.RejectMarkedKizDocuments", "NextDocumentKey");
            CreateIndex("dbo.RejectMarkedKizDocuments", "SalesReturnDocument_Id");
            CreateIndex("dbo.RejectMarkedKizDocuments", "PreviousDocumentKey");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "SignDetail_Id", "dbo.SignDetails", "Id");
            AddForeignKey("dbo.MarkingSessions", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments", "Id");
            AddForeignKey("dbo.RejectMarkedKizDocuments", "NextDocumentKey", "dbo.MarkingSessions", "ID");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "ReturnSigns_Id", "dbo.ReturnSigns", "Id");
            AddForeignKey("dbo.SalesReturnDocumentPositions", "ReturnSigns_Id", "dbo.ReturnSigns", "Id");
            AddForeignKey("dbo.RejectMarkedKizDocuments", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments", "Id");
            AddForeignKey("dbo.SalesReturnDocumentPositions", "SignDetail_Id", "dbo.SignDetails", "Id");
            AddForeignKey("dbo.MarkingSessions", "PreviousDocumentKey", "dbo.SignDetails", "Id");
            AddForeignKey("dbo.MarkingSessions", "NextDocumentKey", "dbo.SignDetails", "Id");
            AddForeignKey("dbo.RejectMarkedKizDocuments", "PreviousDocumentKey", "dbo.MarkingSessions", "ID");
            DropColumn("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id");
            DropColumn("dbo.SalesReturnDocuments", "LastExchangeDocument_DocID");
            DropColumn("dbo.SalesReturnDocuments", "LockDateTime");
            DropColumn("dbo.SalesReturnDocuments", "IsLocked");
        }
        
        public override void Down()
        {
            AddColumn("dbo.SalesReturnDocuments", "IsLocked", c => c.Boolean(nullable: false));
            AddColumn("dbo.SalesReturnDocuments", "LockDateTime", c => c.DateTime());
            AddColumn("dbo.SalesReturnDocuments", "LastExchangeDocument_DocID", c => c.Guid());
            AddColumn("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id", c => c.Int());
            DropForeignKey("dbo.RejectMarkedKizDocuments", "PreviousDocumentKey", "dbo.MarkingSessions");
            DropForeignKey("dbo.MarkingSessions", "NextDocumentKey", "dbo.SignDetails");
            DropForeignKey("dbo.MarkingSessions", "PreviousDocumentKey", "dbo.SignDetails");
            DropForeignKey("dbo.SalesReturnDocumentPositions", "SignDetail_Id", "dbo.SignDetails");
            DropForeignKey("dbo.SignDetails", "Parent_Id", "dbo.SalesReturnDocuments");
            DropForeignKey("dbo.RejectMarkedKizDocuments", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments");
            DropForeignKey("dbo.ReturnSigns", "PreviousDocumentKey", "dbo.RejectMarkedKizDocuments");
            DropForeignKey("dbo.SalesReturnDocumentPositions", "ReturnSigns_Id", "dbo.ReturnSigns");
            DropForeignKey("dbo.ReturnSigns", "Parent_Id", "dbo.SalesReturnDocuments");
            DropForeignKey("dbo.ReturnSigns", "NextDocumentKey", "dbo.RejectMarkedKizDocuments");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "ReturnSigns_Id", "dbo.ReturnSigns");
            DropForeignKey("dbo.RejectMarkedKizDocuments", "NextDocumentKey", "dbo.MarkingSessions");
            DropForeignKey("dbo.MarkingSessions", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments");
            DropForeignKey("dbo.MarcyroniaExchangeDocuments", "SignDetail_Id", "dbo.SignDetails");
            DropIndex("dbo.ReturnSigns", new[] { "PreviousDocumentKey" });
            DropIndex("dbo.ReturnSigns", new[] { "Parent_Id" });
            DropIndex("dbo.ReturnSigns", new[] { "NextDocumentKey" });
            DropIndex("dbo.RejectMarkedKizDocuments", new[] { "PreviousDocumentKey" });
            DropIndex("dbo.RejectMarkedKizDocuments", new[] { "SalesReturnDocument_Id" });
            DropIndex("dbo.RejectMarkedKizDocuments", new[] { "NextDocumentKey" });
            DropIndex("dbo.SalesReturnDocumentPositions", new[] { "SignDetail_Id" });
            DropIndex("dbo.SalesReturnDocumentPositions", new[] { "ReturnSigns_Id" });
            DropIndex("dbo.SignDetails", new[] { "Parent_Id" });
            DropIndex("dbo.MarkingSessions", new[] { "NextDocumentKey" });
            DropIndex("dbo.MarkingSessions", new[] { "PreviousDocumentKey" });
            DropIndex("dbo.MarkingSessions", new[] { "SalesReturnDocument_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "ReturnSigns_Id" });
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "SignDetail_Id" });
            DropColumn("dbo.SalesReturnDocumentPositions", "SignDetail_Id");
            DropColumn("dbo.SalesReturnDocumentPositions", "ReturnSigns_Id");
            DropColumn("dbo.RejectMarkedKizDocuments", "PreviousDocumentKey");
            DropColumn("dbo.RejectMarkedKizDocuments", "SalesReturnDocument_Id");
            DropColumn("dbo.RejectMarkedKizDocuments", "NextDocumentKey");
            DropColumn("dbo.MarkingSessions", "NextDocumentKey");
            DropColumn("dbo.MarkingSessions", "PreviousDocumentKey");
            DropColumn("dbo.MarkingSessions", "SalesReturnDocument_Id");
            DropColumn("dbo.MarcyroniaExchangeDocuments", "ReturnSigns_Id");
            DropColumn("dbo.MarcyroniaExchangeDocuments", "SignDetail_Id");
            DropTable("dbo.ReturnSigns");
            DropTable("dbo.SignDetails");
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id");
            AddForeignKey("dbo.MarcyroniaExchangeDocuments", "SalesReturnDocument_Id", "dbo.SalesReturnDocuments", "Id");
        }
    }
}
