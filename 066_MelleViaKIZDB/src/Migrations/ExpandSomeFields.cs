/*
 * Removes the 4000-character limit from two text columns, and restores that limit on rollback.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ExpandSomeFields : DbMigration
    {
        public override void Up()
        {
            // Giving String no maxLength leaves the column without a length cap.
            AlterColumn("dbo.MarcyroniaExchangeDocuments", "StateMessage", c => c.String());
            AlterColumn("dbo.MarcyroniaExchangeDocumentTickets", "SerializedErrors", c => c.String());
        }
        
        public override void Down()
        {
            // The columns are restored in the opposite order to Up.
            AlterColumn("dbo.MarcyroniaExchangeDocumentTickets", "SerializedErrors", c => c.String(maxLength: 4000));
            AlterColumn("dbo.MarcyroniaExchangeDocuments", "StateMessage", c => c.String(maxLength: 4000));
        }
    }
}
