/*
 * Entity Framework migration that links incoming move positions to dress models through a nullable
 * foreign key column, and Down undoes Up in reverse order.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddDressModelToIncomingMovePosition : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.IncomingMovePositions", "DressModel_ID", c => c.Int());
            CreateIndex("dbo.IncomingMovePositions", "DressModel_ID");
            AddForeignKey("dbo.IncomingMovePositions", "DressModel_ID", "dbo.DressModels", "ID");
        }
        
        public override void Down()
        {
            // The constraint is removed before the column it covers, because dropping a column
            // still bound by a foreign key would fail.
            DropForeignKey("dbo.IncomingMovePositions", "DressModel_ID", "dbo.DressModels");
            DropIndex("dbo.IncomingMovePositions", new[] { "DressModel_ID" });
            DropColumn("dbo.IncomingMovePositions", "DressModel_ID");
        }
    }
}
