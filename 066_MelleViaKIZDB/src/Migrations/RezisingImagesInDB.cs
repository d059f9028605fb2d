using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using Alnotor.Core;
using MelleVia.KIZ.DB.Abstract;
using Alnotor.WPF.Helpers;

namespace MelleVia.KIZ.DB.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RezisingImagesInDB : DbMigration, IManualMigration, IMigrationMetadata
    {
        private const string NoPhotoPath = "pack://application:,,,/Images/nophoto.png";
        private const double maxWidth = 300;
        private const double maxHeight = 400;
        private readonly ResourceManager Resources = new ResourceManager(typeof(RezisingImagesInDB));

        public override void Up()
        {

        }

        public override void Down()
        {

        }

        public void Prepare(Context context, ILog log)
        {
            var oldPaths = new List<string>();
            var dressModels = context.DressModels.ToList();
            foreach (var dressModel in dressModels)
            {
                var path = dressModel.ImageName;

                if (oldPaths.Contains(path) || path.EqualsIgnoreCase(NoPhotoPath))
                    continue;

                if (!oldPaths.Contains(path))
                {
                    try
                    {
                        ImageHelper.ResizeAndCopyImage(path, path, maxWidth, maxHeight);
                    }
                    catch (Exception exception)
                    {
                        log.Write(exception);
                    }
                    oldPaths.Add(path);
                }
            }

            var dressModelTemplates = context.DressModelTemplates.Include(x => x.Images).Include(x => x.MainFur).ToList();
            foreach (var dressModelTemplate in dressModelTemplates)
            {
                var path = dressModelTemplate.MainImagePath;

                if (oldPaths.Contains(path) || path.EqualsIgnoreCase(NoPhotoPath))
                    continue;

                try
                {
                    ImageHelper.ResizeAndCopyImage(path, path, maxWidth, maxHeight);
                }
                catch (Exception exception)
                {
                    log.Write(exception);
                }

                oldPaths.Add(path);

            }
        }

        public void OnFinish(Context context, ILog log)
        {

        }

        string IMigrationMetadata.Id
        {
            get { return @"201609051034322_RezisingImagesInDB"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString(@"Target"); }
        }
    }
}
