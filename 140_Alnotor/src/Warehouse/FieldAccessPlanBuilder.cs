/*
 * Decides how a field name of an Expandable owner will be read and builds the matching
 * FieldAccessPlan. The name is first resolved against the owner's type by
 * Reflection.GetPropertyName, and then metadata takes precedence. Read-only metadata becomes a
 * template plan, metadata backed by a property of that name becomes a property plan, and other
 * metadata becomes a metadata-field plan whose conversion target is its native type. Without
 * metadata, a property is preferred, then a non-empty field group, and any other name is read raw
 * from the owner's fields.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using Alnotor.Platform.Metadata;
using Alnotor.Warehouse.Compact;
using FieldInfo = Alnotor.Platform.Metadata.FieldInfo;

namespace Alnotor.Warehouse
{
    internal static class FieldAccessPlanBuilder
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal static FieldAccessPlan Build(Expandable owner, string fieldName)
        {
            var ownerType = owner.GetFieldAccessOwnerType();
            var resolvedName = Reflection.GetPropertyName(ownerType, fieldName);
            var fieldInfo = owner.FindFieldAccessInfo(resolvedName);
            if (fieldInfo != null)
            {
                // Read-only fields get a template plan, which calls CalcTemplateField on every
                // read instead of using a stored value or a property.
                if (fieldInfo.ReadOnly)
                    return CreateTemplateFieldPlan(resolvedName, fieldInfo);

                var propertyInfo = ReflectionCache.GetProperty(ownerType, resolvedName);
                // The FieldInfo is kept on the property plan so FieldAccessPlanCache can also
                // register the plan under the metadata field name.
                if (propertyInfo != null)
                    return CreatePropertyPlan(resolvedName, propertyInfo, fieldInfo);

                return CreateMetadataFieldPlan(resolvedName, fieldInfo);
            }
            else
            {
                var propertyInfo = ReflectionCache.GetProperty(ownerType, resolvedName);
                if (propertyInfo != null)
                    return CreatePropertyPlan(resolvedName, propertyInfo);

                // An empty group is treated as missing, so such a name falls through to a raw
                // field plan.
                var fields = AsNonEmpty(owner.FindFieldAccessGroup(resolvedName));
                if (fields != null)
                    return CreateFieldGroupPlan(resolvedName, fields);
            }

            return CreateRawFieldPlan(resolvedName);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static FieldAccessPlan CreatePropertyPlan(string fieldName, PropertyInfo propertyInfo, FieldInfo fieldInfo = null)
        {
            return Create(FieldAccessPlanKind.Property, fieldName, fieldInfo, null, propertyInfo, null, null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static FieldAccessPlan CreateMetadataFieldPlan(string fieldName, FieldInfo fieldInfo)
        {
            return Create(FieldAccessPlanKind.MetadataField, fieldName, fieldInfo, fieldInfo.FieldNativeType, null, null, null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static FieldAccessPlan CreateTemplateFieldPlan(string fieldName, FieldInfo fieldInfo)
        {
            return Create(FieldAccessPlanKind.TemplateField, fieldName, fieldInfo, null, null, null, null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static FieldAccessPlan CreateFieldGroupPlan(string fieldName, IEnumerable fields)
        {
            // The resolved name doubles as the group name given to each FieldGroup.
            return Create(FieldAccessPlanKind.FieldGroup, fieldName, null, null, null, fields, fieldName);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static FieldAccessPlan CreateRawFieldPlan(string fieldName)
        {
            return Create(FieldAccessPlanKind.RawField, fieldName, null, null, null, null, null);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static FieldAccessPlan Create(FieldAccessPlanKind kind, string resolvedName, FieldInfo fieldInfo, System.Type targetType, PropertyInfo propertyInfo, IEnumerable groupFields, string groupName)
        {
            return new FieldAccessPlan(kind, resolvedName, fieldInfo, targetType, propertyInfo, groupFields, groupName);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ICollection AsNonEmpty(ICollection fields)
        {
            if (fields == null)
                return null;

            return fields.Count > 0 ? fields : null;
        }
    }
}
