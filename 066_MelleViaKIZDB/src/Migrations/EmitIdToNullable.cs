/*
 * Lets RejectKizDocuments.EmitId hold nulls on upgrade and makes it required again on rollback.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class EmitIdToNullable : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.RejectKizDocuments", "EmitId", c => c.Int());
        }
        
        public override void Down()
        {
            // Fails if any row then holds a null EmitId.
            AlterColumn("dbo.RejectKizDocuments", "EmitId", c => c.Int(nullable: false));
        }
    }
}
