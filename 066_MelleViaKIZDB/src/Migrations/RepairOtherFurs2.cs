/*
 * Prepare copies fur names from FurTypes into DressModels.OtherFursSerialized, then Up drops the
 * FurTypes DressModel_ID and DressModelTemplate_ID columns, each after its foreign key. Down does
 * nothing.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System.Linq;
    using Abstract;
    using Alnotor.Core;
    using System.Data.Entity.Migrations;
    
    public sealed partial class RepairOtherFurs2 : DbMigration, IManualMigration
    {
        public override void Up()
        {
            DropForeignKey("dbo.FurTypes", "DressModel_ID", "dbo.DressModels");
            DropForeignKey("dbo.FurTypes", "DressModelTemplate_ID", "dbo.DressModelTemplates");
            DropColumn("dbo.FurTypes", "DressModel_ID");
            DropColumn("dbo.FurTypes", "DressModelTemplate_ID");
        }
        
        public override void Down()
        {
        }

        public void Prepare(Context context, ILog log)
        {
            // Needs FurTypes.DressModel_ID, which Up drops, so it works only while that column
            // still exists.
            var otherFurs = context.Database.SqlQuery<Temp>("Select DressModel_ID, Name from FurTypes where DressModel_ID is not null").ToList();
            foreach (var otherFurr in otherFurs)
            {
                // Placeholders are sent as parameters. A null Name is stored as an empty string,
                // and when several furs share a model each update overwrites the one before, so
                // that model keeps the last fur read.
                string sql = "Update DressModels set OtherFursSerialized = {0} where ID = {1}";
                context.Database.ExecuteSqlCommand(sql, otherFurr.Name ?? string.Empty, otherFurr.DressModel_ID);
            }
        }

        public void OnFinish(Context context, ILog log)
        {
        }

        public class Temp
        {
            public int DressModel_ID { get; set; }
            public string Name { get; set; }
        }
    }
}
