namespace MelleVia.KIZ.DB.Migrations
{
    using MelleVia.KIZ.DB.Abstract;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Linq;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class CountriesDictionaryCorrection_v2 : DbMigration, IMigrationWithConnectionString
    {
        private static string ConnectionString;

        private static Alnotor.Core.ILog Log;

        public override void Up()
        {
            if (ConnectionString == null || Log == null)
                return;

            Log.Write("CountriesDictionaryCorrection UP");

            // We need to use plain queries because of changes in model and this precomputed data conversion has to be written manually

            using (var ctx = new DbContext(ConnectionString))
            {
                var countriesForReplace = ctx.Database.SqlQuery<int>("SELECT ID FROM Countries WHERE GS1Value LIKE '<OP>%'").ToList();

                // fix is needed at least for first ID, cause there is just one bad record
                if (countriesForReplace.Any())
                {
                    int id = countriesForReplace[0];
                    int x = 0;

                    x = ctx.Database.ExecuteSqlCommand("UPDATE Countries SET GS1Value=@p0 WHERE ID=@p1", "<OP> ОТСУТСТВУЕТ, ПОЛУЧЕНО ОТ ФИЗИЧЕСКОГО ЛИЦА", id);
                    Log.Write("1. " + x + " ");

                    x = ctx.Database.ExecuteSqlCommand("UPDATE DressModels SET Country_GS1Value=@p0, Country_Name=@p1 WHERE Country_GS1Value=@p2",
                        "<OP> ОТСУТСТВУЕТ, ПОЛУЧЕНО ОТ ФИЗИЧЕСКОГО ЛИЦА", "НЕИЗВЕСТНО", "ОТСУТСТВУЕТ, ПОЛУЧЕНО ОТ ФИЗИЧЕСКОГО ЛИЦА");
                    Log.Write("2. " + x + " ");

                    var countryForReplace = ctx.Database.SqlQuery<int>("SELECT ID FROM Countries WHERE GS1Value='ОТСУТСТВУЕТ, ПОЛУЧЕНО ОТ ФИЗИЧЕСКОГО ЛИЦА'").ToList();
                    Log.Write("countryForReplaceIds: " + string.Join(" | ", countryForReplace));

                    if (countryForReplace.Any())
                    {
                        int id2 = countryForReplace.First();

                        x = ctx.Database.ExecuteSqlCommand("UPDATE DressModelTemplates SET Country_ID=@p0 WHERE Country_ID=@p1", id, id2);
                        Log.Write("3. " + x + " ");

                        x = ctx.Database.ExecuteSqlCommand("UPDATE CountryManufacturers SET Country_ID=@p0 WHERE Country_ID=@p1", id, id2);
                        Log.Write("4. " + x + " ");

                        x = ctx.Database.ExecuteSqlCommand("DELETE FROM Countries WHERE ID=@p0", id2);
                        Log.Write("5. " + x + " ");
                    }
                }
            }
        }

        public override void Down()
        {
        }

        public void Set(string connectionString, Alnotor.Core.ILog log)
        {
            ConnectionString = connectionString;
            Log = log;
        }
    }
}
