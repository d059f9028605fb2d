/*
 * Memoizes FieldAccessPlans by field name, ignoring case. Each cache instance gets a process-wide
 * id, and each metadata or raw plan gets a value slot, which plans pass to the owner's fast value
 * cache. Field group plans are returned without being stored.
 */
using System.Runtime.CompilerServices;
using System.Threading;
using Alnotor.Platform.Metadata;

namespace Alnotor.Warehouse
{
    internal class FieldAccessPlanCache
    {
        private static int _nextCacheId;
        private readonly FrequencySortedStringList<FieldAccessPlan> _plans = new FrequencySortedStringList<FieldAccessPlan>();
        private int _nextValueSlot;

        /// <summary>
        /// Ids are handed out atomically starting at 1, so every instance has a distinct id even
        /// when created on different threads.
        /// </summary>
        internal int CacheId { get; } = Interlocked.Increment(ref _nextCacheId);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal FieldAccessPlan GetOrAdd(Expandable owner, string fieldName)
        {
            if (_plans.TryGetValue(fieldName, out var plan))
                return plan;

            var builtPlan = FieldAccessPlanBuilder.Build(owner, fieldName);
            if (!builtPlan.CanCachePlan)
                return builtPlan;

            builtPlan.SetCacheId(CacheId);
            if (builtPlan.UsesCachedValueSlot)
                builtPlan.SetValueSlot(Interlocked.Increment(ref _nextValueSlot) - 1);

            // If another thread stored a plan under this name first, that plan is returned and the
            // new one is dropped, although its slot number is already used up. Otherwise the plan
            // is also registered under its resolved name and its metadata field name, so different
            // spellings of one field share one plan.
            var existingPlan = AddPlan(fieldName, builtPlan);
            if (existingPlan != null)
                return existingPlan;

            var fieldInfo = builtPlan.FieldInfo;
            AddPlan(builtPlan.ResolvedName, builtPlan);
            AddPlan(fieldInfo?.FieldName, builtPlan);
            return builtPlan;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private FieldAccessPlan AddPlan(string fieldName, FieldAccessPlan plan)
        {
            if (string.IsNullOrEmpty(fieldName))
                return null;

            return _plans.AddIfAbsent(fieldName, plan, out var existingPlan)
                ? null
                : existingPlan;
        }
    }
}
