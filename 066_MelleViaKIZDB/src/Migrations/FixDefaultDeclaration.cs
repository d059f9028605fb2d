namespace MelleVia.KIZ.DB.Migrations
{
    using MelleVia.KIZ.DB.Abstract;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class FixDefaultDeclaration : DbMigration, IManualMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }

        public void Prepare(Context context, Alnotor.Core.ILog log)
        {
            context.Declarations.Load();

            foreach (var decl in context.Declarations)
                if (decl.Name == "ОТСУТСТВУЕТ, ПОЛУЧЕНО ОТ ФИЗИЧЕСКОГО ЛИЦА" || decl.Name == "ОТСУТСТВУЕТ, ТОВАР ПОЛУЧЕН ДО ВВЕДЕНИЯ ОБЯЗАТЕЛЬНОГО ДЕКЛАРИРОВАНИЯ")
                    decl.IsDefault = true;

            context.SaveChanges();
        }

        public void OnFinish(Context context, Alnotor.Core.ILog log)
        {
        }
    }
}
