namespace MelleVia.KIZ.DB.Migrations
{
    using MelleVia.KIZ.DB.Abstract;
    using MelleVia.KIZ.DB.Sales;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Linq;
    using System.Data.Entity.Migrations.Model;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class FillSalesDictionary : DbMigration, IManualMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }

        public void Prepare(Context context, Alnotor.Core.ILog log)
        {
        }

        public void OnFinish(Context context, Alnotor.Core.ILog log)
        {
            context.SalePositionDocType.Load();

            AddIfNotAddad(context, "Чек");
            AddIfNotAddad(context, "Бланк строгой отчетности");
            AddIfNotAddad(context, "Договор");
            AddIfNotAddad(context, "Прочее");

            context.SaveChanges();
        }

        private void AddIfNotAddad(Context context, string Name)
        {
            var existing = context.SalePositionDocType.Local.FirstOrDefault(x => x.Name == Name);
            if (existing == null)
            {
                context.SalePositionDocType.Add(new SalePositionDocType() { Name = Name });
            }
        }
    }
}
