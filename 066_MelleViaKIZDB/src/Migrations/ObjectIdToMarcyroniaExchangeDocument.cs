/*
 * Adds a nullable, indexed ObjectId integer to MarcyroniaExchangeDocuments, so existing rows keep
 * null; Down reverses both steps.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ObjectIdToMarcyroniaExchangeDocument : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.MarcyroniaExchangeDocuments", "ObjectId", c => c.Int());
            CreateIndex("dbo.MarcyroniaExchangeDocuments", "ObjectId");
        }
        
        public override void Down()
        {
            // The index depends on the column, so it must be dropped before the column can be.
            DropIndex("dbo.MarcyroniaExchangeDocuments", new[] { "ObjectId" });
            DropColumn("dbo.MarcyroniaExchangeDocuments", "ObjectId");
        }
    }
}
