/*
 * Extension methods on Type that resolve dotted member paths, read and write values along them,
 * find generic base or interface implementations, discover extension methods in loaded assemblies,
 * and produce short C# type names. GetPathMember walks a path one segment at a time, and the
 * property type or method return type of each step becomes the type searched in the next. Type
 * descriptors from GetPropertyDescriptor are tried before plain reflection. GetPath and SetPath
 * work on instances through Alnotor.Evaluation.DefaultParseMember, converting assigned values with
 * Alnotor.Convertion.Convert. Found extension methods are cached per type in a static dictionary
 * that is filled on first request and never cleared.
 */
using System.ComponentModel;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Data;


namespace System
{
	public static class Type_ExtesionMethods
	{
		public static bool IsAnonimous(this Type type)
		{
			if(type == null) throw new NullReferenceException();
			// The test is on the name only, so any type whose name starts with "<>" counts as
			// anonymous.
			return type.Name.StartsWith("<>");
		}

		/// <summary>
		/// The path is as the following: property.childProperty.method().lastProperty
		/// </summary>
		/// <param name="type">Start point</param>
		/// <param name="path">Path</param>
		public static PropertyInfo GetPathProperty(this Type type, string path)
		{
			return type.GetPathMember(path) as PropertyInfo;
		}

		public static MemberInfo GetPathMember(this Type type, string path)
		{
			if(path == null) throw new ArgumentNullException("path");
			if(path.IndexOf('.') == -1)
			{
				// A single segment ending in "()" matches only a public parameterless method on
				// the type itself; unlike the multi-segment branch below, it never falls back to
				// extension methods.
				if(path.EndsWith("()"))	return type.GetMethod(path.Substring(0, path.Length - 2), new Type[0]);

				{ var ret = type.GetPropertyDescriptor(path); if(ret != null) return ret.GetPropertyInfo(); }
				return type.GetProperty(path);
			}

			// After each segment exactly one of these is non-null, so the result is the kind of
			// member named by the final segment.
			PropertyInfo lastProperty = null;
			MethodInfo lastMethod = null;
			string[] parts = path.Split('.');
			foreach(var prop in parts)
			{
				if(prop.EndsWith("()"))
				{
					// For "Items.Count()", Items is resolved first, then Count is looked up on the
					// type of Items, falling back to a parameterless extension method on that
					// type.
					lastMethod = type.GetMethod(prop.Substring(0, prop.Length - 2), new Type[0]);
					if(lastMethod == null)
					{
						lastMethod = type.GetExtensionMethod(prop.Substring(0, prop.Length - 2), new Type[0]);
						if(lastMethod == null)	return null;
					}
					lastProperty = null;
					// The next segment is resolved against what the method returns.
					type = lastMethod.ReturnType;
				}
				else
				{
					{ var ret = type.GetPropertyDescriptor(prop); if(ret != null) lastProperty = ret.GetPropertyInfo(); else
					{
						lastProperty = type.GetProperty(prop);
						// Any segment that cannot be resolved makes the whole path resolve to
						// null.
						if(lastProperty == null) return null;
					} }

					lastMethod = null;
					type = lastProperty.PropertyType;
				}
			}

			if(lastProperty != null) return lastProperty;
			return lastMethod;
		}

		public static object GetPath(this Type type, string path, object obj)
		{
			if(path == null) throw new ArgumentNullException("path");
			// The type argument is not used; every step works on the runtime object. Segments are
			// trimmed only in the multi-segment case.
			if(path.IndexOf('.') == -1) return Alnotor.Evaluation.DefaultParseMember(obj, path);

			foreach(var prop in path.Split('.'))
			{
				obj = Alnotor.Evaluation.DefaultParseMember(obj, prop.Trim());
				// A null reached part-way through stops the walk instead of being passed to the
				// next segment.
				if(obj == null) return null;
			}

			return obj;
		}

		public static void SetPath(this Type type, string path, object obj, object value)
		{
			if(path == null) throw new ArgumentNullException("path");

			// For "Address.City", i is 7, the owner becomes the value of "Address" and the
			// property set is "City".
			int i = path.LastIndexOf('.');
			if(i != -1)
			{
				obj = GetPath(type, path.Substring(0, i), obj);
				path = path.Substring(i + 1);
			}

			{ var prop = obj.GetPropertyDescriptor(path); if(prop != null)
			{
				// The descriptor route wins over reflection, and the value is converted to the
				// descriptor's property type before assignment.
				prop.SetValue(obj, Alnotor.Convertion.Convert(value, prop.PropertyType));
				return;
			} }

			// This lookup uses the type passed in for single-segment paths, and the runtime type
			// of the owner reached through the path otherwise.
			var pi = (i != -1 ? obj.GetType() : type).GetProperty(path);
			// When neither lookup finds the name, the method returns without assigning or
			// throwing.
			if(pi != null)
			{
				pi.SetValue(obj, Alnotor.Convertion.Convert(value, pi.PropertyType), null);
				return;
			}
		}

		/// <summary>
		/// Returns a PropertyDescriptor for a type. Probes the type and its base types.
		/// Specifically designed to support TypeDescriptor.TypeProvider scenarios.
		/// </summary>
		public static PropertyDescriptor GetPropertyDescriptor(this Type type, string propertyName)
		{
			// Types that are not ICustomTypeDescriptor get null, so callers fall back to plain
			// reflection.
			if(!typeof(ICustomTypeDescriptor).IsAssignableFrom(type)) return null;

			for(var t = type; t != typeof(object); t = t.BaseType)
			{
				// Without FlattenHierarchy, GetMethod sees only statics declared on t itself,
				// which is why each base type is probed in turn up to, but not including, object.
				var gpm = t.GetMethod("GetPropertiesStatic",
					BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static,
					null, new Type[] { typeof(Type) }, null);
				if(gpm != null)
				{
					// The static method is always called with the original type, not the base type
					// where it was found; the first collection returned decides the answer, even
					// when it lacks the name.
					var props = gpm.Invoke(null, new object[] { type }) as PropertyDescriptorCollection;
					if(props != null) return props[propertyName];
				}
			}
			return null;
		}

		/// <summary>
		/// For a class definition the base chain is walked, so ObservableCollection&lt;int&gt;
		/// matches Collection&lt;&gt;; for an interface definition, List&lt;int&gt; matches
		/// IEnumerable&lt;&gt; through its interfaces.
		/// </summary>
		public static bool IsGenericImplementation(this Type type, Type genericTypeDefinition)
		{
			if(type == null) return false;

			Type[] interfaces;
			if(genericTypeDefinition.IsInterface)
			{
				if(type.IsInterface && type.IsGenericType && type.GetGenericTypeDefinition() == genericTypeDefinition)
					return true;

				interfaces = type.GetInterfaces();
				foreach(var it in interfaces)
					if(it.IsGenericType && it.GetGenericTypeDefinition() == genericTypeDefinition)
						return true;
			}
			else
			{
				do
				{
					if(type.IsGenericType && type.GetGenericTypeDefinition() == genericTypeDefinition)
						return true;
					type = type.BaseType;
				}
				while(type != null);
			}

			if(type != null)
			{
				interfaces = type.GetInterfaces();
				foreach(var it in interfaces)
					if(it.IsGenericType && it.GetGenericTypeDefinition() == genericTypeDefinition)
						return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the constructed match rather than a flag, e.g. List&lt;string&gt; with
		/// IList&lt;&gt; gives IList&lt;string&gt;.
		/// </summary>
		public static Type GetGenericImplementation(this Type type, Type genericTypeDefinition)
		{
			if(type == null) return null;

			Type[] interfaces;
			if(genericTypeDefinition.IsInterface)
			{
				interfaces = type.GetInterfaces();
				foreach(var it in interfaces)
					if(it.IsGenericType && it.GetGenericTypeDefinition() == genericTypeDefinition)
						return it;
			}
			else
			{
				do
				{
					if(type.IsGenericType && type.GetGenericTypeDefinition() == genericTypeDefinition)
						return type;
					type = type.BaseType;
				}
				while(type != null);
			}

			if(type != null)
			{
				interfaces = type.GetInterfaces();
				foreach(var it in interfaces)
					if(it.IsGenericType && it.GetGenericTypeDefinition() == genericTypeDefinition)
						return it;
			}
			return null;
		}

		/// <summary>
		/// Keyed by the extended type; each entry reflects the assemblies loaded when that type was
		/// first asked for.
		/// </summary>
		private static Dictionary<Type, List<MethodInfo>> extensionMethodsLookup = new Dictionary<Type, List<MethodInfo>>();

		// Gets first extension method for the extendedType.
		public static MethodInfo GetExtensionMethod(this Type extendedType, string name)
		{
			var MIs = extendedType.GetExtensionMethods()
				.Cast<MethodInfo>()
				.Where(mi => mi.Name == name);

			// More than one method with the name throws; none gives null.
			if(MIs.Count() > 1) throw new AmbiguousMatchException(string.Format("Ambiquous MethodInfo matches found for '{0}' method name.", name));
			return MIs.FirstOrDefault();
		}

		/// <summary>
		/// Gets all extension methods available for public static extension methods 
		/// of the extendedType.
		/// </summary>
		public static IEnumerable<MethodInfo> GetExtensionMethods(this Type extendedType, string name)
		{
			// All methods with the name are returned, with no ambiguity check.
			return extendedType.GetExtensionMethods()
				.Cast<MethodInfo>()
				.Where(mi => mi.Name == name);
		}

		public static MethodInfo GetExtensionMethod(this Type extendedType, string name, Type[] types)
		{
			var MIs = extendedType.GetExtensionMethods()
				.Cast<MethodInfo>()
				.Where(mi => mi.Name == name);

			foreach(var mi in MIs)
			{
				var mi_params = mi.GetParameters();
				// The first parameter is the extended instance, so only the remaining ones are
				// compared, by exact type identity: types {int} matches Foo(this X x, int n) but
				// not Foo(this X x, long n).
				if(mi_params.Length != types.Length + 1) continue;

				int i = 0;
				for(; i < types.Length; i++)
				{
					if(mi_params[i + 1].ParameterType != types[i]) break;
				}
				// The first match in cache order is returned.
				if(i == types.Length) return mi;
			}

			return null;
		}

		/// <summary>
		/// Gets all extension methods available for public static extension methods 
		/// of the extendedType.
		/// </summary>
		public static IList<MethodInfo> GetExtensionMethods(this Type extendedType)
		{
			List<MethodInfo> eMIs;
			if(extensionMethodsLookup.TryGetValue(extendedType, out eMIs)) return eMIs;

			eMIs = new List<MethodInfo>();

			Assembly[] assems = AppDomain.CurrentDomain.GetAssemblies();
			foreach(var assem in assems)
			{
				// Static classes are both sealed and abstract; only the sealed flag and the
				// ExtensionAttribute are checked here.
				var allEMIs = assem.GetTypes()

					// extension method candidates are
					// defined in non-nested, non-generic,
					// sealed, and "static" classes
					.Where(type => type.IsSealed && 
					       !type.IsGenericType && 
					       !type.IsNested && 
					       type.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false))

					// ... here they are:
					.SelectMany(type => type.GetMethods(BindingFlags.Static |
					                                    BindingFlags.Public)
					            , (type, method) => method);


				// Non-generic methods match when their first parameter accepts the type, e.g. one
				// taking IEnumerable matches List<int>.
				var simpleEMIs = allEMIs
					.Where(method => !method.IsGenericMethod && !method.IsGenericMethodDefinition)

					// extension methods are defined as
					// static methods with an ExtensionAttribute
					// on the static class and an ExtensionAttribute
					// on the method
					.Where(method => method.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false))

					// simple case: not a generic type
					.Where(method => method.GetParameters()[0]
					       .ParameterType.IsAssignableFrom(extendedType));

				// Generic methods match only when the first parameter type is a generic type whose
				// definition extendedType implements; a bare T parameter does not match this way.
				var genericEMIs = allEMIs
					.Where(method => method.IsGenericMethodDefinition)

					// extension methods are defined as
					// static methods with an ExtensionAttribute
					// on the static class and an ExtensionAttribute
					// on the method
					.Where(method => method.IsDefined(typeof(System.Runtime.CompilerServices.ExtensionAttribute), false))

					// complex case: generic type
					.Where(method => { var pt = method.GetParameters()[0].ParameterType; return pt.IsGenericType && extendedType.IsGenericImplementation(pt.GetGenericTypeDefinition()); });

				// Within each assembly non-generic matches come before generic ones, which decides
				// what GetExtensionMethod picks first.
				eMIs.AddRange(simpleEMIs);
				eMIs.AddRange(genericEMIs);
			}

			extensionMethodsLookup.Add(extendedType, eMIs);
			return eMIs;
		}


		public static string GetShortName(this Type type)
		{
			// Defaults give plain short names without namespaces.
			return GetShortName(type, false, false);
		}

		public static string GetShortName(this Type type, bool onlyForKnown, bool addGlobal)
		{
			// Only the listed types get keyword aliases; byte, char or decimal fall through to
			// their type names.
			if(type == null) return "(null)";
			if(type == typeof(bool)) return "bool";
			if(type == typeof(short)) return "short";
			if(type == typeof(ushort)) return "ushort";
			if(type == typeof(int)) return "int";
			if(type == typeof(uint)) return "uint";
			if(type == typeof(long)) return "long";
			if(type == typeof(ulong)) return "ulong";
			if(type == typeof(float)) return "float";
			if(type == typeof(double)) return "double";
			if(type == typeof(string)) return "string";
			if(type == typeof(object)) return "object";
			// Arrays recurse with the default flags, so int[][] becomes "int[][]" and the element
			// name never gets a namespace.
			if(type.IsArray) return GetShortName(type.GetElementType()) + "[]";
			// With onlyForKnown set, System.Guid gives "System.Guid", or "global::System.Guid"
			// when addGlobal is also set.
			if(onlyForKnown)
				if(addGlobal) return "global::" + type.FullName;
				else return type.FullName;
			// Generic types keep their arity suffix here, e.g. List<int> gives "List`1".
			return type.Name;
		}
	}
}
