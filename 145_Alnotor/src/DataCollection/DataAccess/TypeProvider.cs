using System;
using System.Collections;
using System.Reflection;

namespace Alnotor.DataCollection.DataAccess
{
	/// <summary>
	/// Controls type and types names mappings.
	/// </summary>
	public class TypeProvider
	{
		#region Field UseLongNames
		/// <summary>
		/// Only GetTypeName reads this flag. GetType resolves both short and formatted full names,
		/// because Add(Type) registers both forms.
		/// </summary>
		private bool useLongNames;
		#endregion

		#region Field - typesLookup (Hashtable)
		/// <summary>
		/// Maps names to types. Each type can be reached through several names, unlike namesLookup,
		/// which holds one name per type.
		/// </summary>
		private Hashtable typesLookup = new Hashtable();
		#endregion

		#region Field - namesLookup (Hashtable)
		protected Hashtable namesLookup = new Hashtable();
		#endregion

		#region Field - longNamesLookup (Hashtable)
		private Hashtable longNamesLookup = new Hashtable();
		#endregion

		#region Field - registeredAssemblies (ArrayList)
		protected ArrayList registeredAssemblies = new ArrayList();
		#endregion

		#region Field - notFoundTypesLookup (Hashtable)
		/// <summary>
		/// Remembers names that failed to resolve, so they are not scanned again. Nothing ever
		/// removes an entry, so a type added afterwards stays unresolved under that name.
		/// </summary>
		protected Hashtable notFoundTypesLookup = new Hashtable();
		#endregion

		/// <summary>
		/// default constructor
		/// </summary>
		public TypeProvider() 
		{
			Add(typeof(System.Boolean));
      Add(typeof(System.String)); 
			Add(typeof(System.Int16));
			Add(typeof(System.UInt16));
			Add(typeof(System.Int32));
			Add(typeof(System.UInt32));
      Add(typeof(System.Int64));
      Add(typeof(System.UInt64));
			Add(typeof(System.Single));
			Add(typeof(System.Double));
			Add(typeof(System.DateTime));
			Add(typeof(System.TimeSpan));
			// These give fixed wire names to COM objects and safe arrays, which have no useful
			// name of their own.
			Add(typeof(ComObjectStub), "__ComObject");
			Add(typeof(object[]), "__SafeArray");
			Add(typeof(string[]), "__SafeStringArray");
		}

		/// <summary>
		/// If true server is serializing with long names, client will resolve them in types names mapping.
		/// </summary>
		public bool UseLongNames
		{
			get
			{
				return useLongNames;
			}
			set
			{
				useLongNames = value;
			}
		}

		/// <summary>
		/// Adds specified Type and its name to types mapping.
		/// Throws ArgumentException if the Type or its name is already added to the mapping.
		/// </summary>
		/// <param name="type">Type</param>
		/// <param name="name">Name</param>
		public void Add(Type type, string name)
		{
			ObjectOp.AssertNull(type, "type");
			StringOp.AssertWhitespaceOrNull(name, "name");

			if(namesLookup.Contains(type))
				throw new ArgumentException(string.Format("Type provider already contains {{{0}}} type.", type.FullName));
			if(typesLookup.Contains(name))
				throw new ArgumentException(string.Format("Type provider already contains name '{0}'.", name));
			
			typesLookup.Add(name, type);		
			namesLookup.Add(type, name);
		}

		public void AddToNamesLookup(Type type, string name)
		{
			ObjectOp.AssertNull(type, "type");
			StringOp.AssertWhitespaceOrNull(name, "name");

			// Changes only the name written for the type. typesLookup is left as it was, so the
			// new name will not resolve back to the type.
			namesLookup[type] = name;
		}
		
		/// <summary>
		/// Adds specified Type and its name to types mapping.
		/// Throws ArgumentException if the Type or its name is already added to the mapping.
		/// </summary>
		/// <param name="type">Type</param>
		/// <param name="name">Name</param>
		/// <param name="replace">If true the type and its name will be replaced even if they are already in this mapping.</param>
		public void Add(Type type, string name, bool replace)
		{
			ObjectOp.AssertNull(type, "type");
			StringOp.AssertWhitespaceOrNull(name, "name");

			if(!replace && namesLookup.Contains(type))
				throw new ArgumentException(string.Format("Type provider already contains {{{0}}} type.", type.FullName));
			if(!replace && typesLookup.Contains(name))
				throw new ArgumentException(string.Format("Type provider already contains name '{0}'.", name));
			
			typesLookup[name] = type;		
			namesLookup[type] = name;
		}

		/// <summary>
		/// Adds specified Type and its name to types mapping.
		/// Doesn't throw anything if the Type is already added to the mapping.
		/// </summary>
		/// <param name="type">Type</param>
		public void Add(Type type)
		{
			ObjectOp.AssertNull(type, "type");	
			
			string formattedFullName = SerializationContext.FormatFullName(type);
			
			// Each table has its own lock, so the three tables are updated separately and another
			// thread can see them partly filled.
			lock(namesLookup.SyncRoot)
			{
				if (namesLookup.Contains(type))
					return;

				// Top-level types are written under their short Name. Nested types use the
				// formatted full name, because short names of nested types collide more easily.
				if(type.FullName.IndexOf("+") == -1)				
					namesLookup.Add(type, type.Name);				
				else				
					namesLookup.Add(type, formattedFullName);				
			}

			lock(longNamesLookup.SyncRoot)
			{
				if(!longNamesLookup.Contains(type))
					longNamesLookup.Add(type, formattedFullName);
			}

			lock(typesLookup.SyncRoot)
			{
				if(!typesLookup.Contains(formattedFullName))
					typesLookup.Add(formattedFullName, type);
				
				if(!typesLookup.Contains(type.Name))
					typesLookup.Add(type.Name, type);
			}
		}

		public void AddAssembly(Assembly assembly)
		{
			if(assembly == null)
				throw new ArgumentNullException("assembly");

			// Assemblies registered globally are already searched through
			// SerializationContext.GetType, so they are not added again here.
			if(SerializationContext.RegisteredAssemblies.Contains(assembly))
				return;

			if(!registeredAssemblies.Contains(assembly))
				registeredAssemblies.Add(assembly);
		}

		public void AddAssemblyTypes(Assembly assembly, Type[] filterAttrs)
		{
			Type[] types;

			try
			{
				types = assembly.GetTypes();	
			}
			catch
			{
				return;
			}

			foreach(Type t in types)
			{
				if (t.IsPublic == false)
				{
					continue;
				}

				// A type is skipped when its short name is already mapped, so the first type
				// registered under that name keeps it.
				if(typesLookup.Contains(t.Name))				
				{
					continue;
				}

				if(filterAttrs != null && filterAttrs.Length > 0)
				{
					bool ok = false;
					Object[] attrs = null;

					try
					{
						attrs = t.GetCustomAttributes(false);
					}
					catch
					{
					}

					if (attrs != null)
					{
						foreach(Object attr in attrs)
						{
							foreach(Type ft in filterAttrs)
							{
								// This is true when the attribute's type is the filter type or a
								// base of it, which is the reverse of matching attributes derived
								// from the filter.
								if (attr.GetType().IsAssignableFrom(ft))
								{
							
									ok = true;
									break;
								}
							}
							if(ok)
								break;
						}
						if(ok)
							Add(t, t.Name, true);
					}
				}
				else
					Add(t, t.Name, true);
			}
		}
				
		/// <summary>
		/// Gets Type name for the object. If the object is a System.Type gets its instance name.
		/// Throws ArgumentNullException if component is null.
		/// </summary>
		/// <param name="component">Object or System.Type</param>
		/// <returns>The Type name string</returns>
		public string GetTypeName(object component)
		{
			if(component == null)
				throw new ArgumentNullException("component");

			if (component is System.Type)
			{
				Type componentType = (Type)component;
				object attributes = Attribute.GetCustomAttribute(componentType, typeof(EntityTypeAttribute));
				if(attributes is EntityTypeAttribute)
				{
					EntityTypeAttribute eta = (EntityTypeAttribute)attributes;
					// For a Type marked as a Reference entity, the name of that type is returned.
					// Any other Type is named as System.Type itself, through GetType() below.
					if (eta.TypeCode == EntityTypeCode.Reference)
						return GetTypeName(componentType);
				}
			}
			return GetTypeName(component.GetType());
		}

		/// <summary>
		/// Gets Type name for the specified Type.
		/// Throws ArgumentNullException if type is null.
		/// </summary>
		/// <param name="componentType">System.Type</param>
		/// <returns>The Type name string</returns>
		public string GetTypeName(Type componentType)
		{
			if(componentType == null)
				throw new ArgumentNullException("componentType");

			string name;
			if(useLongNames)
				name = longNamesLookup[componentType] as string;
			else
				name = namesLookup[componentType] as string;
			if(name != null)
				return name;

			// Add always fills namesLookup, so the name returned here is the short name even when
			// useLongNames is set.
			Add(componentType);

			return namesLookup[componentType] as string;
		}

		/// <summary>
		/// Gets Type for the specified type name.
		/// </summary>
		/// <param name="typeName">Type name</param>
		/// <returns>System.Type instance</returns>
		public Type GetType(string typeName)
		{
			if(typeName == null)
				throw new ArgumentNullException("typeName");

			if(notFoundTypesLookup.ContainsKey(typeName))			
				return null;
						
			Type t = typesLookup[typeName] as Type;

			if(t == null)
			{
				// Only the assemblies added to this provider are searched here. Globally
				// registered assemblies are handled by the SerializationContext.GetType fallback
				// below.
				foreach(string ns in SerializationContext.TryOutNamespaces)
				{
					foreach (Assembly asm in registeredAssemblies)
					{
						t = asm.GetType(typeName);
						if (t != null)
						{
							lock(typesLookup.SyncRoot)
							if(!typesLookup.ContainsKey(t.Name))
								typesLookup.Add(t.Name, t);
							return t;							
						}

						t = asm.GetType(ns + '.' + typeName);
						if(t != null)
						{
							lock(typesLookup.SyncRoot)
							if(!typesLookup.ContainsKey(t.Name))
								typesLookup.Add(t.Name, t);											
							return t;
						}
					}					
				}

				t = SerializationContext.GetType(typeName);

				if(t == null)
                    notFoundTypesLookup[typeName] = null;
				else
				{
					if(!namesLookup.Contains(t))
						Add(t);
				}
			}
			return t;
		}
	}
}
