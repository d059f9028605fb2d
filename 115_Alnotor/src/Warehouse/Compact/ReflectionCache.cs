/*
 * Caches reflection results per type and member name so repeated property lookups can skip
 * reflection. A static map goes from each type to a case-insensitive table of names. GetProperty
 * checks that table through GetInfo, falls back to reflection, and stores a new result through
 * Add.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace Alnotor.Warehouse.Compact
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ReflectionCache
	{
		static Dictionary<Type, Dictionary<string, ReflectionCacheInfo>> typeToNames;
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
			Dictionary<string, ReflectionCacheInfo> typeInfo = null;
			typeToNames.TryGetValue(type, out typeInfo);
			if (typeInfo == null)
				return false;

			return typeInfo.ContainsKey(fieldName);
		}

		public static void Add(Type type, string fieldName, ReflectionCacheInfo info)
		{
			Dictionary<string, ReflectionCacheInfo> typeInfo = null;
			typeToNames.TryGetValue(type, out typeInfo);
			if (typeInfo == null)
			{
				// Names compare ordinal and ignoring case, so "Price" and "price" share one entry,
				// matching the IgnoreCase flag used in GetProperty.
				typeInfo = new Dictionary<string, ReflectionCacheInfo>(StringComparer.OrdinalIgnoreCase);
				typeToNames.Add(type, typeInfo);
			}

			// The indexer replaces an existing entry for the name instead of throwing as
			// Dictionary.Add would.
			typeInfo[fieldName] = info;
		}

		public static ReflectionCacheInfo GetInfo(Type type, string fieldName)
		{
			Dictionary<string, ReflectionCacheInfo> typeInfo = null;
			typeToNames.TryGetValue(type, out typeInfo);
			if (typeInfo == null)
				return null;

			ReflectionCacheInfo res = null;
			typeInfo.TryGetValue(fieldName, out res);
			return res;
		}

		public static PropertyInfo GetProperty(Type type, string name)
		{
			var fromCache = GetInfo(type, name);
			// An entry whose PropertyInfo is null falls through to reflection.
			if (fromCache != null && fromCache.PropertyInfo != null)
				return fromCache.PropertyInfo;

			PropertyInfo propInfo = null;
			try
			{
				propInfo = type.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			}
			catch (AmbiguousMatchException)
			{
				// On ambiguity, such as a derived class hiding a base property, this retries with
				// only public instance properties declared on the type itself.
				propInfo = type.GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
			}

			// A null result is never cached. A name that already has an entry is not replaced, so
			// later calls for it repeat reflection.
			if (propInfo != null && fromCache == null)
				Add(type, name, new ReflectionCacheInfo(ReflectionCacheType.Property, propInfo));

			return propInfo;
		}
	}
}
