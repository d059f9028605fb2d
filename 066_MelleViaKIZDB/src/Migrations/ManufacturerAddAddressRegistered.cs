/*
 * Adds an optional AddressRegistered text column of up to 4000 characters to Manufacturers;
 * existing rows get null, and Down discards stored values.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ManufacturerAddAddressRegistered : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Manufacturers", "AddressRegistered", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Manufacturers", "AddressRegistered");
        }
    }
}
