/*
 * Caches reflection lookups in a static two-level map from a type to a case-insensitive map of
 * member names and ReflectionCacheInfo entries, shared by every caller. GetProperty checks the
 * cache through GetInfo first, falls back to reflection, and stores the result only when no entry
 * for that name existed. ReflectionCacheInfo holds the found member as a plain object and exposes
 * typed views of it by casting.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.Compact
{
    [ComVisible(false)]
    public class ReflectionCache
    {
        private static Dictionary<Type, Dictionary<string, ReflectionCacheInfo>> typeToNames;

        static ReflectionCache()
        {
            typeToNames = new Dictionary<Type, Dictionary<string, ReflectionCacheInfo>>();
        }

        public static void Clear()
        {
            typeToNames.Clear();
        }

        public static void ClearFields()
        {
        }

        public static bool Contains(Type type, string fieldName)
        {
            Dictionary<string, ReflectionCacheInfo> props = null;
            typeToNames.TryGetValue(type, out props);
            if (props == null)
                return false;

            return props.ContainsKey(fieldName);
        }

        public static void Add(Type type, string fieldName, ReflectionCacheInfo info)
        {
            Dictionary<string, ReflectionCacheInfo> props = null;
            typeToNames.TryGetValue(type, out props);
            if (props == null)
            {
                // Names compare with OrdinalIgnoreCase, so "Name" and "name" share one entry,
                // matching the IgnoreCase flag used in GetProperty.
                props = new Dictionary<string, ReflectionCacheInfo>(StringComparer.OrdinalIgnoreCase);
                typeToNames.Add(type, props);
            }
            // The indexer replaces any existing entry for this name instead of throwing, as
            // Dictionary.Add would.
            props[fieldName] = info;
        }

        public static ReflectionCacheInfo GetInfo(Type type, string fieldName)
        {
            Dictionary<string, ReflectionCacheInfo> props = null;
            typeToNames.TryGetValue(type, out props);
            // Returns null both when the type was never cached and, below, when the name is
            // absent.
            if (props == null)
                return null;

            ReflectionCacheInfo info = null;
            props.TryGetValue(fieldName, out info);
            return info;
        }

        public static PropertyInfo GetProperty(Type type, string name)
        {
            ReflectionCacheInfo info = GetInfo(type, name);
            if (info != null && info.PropertyInfo != null)
                return info.PropertyInfo;

            PropertyInfo propInfo = null;
            try
            {
                propInfo = type.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            }
            catch (AmbiguousMatchException)
            {
                // The broad search throws when more than one property matches, such as a hidden
                // base property or names differing only by case; this retry keeps only public
                // instance properties declared on the type itself.
                propInfo = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.GetProperty);
            }

            // When an entry already exists but holds no PropertyInfo, the found property is
            // returned without replacing that entry.
            if (propInfo != null && info == null)
                Add(type, name, new ReflectionCacheInfo(ReflectionCacheType.Property, propInfo));

            return propInfo;
        }
    }

    public class ReflectionCacheInfo
    {
        private ReflectionCacheType cacheType;
        private object val;

        public ReflectionCacheInfo(ReflectionCacheType cacheType, object val)
        {
            this.cacheType = cacheType;
            this.val = val;
        }

        public ReflectionCacheInfo(ReflectionCacheType cacheType, Type fieldType, object val)
        {
            this.cacheType = cacheType;
            this.val = val;
            FieldType = fieldType;
        }

        public FieldInfo FieldInfo { get; set; }

        public ReflectionCacheType CacheType { get { return cacheType; } }

        public Object Value { get { return val; } }

        public Type FieldType { get; private set; }

        /// <summary>
        /// These casts give null when Value holds another kind of member, so callers can test for
        /// null to tell entry kinds apart.
        /// </summary>
        public PropertyInfo PropertyInfo { get { return val as PropertyInfo; } }

        public MethodInfo MethodInfo { get { return val as MethodInfo; } }
    }
}
