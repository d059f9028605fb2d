/*
 * Data-only migration: Up and Down change no schema, and Prepare rewrites stored image paths so
 * that Images.FileName and DressModels.ImageName keep only the file name. Each edited record is
 * saved on its own inside a try, so an exception is written to the log and the loop moves on to
 * the next record. OnFinish does nothing.
 */
namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity;
    using System.Linq;
    using System.Data.Entity.Migrations;
    using Abstract;
    using Alnotor.Core;

    public sealed partial class ImagePathesToRelative : DbMigration, IManualMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }

        public void Prepare(Context context, ILog log)
        {
            // Loads these sets into the context so their entities are already tracked before the
            // edits and saves below.
            context.DressModelTemplates.Load();
            context.DressModels.Load();
            context.LabelNames.Load();
            context.SleeveType.Load();
            context.CollarType.Load();
            context.DressTypes.Load();
            context.FurTypes.Load();
            context.Colors.Load();
            context.Sizes.Load();
            context.Manufacturers.Load();
            context.Countries.Load();
            context.BrandNames.Load();
            context.Declarations.Load();
            context.Images.Load();
            context.KIZes.Load();
            context.MarkingSessions.Load();
            context.Stores.Load();
            context.Remains.Load();
            context.TNVEDes.Load();
            context.GS1ExchangeTasks.Load();

            foreach (var image in context.Images.ToList())
            {
                // Only values containing a backslash are treated as paths; for example
                // C:\Photos\coat.jpg becomes coat.jpg, and a bare name is left as is.
                if (image.FileName.Contains("\\"))
                {
                    try
                    {
                        image.FileName = System.IO.Path.GetFileName(image.FileName);
                        context.SaveChanges();
                    }
                    catch (Exception x) { log.Write(x); }
                }
            }

            foreach (var model in context.DressModels.ToList())
            {
                try
                {
                    if (model.ImageName.Contains("\\"))
                    {
                        model.ImageName = System.IO.Path.GetFileName(model.ImageName);
                        context.SaveChanges();
                    }
                    else if (model.ImageName.EqualsIgnoreCase("pack://application:,,,/Images/nophoto.png"))
                    {
                        model.ImageName = null;
                        context.SaveChanges();

                    }
                }
                catch (Exception x) { log.Write(x); }
            }
        }

        public void OnFinish(Context context, ILog log)
        {
        }
    }
}
