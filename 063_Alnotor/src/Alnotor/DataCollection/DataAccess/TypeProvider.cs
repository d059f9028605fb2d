/*
 * Keeps a two-way map between types and the names used to write them, so a type can be written as
 * a name and resolved back. Add(Type) stores a type under its short name and its formatted full
 * name in typesLookup, and records its preferred name in namesLookup and its long name in
 * longNamesLookup. GetTypeName reads one of the two name tables according to UseLongNames. Both
 * GetTypeName and GetType register unknown types on first use, so lookups also grow the maps.
 * AddAssembly registers an assembly's public types in bulk, skipping assemblies that
 * SerializationContext already holds.
 */
namespace Alnotor.DataCollection.DataAccess
{
	using System;
	using System.Collections;
	using System.Reflection;

	public class TypeProvider
	{
		private bool useLongNames = false;
		/// <summary>
		/// Maps a name, short or formatted full, to its Type; a short name belongs to the first
		/// type registered under it.
		/// </summary>
		private Hashtable typesLookup = new Hashtable();
		/// <summary>
		/// Maps a Type to the name GetTypeName returns when UseLongNames is false.
		/// </summary>
		private Hashtable namesLookup = new Hashtable();
		private Hashtable longNamesLookup = new Hashtable();
		/// <summary>
		/// Assemblies whose types were already added, so AddAssembly scans each one only once.
		/// </summary>
		private ArrayList registeredAssemblies = new ArrayList();

		/// <summary>
		/// Registers common primitive and time types under Type.Name, so int, for example, resolves
		/// both ways as "Int32" as well as by its formatted full name.
		/// </summary>
		public TypeProvider()
		{
			Add(typeof(bool));
			Add(typeof(string));
			Add(typeof(short));
			Add(typeof(ushort));
			Add(typeof(int));
			Add(typeof(uint));
			Add(typeof(long));
			Add(typeof(ulong));
			Add(typeof(float));
			Add(typeof(double));
			Add(typeof(DateTime));
			Add(typeof(TimeSpan));
		}

		public bool UseLongNames
		{
			get { return useLongNames; }
			set { useLongNames = value; }
		}

		/// <summary>
		/// Binds a caller-chosen name, which must be non-null and hold a non-whitespace character;
		/// both the type and the name must be unused, else ArgumentException, so one name maps to
		/// one type.
		/// </summary>
		public void Add(Type type, string name)
		{
			ObjectOp.AssertNull(type, "type");
			StringOp.AssertWhitespaceOrNull(name, "name");

			if (namesLookup.Contains(type))
				throw new ArgumentException(string.Format("Type provider already contains {{{0}}} type.", type.FullName));

			if (typesLookup.Contains(name))
				throw new ArgumentException(string.Format("Type provider already contains name '{0}'.", name));

			typesLookup.Add(name, type);
			namesLookup.Add(type, name);
		}

		/// <summary>
		/// With replace set, both mappings are overwritten instead of throwing; with it clear this
		/// behaves like the two-argument overload.
		/// </summary>
		public void Add(Type type, string name, bool replace)
		{
			ObjectOp.AssertNull(type, "type");
			StringOp.AssertWhitespaceOrNull(name, "name");

			if (!replace)
				if (namesLookup.Contains(type))
					throw new ArgumentException(string.Format("Type provider already contains {{{0}}} type.", type.FullName));

			if (!replace)
				if (typesLookup.Contains(name))
					throw new ArgumentException(string.Format("Type provider already contains name '{0}'.", name));

			typesLookup[name] = type;
			namesLookup[type] = name;
		}

		public void Add(Type type)
		{
			ObjectOp.AssertNull(type, "type");
			
			// An already registered type is a no-op, which lets GetTypeName and AddAssembly call
			// this freely.
			if (namesLookup.Contains(type))
				return;
			
			if (typesLookup.Contains(SerializationContext.FormatFullName(type)))
				throw new ArgumentException(string.Format("Type provider already contains name '{0}'.", type.FullName));

			if (!namesLookup.Contains(type))
			{
				// Nested types have a '+' in FullName, and they get the formatted full name as
				// their preferred name instead of the short Name.
				if (type.FullName.IndexOf("+") == -1)
					namesLookup.Add(type, type.Name);
				else
					namesLookup.Add(type, SerializationContext.FormatFullName(type));
			}

			if (!namesLookup.Contains(SerializationContext.FormatFullName(type)))
				longNamesLookup.Add(type, SerializationContext.FormatFullName(type));

			if (!typesLookup.Contains(SerializationContext.FormatFullName(type)))
				typesLookup.Add(SerializationContext.FormatFullName(type), type);

			// The short name is claimed only if free, so later types with the same Name resolve
			// only by their full name.
			if (!typesLookup.Contains(type.Name))
				typesLookup.Add(type.Name, type);
		}

		public void AddAssembly(Assembly assembly)
		{
			if (assembly == null)
				throw new ArgumentNullException("assembly");

			if (SerializationContext.RegisteredAssemblies.Contains(assembly))
				return;

			if (!registeredAssemblies.Contains(assembly))
			{
				registeredAssemblies.Add(assembly);

				Type[] types = assembly.GetTypes();

				for (int i = 0; i < types.Length; i++)
				{
					Type type = types[i];

					// Type.IsPublic is true only for top-level public types, so nested types are
					// not added here; types whose short Name is already mapped are skipped too.
					if (type.IsPublic && !typesLookup.Contains(type.Name))
						Add(type);
				}
			}
		}

		public string GetTypeName(object component)
		{
			if (component == null)
				throw new ArgumentNullException("component");

			if (component is Type)
			{
				Type type = component as Type;
				// A Type marked as a reference entity is named as itself; any other object,
				// including other Type instances, is named by its runtime type.
				EntityTypeAttribute attribute = Attribute.GetCustomAttribute(type, typeof(EntityTypeAttribute)) as EntityTypeAttribute;

				if (attribute != null && attribute.TypeCode == EntityTypeCode.Reference)
					return GetTypeName(type);
			}

			return GetTypeName(component.GetType());
		}

		public string GetTypeName(Type componentType)
		{
			if (componentType == null)
				throw new ArgumentNullException("componentType");

			string name;

			if (useLongNames)
				name = longNamesLookup[componentType] as string;
			else
				name = namesLookup[componentType] as string;

			if (name != null)
				return name;
			else
			{
				// An unknown type is registered on the spot, and the name is then read from
				// namesLookup.
				Add(componentType);
				return namesLookup[componentType] as string;
			}
		}

		public Type GetType(string typeName)
		{
			if (typeName == null)
				throw new ArgumentNullException("typeName");

			// Registered names are tried first, then SerializationContext, and whatever it finds
			// is registered; null comes back when neither resolves the name.
			Type type = typesLookup[typeName] as Type;

			if (type == null)
			{
				type = SerializationContext.GetType(typeName);

				if (type != null && !namesLookup.Contains(type))
					Add(type);
			}

			return type;
		}
	}
}
