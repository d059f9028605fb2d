/*
 * Narrows the DressModels GTIN column from 20 to 18 characters, and in Prepare merges dress models
 * that share a non-empty GTIN. For each group of duplicates, Prepare keeps one model, moves its
 * marking items, remains, KIZ links and remain movements onto it, and deletes the others. It saves
 * all changes once at the end. OnFinish does nothing.
 */
using System.Linq;

namespace MelleVia.KIZ.DB.Migrations
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Migrations;
    using Alnotor.Core;
    using MelleVia.KIZ.DB.Abstract;
    
    public partial class UniqueGTINColumn : DbMigration, IManualMigration
    {
        public override void Up()
        {
            // The GTIN index is dropped before AlterColumn and recreated afterwards, because the
            // indexed column is being changed.
            DropIndex("dbo.DressModels", new[] {"GTIN"});
            AlterColumn("dbo.DressModels", "GTIN", c => c.String(maxLength: 18));
            CreateIndex("dbo.DressModels", "GTIN");
        }
        
        public override void Down()
        {
            DropIndex("dbo.DressModels", new[] { "GTIN" });
            AlterColumn("dbo.DressModels", "GTIN", c => c.String(maxLength: 20));
            CreateIndex("dbo.DressModels", "GTIN");
        }

        public void Prepare(Context context, ILog log)
        {
            // Materialising these sets lets the later Where and Count filters run in memory over
            // the same tracked entities. The reference comparisons below depend on this.
            var remains = context.Remains.ToList();
            var remainsMovements = context.RemainMovements.ToList();
            var markingItems = context.MarkingItems.ToList();
            var kizEntities = context.KIZes.ToList();

            var groupedGTINDressModels = 
                context.DressModels.GroupBy(x => x.GTIN)
                   .Where(x => !string.IsNullOrEmpty(x.Key) && x.Count() > 1);

            foreach (var dressModelGroup in groupedGTINDressModels)
            {
                // The model kept is the one with the most remains. For example, if A has 2 remains
                // and B has 0, A is kept. On a tie, the first one in the group wins.
                var mainModel = dressModelGroup.OrderByDescending(m => remains.Count(r => r.DressModelId == m.ID)).First();
                // Only this first remain of the kept model absorbs the counts, KIZ links and
                // movements of the removed models' remains.
                var mainModelRemain = remains.FirstOrDefault(r => r.DressModelId == mainModel.ID);
                var dressModelsForRemove = dressModelGroup.Except(new[] {mainModel}).ToList();
                foreach (var forRemoveDressModel in dressModelsForRemove)
                {
                    // Привязываем все позиции к основной модели
                    foreach (var markingItem in markingItems.Where(x=>x.DressModel == forRemoveDressModel))
                    {
                        markingItem.DressModel = mainModel;
                    }

                    // Удаляем из модели связи с КИЗ
                    forRemoveDressModel.KIZEntities.Clear();

                    var forClearRemains = new List<Remain>();
                    // For each remain of a removed model, its counts are added to the kept remain:
                    // 5 marked plus 3 marked gives 8. Its KIZ links are copied over and then
                    // cleared. Its movements are repointed to the kept remain.
                    foreach (var remain in remains.Where(x => x.DressModel == forRemoveDressModel))
                    {
                        forClearRemains.Add(remain);
                        mainModelRemain.MarkedCount += remain.MarkedCount;
                        mainModelRemain.UnmarkedCount += remain.UnmarkedCount;
                        foreach (var kizRemain in remain.KIZes)
                        {
                            mainModelRemain.KIZes.Add(kizRemain);
                        }
                        // Удаляем из remain связи с КИЗ
                        remain.KIZes.Clear();
                        foreach (var remainMovement in remainsMovements.Where(x => x.Remain == remain))
                        {
                            remainMovement.Remain = mainModelRemain;
                        }
                    }
                    // привязываем все Remain к основной модели
                    foreach (var remain in remains.Where(x => x.DressModel == forRemoveDressModel))
                    {
                        remain.DressModel = mainModel;
                    }
                    context.Remains.RemoveRange(forClearRemains);
                }
                // The duplicate models are deleted only after all their dependents have been
                // moved.
                context.DressModels.RemoveRange(dressModelsForRemove);
            }
            // A single SaveChanges commits the whole merge together.
            context.SaveChanges();
        }


        public void OnFinish(Context context, ILog log)
        {
        }
    }
}
