/*
 * Translates aliases into real type and member names. AddTypeInfo validates a ReflectionTypeInfo
 * and indexes it by type name and by each type alias. GetTypeName uses the alias map, while member
 * lookups find the info by the type's short name and then by the member alias. Any name with no
 * registered alias is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
	public class DefaultReflectionProvider : IReflectionProvider
	{
		/// <summary>
		/// Matched against Type.Name, so member aliases apply only when TypeName equals the type's
		/// short name.
		/// </summary>
		private Dictionary<string, ReflectionTypeInfo> _typeNameToInfo = new Dictionary<string, ReflectionTypeInfo>();
		private Dictionary<string, ReflectionTypeInfo> _typeAliasToInfo = new Dictionary<string, ReflectionTypeInfo>();

		public DefaultReflectionProvider()
		{
		}

		public string GetTypeName(string alias)
		{
			if (string.IsNullOrEmpty(alias))
				return alias;

			ReflectionTypeInfo info = null;
			if (_typeAliasToInfo.TryGetValue(alias, out info))
				return info.TypeName;
			
			return alias;
		}

		/// <summary>
		/// The arguments are ignored; methods resolve through the same member alias table as
		/// properties.
		/// </summary>
		public string GetMethodName(Type type, string alias, object[] args)
		{
			return GetMemberName(type, alias);
		}

		public string GetPropertyName(Type type, string alias)
		{
			return GetMemberName(type, alias);
		}

		public void AddTypeInfo(ReflectionTypeInfo typeInfo)
		{
			// Validation runs before either map changes, so a rejected info leaves both maps
			// untouched. Entries with the same name or alias are replaced, and only the aliases
			// present at this call are indexed.
			CheckTypeInfo(typeInfo);

			_typeNameToInfo[typeInfo.TypeName] = typeInfo;

			foreach (string typeAlias in typeInfo.TypeAliases)
			{
				_typeAliasToInfo[typeAlias] = typeInfo;
			}
		}

		private void CheckTypeInfo(ReflectionTypeInfo typeInfo)
		{
			if (typeInfo == null)
				throw new ArgumentNullException("typeInfo");

			if (string.IsNullOrEmpty(typeInfo.TypeName))
				throw new Exception(LR.Get("TypeName is empty"));

			// Member aliases are checked only when the type resolves in the default global scope.
			// An alias equal to an existing property name would hide that property and is
			// rejected, and a failing property lookup counts as no property.
			Type t = CompiledExpression.DefaultGlobalScope.TryGetType(typeInfo.TypeName);

			if (t != null)
			{
				foreach (ReflectionMemberInfo memberInfo in typeInfo.MembersAliases)
				{
					PropertyInfo prop = null;
					try
					{
						prop = Alnotor.Reflection.GetProperty(t, memberInfo.Alias);
					}
					catch
					{
					}

					if (prop != null)
						throw new Exception(string.Format(LR.Get("Error when adding ReflectionTypeInfo for type '{0}'. The alias '{1}' is set for property '{2}', and the type contains property '{1}'."), typeInfo.TypeName, memberInfo.Alias, memberInfo.Name));
				}
			}
		}

		private string GetMemberName(Type type, string alias)
		{
			// An empty alias returns before the type check, so a null type does not throw in that
			// case.
			if (string.IsNullOrEmpty(alias))
				return alias;

			if (type == null)
				throw new ArgumentNullException("type");

			ReflectionTypeInfo info = null;
			if (_typeNameToInfo.TryGetValue(type.Name, out info))
			{
				ReflectionMemberInfo memInfo = info.GetMemberInfo(alias);
				if (memInfo == null)
					return alias;
				return memInfo.Name;
			}
			return alias;
		}
	}

	public class ReflectionTypeInfo
	{
		/// <summary>
		/// Keyed by alias, so a second member added under the same alias replaces the first.
		/// </summary>
		Dictionary<string, ReflectionMemberInfo> _memberAliasToMemberInfo = new Dictionary<string, ReflectionMemberInfo>();
		/// <summary>
		/// A list, so duplicates are kept and RemoveTypeAlias drops only the first match.
		/// </summary>
		List<string> _typeAliases = new List<string>();

		public ReflectionTypeInfo()
		{
		}

		public string TypeName { get; set; }

		public IEnumerable<string> TypeAliases
		{
			get
			{
				return _typeAliases;
			}
		}

		public void AddTypeAlias(string typeAlias)
		{
			_typeAliases.Add(typeAlias);
		}

		public void AddTypeAliases(string[] typeAliases)
		{
			_typeAliases.AddRange(typeAliases);
		}

		public bool ContainsTypeAlias(string typeAlias)
		{
			return _typeAliases.Contains(typeAlias);
		}

		public void RemoveTypeAlias(string typeAlias)
		{
			_typeAliases.Remove(typeAlias);
		}

		public IEnumerable<ReflectionMemberInfo> MembersAliases
		{
			get
			{
				return _memberAliasToMemberInfo.Values;
			}
		}

		public ReflectionMemberInfo GetMemberInfo(string alias)
		{
			ReflectionMemberInfo info = null;
			if (_memberAliasToMemberInfo.TryGetValue(alias, out info))
				return info;

			return null;
		}

		public void AddMemberAlias(string name, string alias)
		{
			_memberAliasToMemberInfo[alias] = new ReflectionMemberInfo()
			{
				Name = name,
				Alias = alias,
			};
		}

		public bool ContainsMemberAlias(string alias)
		{
			return _memberAliasToMemberInfo.ContainsKey(alias);
		}

		public void RemoveMemberAlias(string alias)
		{
			_memberAliasToMemberInfo.Remove(alias);
		}
	}

	public class ReflectionMemberInfo
	{
		public ReflectionMemberInfo()
		{
		}

		public string Name { get; set; }
		public string Alias { get; set; }
	}
}
