/*
 * Creates the Organizations table when the migration is applied and drops it when rolled back,
 * with Entity Framework calling Up or Down as the schema moves forward or back.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddOrganizations : DbMigration
    {
        public override void Up()
        {
            // ID is an identity primary key, so the database assigns it; every string column is
            // capped at 4000 characters, the flag columns and SyncFixedError are required, and
            // only the two DateTime columns accept null.
            CreateTable(
                "dbo.Organizations",
                c => new
                    {
                        ID = c.Int(nullable: false, identity: true),
                        Name = c.String(maxLength: 4000),
                        Description = c.String(maxLength: 4000),
                        INN = c.String(maxLength: 4000),
                        ShopDescription = c.String(maxLength: 4000),
                        FullName = c.String(maxLength: 4000),
                        IsFOUIP = c.Boolean(nullable: false),
                        LastModifiedToSS = c.DateTime(),
                        IsParticipantKM = c.Boolean(nullable: false),
                        IsAuthorizedSSCC = c.Boolean(nullable: false),
                        IsAuthorizedKIGU = c.Boolean(nullable: false),
                        IsAuthorizedGISMT = c.Boolean(nullable: false),
                        IsAuthorizedGISMTKM = c.Boolean(nullable: false),
                        IsAuthorizedGISMTGoosp = c.Boolean(nullable: false),
                        IsDefault = c.Boolean(nullable: false),
                        SyncFixedDate = c.DateTime(),
                        SyncFixedError = c.Int(nullable: false),
                        SerializedKKMRegistrations = c.String(maxLength: 4000),
                    })
                .PrimaryKey(t => t.ID);
            
        }
        
        public override void Down()
        {
            // Dropping the whole table discards every organization row stored in it.
            DropTable("dbo.Organizations");
        }
    }
}
