/*
 * Makes every dress model require a template: Up turns DressModels.DressModelTemplate_ID into a
 * non-nullable, indexed foreign key with cascade delete, and Down restores it as nullable without
 * cascade. Prepare fills in the data the new constraint needs. It loads the templates and
 * directory tables into the context. Then, for each dress model with no template, it finds a
 * matching template in memory or builds one from the model's own fields, saves it, and points the
 * model at it with raw SQL. OnFinish does nothing.
 */
using System.Linq;

namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Data.Entity;
    using Alnotor.Core;
    using System.Data.Entity.Migrations;
    using System.Collections.Generic;
    using MelleVia.KIZ.DB.Abstract;
    using MelleVia.KIZ.DB.HardTypes;
    using MelleVia.KIZ.DB.Extensions;
    
    public partial class RequiredDressModelTemplate : DbMigration, IManualMigration
    {
        public override void Up()
        {
            // The foreign key and index are dropped before AlterColumn because the column cannot
            // be altered while they reference it; both are then rebuilt on the now required
            // column.
            DropForeignKey("dbo.DressModels", "DressModelTemplate_ID", "dbo.DressModelTemplates");
            DropIndex("dbo.DressModels", new[] { "DressModelTemplate_ID" });
            AlterColumn("dbo.DressModels", "DressModelTemplate_ID", c => c.Int(nullable: false));
            CreateIndex("dbo.DressModels", "DressModelTemplate_ID");
            AddForeignKey("dbo.DressModels", "DressModelTemplate_ID", "dbo.DressModelTemplates", "ID", cascadeDelete: true);
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DressModels", "DressModelTemplate_ID", "dbo.DressModelTemplates");
            DropIndex("dbo.DressModels", new[] { "DressModelTemplate_ID" });
            AlterColumn("dbo.DressModels", "DressModelTemplate_ID", c => c.Int());
            CreateIndex("dbo.DressModels", "DressModelTemplate_ID");
            AddForeignKey("dbo.DressModels", "DressModelTemplate_ID", "dbo.DressModelTemplates", "ID");
        }

        public void Prepare(Context context, ILog log)
        {
            // Loading these sets fills their Local collections, which GetOrCreateTemplate and
            // FindOrCreate search instead of querying the database, so entities added in earlier
            // iterations are found too.
            context.DressModelTemplates.Load();
            context.DressModels.Include(x => x.DressModelTemplate).Load();
            context.Countries.Load();
            context.Manufacturers.Load();
            context.BrandNames.Load();
            context.Declarations.Load();
            context.LabelNames.Load();
            context.FurTypes.Load();
            context.CollarType.Load();
            context.SleeveType.Load();

            var ids = context.Database.SqlQuery<int>("SELECT ID FROM DressModels WHERE DressModelTemplate_ID is NULL").ToList();

            foreach (var id in ids)
            {
                // The model is read untracked; only its field values are used to match or build a
                // template.
                var dressModel = context.DressModels.AsNoTracking().First(x => x.ID == id);

                var template = GetOrCreateTemplate(context, dressModel);

                // Saving inside the loop gives a newly added template its database ID, which the
                // UPDATE below needs.
                context.SaveChanges();

                // The link is written with SQL rather than through the entity, since the model was
                // loaded with AsNoTracking.
                context.Database.ExecuteSqlCommand("UPDATE DressModels set DressModelTemplate_ID = {0} WHERE ID = {1}", template.ID, dressModel.ID);
            }
        }

        public void OnFinish(Context context, ILog log)
        {
        }

        /// <summary>
        /// Returns a template whose fields match the model, or creates and adds one. Example: two
        /// models both named A with equal directory items, Sex and HasHood get one template; the
        /// first call creates it, and the second finds it in Local.
        /// </summary>
        private DressModelTemplate GetOrCreateTemplate(Context context, DressModel dressModel)
        {
            var list = context.DressModelTemplates.Local.ToList();
            var template = GetTemplateForModel(list, dressModel);
            if (template == null)
            {
                template = new DressModelTemplate
                {
                    ModelName = dressModel.ModelName,
                    Country = FindOrCreate(context.Countries.Local, dressModel.Country),
                    Manufacturer = FindOrCreate(context.Manufacturers.Local, dressModel.Manufacturer),
                    BrandName = FindOrCreate(context.BrandNames.Local, dressModel.BrandName),
                    Declaration = FindOrCreate(context.Declarations.Local, dressModel.Declaration),
                    LabelName = FindOrCreate(context.LabelNames.Local, dressModel.LabelName),
                    MainFur = FindOrCreate(context.FurTypes.Local, dressModel.MainFur),
                    CollarType = FindOrCreate(context.CollarType.Local, dressModel.CollarType),
                    SleeveType = FindOrCreate(context.SleeveType.Local, dressModel.SleeveType),
                    HasHood = dressModel.HasHood,
                    FullName = dressModel.FullName,
                    Sex = dressModel.Sex,
                };

                // Only other furs whose name matches an already loaded FurType by EqualsIgnoreCase
                // are linked; unknown names are skipped, not created.
                var furs = context.FurTypes.Local;

                var otherFurs = new List<FurType>();
                foreach (FixedItem otherFur in dressModel.OtherFurs)
                {
                    var fur = furs.FirstOrDefault(x => x.Name.EqualsIgnoreCase(otherFur.Name));

                    if (fur != null)
                        otherFurs.Add(fur);
                }
                template.OtherFurs = otherFurs;

                if (!string.IsNullOrEmpty(dressModel.ImageName))
                {
                    template.Images.Add(new Image { FileName = dressModel.ImageName });
                }

                // The manufacturer is attached to the country, and below the brand to the
                // manufacturer, only when that link does not already exist.
                if (!template.Country.Manufacturers.Contains(template.Manufacturer))
                {
                    template.Country.Manufacturers.Add(template.Manufacturer);
                }

                if (!template.Manufacturer.BrandNames.Contains(template.BrandName))
                {
                    template.Manufacturer.BrandNames.Add(template.BrandName);
                }

                context.DressModelTemplates.Add(template);
            }
            return template;
        }

        /// <summary>
        /// Candidates are first narrowed by ModelName; then the first one whose directory items,
        /// Sex and HasHood all agree is returned, or null if none does.
        /// </summary>
        private DressModelTemplate GetTemplateForModel(List<DressModelTemplate> templates, DressModel dressModel)
        {
            return templates
                .Where(x => x.ModelName.EqualsIgnoreCase(dressModel.ModelName))
                .FirstOrDefault(x =>
                       DirectoryItemEquals(x.LabelName, dressModel.LabelName)
                    && DirectoryItemEquals(x.Country, dressModel.Country)
                    && DirectoryItemEquals(x.Manufacturer, dressModel.Manufacturer)
                    && DirectoryItemEquals(x.BrandName, dressModel.BrandName)
                    && DirectoryItemEquals(x.MainFur, dressModel.MainFur)
                    && x.Sex == dressModel.Sex
                    && DirectoryItemEquals(x.Declaration, dressModel.Declaration)
                    && DirectoryItemEquals(x.SleeveType, dressModel.SleeveType)
                    && DirectoryItemEquals(x.CollarType, dressModel.CollarType)
                    && x.HasHood.Equals(dressModel.HasHood));
        }

        /// <summary>
        /// A missing item equals an item with an empty name, so null and a blank-named entry match.
        /// Two nulls return false, so a model and a template that both lack the item never match.
        /// GS1 items compare by GS1Value alone, and other items by name through EqualsIgnoreCase.
        /// </summary>
        private bool DirectoryItemEquals(IDirectoryItemBase x, IDirectoryItemBase y)
        {
            if (x != null && y == null)
                return string.IsNullOrEmpty(x.Name);
            if (y != null && x == null)
                return string.IsNullOrEmpty(y.Name);
            if (x == null || y == null)
                return false;
            if (x is IDirectoryItemBaseGS1 && y is IDirectoryItemBaseGS1)
                return (x as IDirectoryItemBaseGS1).GS1Value == (y as IDirectoryItemBaseGS1).GS1Value;
            return x.Name.EqualsIgnoreCase(y.Name);
        }

        /// <summary>
        /// Matches directory entries by GS1Value only, ignoring the name; a new entry added to a
        /// DbSet's Local collection is also added to the context, so it is inserted on the next
        /// SaveChanges.
        /// </summary>
        private T FindOrCreate<T>(ICollection<T> collection, FixedItemGS1 item)
            where T : IDirectoryItemBaseGS1, new()
        {
            var result = collection.FirstOrDefault(x => x.GS1Value == item.GS1Value);
            if (result == null)
            {
                result = new T
                {
                    Name = item.Name,
                    GS1Value = item.GS1Value
                };
                collection.Add(result);
            }
            return result;
        }

        /// <summary>
        /// Name-based overload for items without a GS1 value; which overload applies depends on the
        /// type of the model's field.
        /// </summary>
        private T FindOrCreate<T>(ICollection<T> collection, FixedItem item)
            where T : IDirectoryItemBase, new()
        {
            var result = collection.FirstOrDefault(x => x.Name.EqualsIgnoreCase(item.Name));
            if (result == null)
            {
                result = new T
                {
                    Name = item.Name
                };
                collection.Add(result);
            }
            return result;
        }
    }
}
