/*
 * Creates the tables for GS1 exchange tasks on upgrade and removes them on downgrade. Each task
 * has an identity key, an optional crown id of up to 70 characters, a creation date, integer type
 * and state codes and an error flag. A join table links tasks to dress models many-to-many.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Add_GS1Task : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.GS1ExchangeTask",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        CrownId = c.String(maxLength: 70),
                        CreatedDate = c.DateTime(nullable: false, precision: 0),
                        Type = c.Int(nullable: false),
                        State = c.Int(nullable: false),
                        IsError = c.Boolean(nullable: false),
                    })
                .PrimaryKey(t => t.ID);
            
            // The composite key allows each task/model pair only once. Cascade delete on both
            // foreign keys removes link rows when either the task or the dress model is deleted.
            CreateTable(
                "dbo.GS1ExchangeTaskDressModel",
                c => new
                    {
                        GS1ExchangeTask_ID = c.Int(false),
                        DressModel_ID = c.Int(false),
                    })
                .PrimaryKey(t => new { t.GS1ExchangeTask_ID, t.DressModel_ID })
                .ForeignKey("dbo.GS1ExchangeTask", t => t.GS1ExchangeTask_ID, cascadeDelete: true)
                .ForeignKey("dbo.DressModels", t => t.DressModel_ID, cascadeDelete: true)
                .Index(t => t.GS1ExchangeTask_ID)
                .Index(t => t.DressModel_ID);
            
        }
        
        public override void Down()
        {
            // Foreign keys and indexes go before the tables. The join table is dropped before
            // GS1ExchangeTask because its foreign key references that table.
            DropForeignKey("dbo.GS1ExchangeTaskDressModel", "DressModel_ID", "dbo.DressModels");
            DropForeignKey("dbo.GS1ExchangeTaskDressModel", "GS1ExchangeTask_ID", "dbo.GS1ExchangeTask");
            DropIndex("dbo.GS1ExchangeTaskDressModel", new[] { "DressModel_ID" });
            DropIndex("dbo.GS1ExchangeTaskDressModel", new[] { "GS1ExchangeTask_ID" });
            DropTable("dbo.GS1ExchangeTaskDressModel");
            DropTable("dbo.GS1ExchangeTask");
        }
    }
}
