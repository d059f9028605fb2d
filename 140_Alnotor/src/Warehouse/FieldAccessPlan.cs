/*
 * Reads one named field of an Expandable owner in the way FieldAccessPlanBuilder chose for it: a
 * reflected property, a metadata field with conversion and one-time templates, a template
 * computation, a FieldGroup, or a raw lookup in owner.Fields. Metadata and raw reads first ask the
 * owner's fast value cache, using the cache id and slot that FieldAccessPlanCache assigns, and
 * store what they find there. The plan also remembers where in owner.Fields the field was last
 * found and tries that position before a linear, case-insensitive scan.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using Alnotor.Parsing;
using Alnotor.Platform.Metadata;
using FieldInfo = Alnotor.Platform.Metadata.FieldInfo;

namespace Alnotor.Warehouse
{
    internal class FieldAccessPlan
    {
        private readonly FieldAccessPlanKind _kind;
        private readonly PropertyInfo _propertyInfo;
        private readonly IEnumerable _groupFields;
        private readonly string _groupName;
        /// <summary>
        /// _cacheId and _valueSlot stay -1 until FieldAccessPlanCache sets them. Only the metadata
        /// and raw paths pass them to the owner's fast value cache.
        /// </summary>
        private int _cacheId = -1;
        /// <summary>
        /// This index is only a hint. It is rewritten on each successful scan and checked by name
        /// before it is trusted, so a reordered Fields collection costs just one extra scan.
        /// </summary>
        private int _fieldValueIndex = -1;
        private int _valueSlot = -1;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public FieldAccessPlan(FieldAccessPlanKind kind, string resolvedName, FieldInfo fieldInfo, Type targetType, PropertyInfo propertyInfo, IEnumerable groupFields, string groupName)
        {
            _kind = kind;
            ResolvedName = resolvedName;
            FieldInfo = fieldInfo;
            TargetType = targetType;
            _propertyInfo = propertyInfo;
            _groupFields = groupFields;
            _groupName = groupName;
        }

        internal string ResolvedName { get; }
        internal FieldInfo FieldInfo { get; }
        public Type TargetType { get; }
        /// <summary>
        /// Field group plans are never stored, so each lookup of a group name builds a new plan and
        /// each read creates a new FieldGroup.
        /// </summary>
        internal bool CanCachePlan => _kind != FieldAccessPlanKind.FieldGroup;

        internal bool UsesCachedValueSlot =>
            _kind == FieldAccessPlanKind.MetadataField ||
            _kind == FieldAccessPlanKind.RawField;

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void SetCacheId(int cacheId)
        {
            _cacheId = cacheId;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal void SetValueSlot(int slot)
        {
            _valueSlot = slot;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal object GetValue(Expandable owner, ILocalScope contextLocalScope)
        {
            switch (_kind)
            {
                case FieldAccessPlanKind.Property:
                    return _propertyInfo.GetValue(owner, null);

                case FieldAccessPlanKind.MetadataField:
                    return GetMetadataFieldValue(owner, contextLocalScope);

                case FieldAccessPlanKind.TemplateField:
                    return owner.CalcTemplateField(FieldInfo, contextLocalScope);

                case FieldAccessPlanKind.FieldGroup:
                    return new FieldGroup(_groupName, (IExpandable)owner, _groupFields);

                // RawField, and any other kind, reads owner.Fields directly by the resolved name.
                default:
                    return GetRawFieldValue(owner);
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private object GetRawFieldValue(Expandable owner)
        {
            object value;
            if (owner.TryGetFastFieldValue(_cacheId, _valueSlot, out value))
                return value;

            // On a fast-cache miss, the scanned value is stored even when it is null.
            value = GetRawFieldValueByIndex(owner);
            owner.SetFastFieldValue(_cacheId, _valueSlot, value);
            return value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private object GetRawFieldValueByIndex(Expandable owner)
        {
            // With allowNullValue true, a remembered field whose value is null still counts as
            // found, so that null is returned without a scan.
            if (TryGetIndexedFieldValue(owner.Fields, ResolvedName, allowNullValue: true, out var indexedValue))
                return indexedValue?.Value;

            int index = 0;
            foreach (var fieldValue in owner.Fields)
            {
                // The name comparison ignores case, and the first match in collection order wins.
                if (fieldValue != null && string.Equals(fieldValue.FieldName, ResolvedName, StringComparison.OrdinalIgnoreCase))
                {
                    _fieldValueIndex = index;
                    return fieldValue.Value;
                }
                index++;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private object GetMetadataFieldValue(Expandable owner, ILocalScope contextLocalScope)
        {
            object value;
            if (owner.TryGetFastFieldValue(_cacheId, _valueSlot, out value))
                return value;

            var lookup = FindFieldValue(owner);
            value = lookup.Value;
            // A one-time template runs only when the field is absent or null. Its result is
            // written into the owner's fields via SetField and returned unconverted, and the fast
            // cache is not touched on this path.
            if (!string.IsNullOrEmpty(FieldInfo.ValueTemplate) && FieldInfo.OneTimeTemplateExecution && (!lookup.Found || value == null))
            {
                var calculatedValue = owner.CalcTemplateField(FieldInfo, contextLocalScope);
                owner.SetField(FieldInfo.FieldName, calculatedValue, FieldInfo.OneTimeTemplateExecution);
                return calculatedValue;
            }

            var sourceValue = value;
            if (TargetType != null)
                value = Alnotor.DataCollection.Convertion.Convert(value, TargetType);

            // When conversion to Picture produced a new object, that object replaces the stored
            // field value, so later reads of the field see the converted picture.
            if (TargetType == typeof(Picture) && !ReferenceEquals(sourceValue, value))
                owner.Fields[FieldInfo.FieldName] = value;

            // The value is cached unless it belongs to a one-time template field and is still
            // null. Skipping the cache then keeps the template eligible to run on the next read.
            if (string.IsNullOrEmpty(FieldInfo.ValueTemplate) || !FieldInfo.OneTimeTemplateExecution || value != null)
                owner.SetFastFieldValue(_cacheId, _valueSlot, value);

            return value;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private FieldValueLookup FindFieldValue(Expandable owner)
        {
            // The remembered index is used only when its value is non-null. A null there falls
            // through to the full scan so the alias and uni names get a chance.
            if (TryGetIndexedFieldValue(owner.Fields, FieldInfo.FieldName, allowNullValue: false, out var indexedValue) && indexedValue.Value != null)
                return new FieldValueLookup(true, indexedValue.Value);

            bool hasName = false;
            bool hasAlias = false;
            bool hasUni = false;
            object value = null;
            object aliasValue = null;
            object uniValue = null;
            int index = 0;
            foreach (var fieldValue in owner.Fields)
            {
                if (fieldValue == null)
                {
                    index++;
                    continue;
                }

                // Name, alias and uni each keep only their first case-insensitive match. A
                // non-null name match ends the scan at once, while a null one lets the scan
                // continue looking for alias and uni.
                if (!hasName && string.Equals(fieldValue.FieldName, FieldInfo.FieldName, StringComparison.OrdinalIgnoreCase))
                {
                    hasName = true;
                    _fieldValueIndex = index;
                    value = fieldValue.Value;
                    if (value != null)
                        break;
                }

                if (!hasAlias && !string.IsNullOrEmpty(FieldInfo.Alias) && string.Equals(fieldValue.FieldName, FieldInfo.Alias, StringComparison.OrdinalIgnoreCase))
                {
                    hasAlias = true;
                    aliasValue = fieldValue.Value;
                }

                if (!hasUni && !string.IsNullOrEmpty(FieldInfo.Uni) && string.Equals(fieldValue.FieldName, FieldInfo.Uni, StringComparison.OrdinalIgnoreCase))
                {
                    hasUni = true;
                    uniValue = fieldValue.Value;
                }

                index++;
            }

            // Priority is a non-null name value, then a non-null alias value, then the uni value
            // even if it is null. Example: the name is present with null, the alias is present
            // with null and uni is missing, which gives Found true with Value null.
            if (hasName && value != null)
                return new FieldValueLookup(true, value);

            if (hasAlias && aliasValue != null)
                return new FieldValueLookup(true, aliasValue);

            if (hasUni)
                return new FieldValueLookup(true, uniValue);

            return new FieldValueLookup(hasName || hasAlias || hasUni, null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private bool TryGetIndexedFieldValue(FieldValueCollection fields, string fieldName, bool allowNullValue, out FieldValue fieldValue)
        {
            // The saved position is checked against bounds and compared by name ignoring case,
            // because the collection may have changed since the index was saved.
            int index = _fieldValueIndex;
            if (index >= 0 && index < fields.Count)
            {
                fieldValue = fields[index];
                if (fieldValue != null && (allowNullValue || fieldValue.Value != null) && string.Equals(fieldValue.FieldName, fieldName, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            fieldValue = null;
            return false;
        }
    }
}
