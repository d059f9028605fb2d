/*
 * Creates two tables, EmitSignsDoc12 headers and their EmitSignsDoc12Position rows, linked by the
 * nullable Parent_Id foreign key with an index on it; Down removes the key and index before the
 * tables.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class EmitSignsDoc12WasAdded : DbMigration
    {
        public override void Up()
        {
            // Parent_Id is nullable, so a position can exist without a header; since no
            // cascadeDelete is given, a header that positions still reference cannot be deleted.
            CreateTable(
                "dbo.EmitSignsDoc12Position",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        SortNum = c.Int(nullable: false),
                        isForSale = c.Int(nullable: false),
                        NomenclatureId = c.Int(nullable: false),
                        ProdFeaturesId = c.Int(nullable: false),
                        UnitId = c.Int(nullable: false),
                        Name = c.String(maxLength: 20),
                        Code = c.String(maxLength: 40),
                        QualityCert = c.String(maxLength: 20),
                        Description = c.String(maxLength: 96),
                        NotCheck = c.Boolean(nullable: false),
                        Parent_Id = c.Int(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dbo.EmitSignsDoc12", t => t.Parent_Id)
                .Index(t => t.Parent_Id);
            
            // Header table keyed by an identity Id, which Parent_Id in the position table points
            // to.
            CreateTable(
                "dbo.EmitSignsDoc12",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        DocDate = c.DateTime(nullable: false),
                        Num = c.Int(nullable: false),
                        BlankDateOfIssue = c.DateTime(nullable: false),
                        BlankExpirationDate = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            // SQL Server will not drop a table that a foreign key still references, so the
            // constraint goes first.
            DropForeignKey("dbo.EmitSignsDoc12Position", "Parent_Id", "dbo.EmitSignsDoc12");
            DropIndex("dbo.EmitSignsDoc12Position", new[] { "Parent_Id" });
            // With the key gone, the header table can be dropped before its former child table.
            DropTable("dbo.EmitSignsDoc12");
            DropTable("dbo.EmitSignsDoc12Position");
        }
    }
}
