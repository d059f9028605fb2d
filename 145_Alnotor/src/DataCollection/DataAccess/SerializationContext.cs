using System;
using System.Xml.Serialization;
using System.Collections;
using System.Reflection;
using System.Threading;

namespace Alnotor.DataCollection.DataAccess
{
	/// <summary>
	/// Serialization context used in polimorphic deserialization
	/// Keeps instance of serialization reader.
	/// </summary>
	public sealed class SerializationContext
	{
		/// <summary>
		/// Shared cache from type name to Type for the whole process. It holds both short names and
		/// '+'-to-'-' formatted full names, and every access goes through lock(typesLookup).
		/// </summary>
		private static Hashtable typesLookup;
		private static ISerializationReader defaultReader;
		private static ArrayList tryOutNamespaces;
		private static Hashtable readers;
		private static AssemblyCollection registeredAssemblies;

		/// <summary>
		/// List that drops duplicate values. Its lock is static, so it is shared by every instance,
		/// and GetType takes the same lock to read tryOutNamespaces while it iterates.
		/// </summary>
		class InnerThreadSafeDistinctArrayList : ArrayList
		{
			public static ReaderWriterLock Rwl = new ReaderWriterLock();

			public override int Add(object value)
			{
				Rwl.AcquireWriterLock(-1);

				try
				{
					if (!this.Contains(value))
					{
						return base.Add(value);
					}
					// When the value is already present, this returns 0 rather than its real
					// index, so callers cannot use the result to locate the item.
					return 0;
				}
				finally
				{
					Rwl.ReleaseWriterLock();
				}
			}

			public override bool Contains(object item)
			{
				Rwl.AcquireReaderLock(-1);

				try
				{
					return base.Contains(item);
				}
				finally
				{
					Rwl.ReleaseReaderLock();
				}
			}
		}

		/// <summary>
		/// Thread-safe collection of registered assemblies.
		/// </summary>
		public class AssemblyCollection : ICollection
		{
			#region Field - registeredAssemblies (private ArrayList)
			private ArrayList registeredAssemblies;
			#endregion

			#region Field - Rwl (ReaderWriterLock)
			/// <summary>
			/// Public so that callers can hold the reader lock across an enumeration, as GetType
			/// does, because GetEnumerator itself takes no lock.
			/// </summary>
			public ReaderWriterLock Rwl = new ReaderWriterLock();
			#endregion

			#region Constructor
			internal AssemblyCollection()
			{
				registeredAssemblies = new ArrayList();
			}
			#endregion

			#region Properties

			#region Property - IsSynchronized (bool)
			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}
			#endregion

			#region Property - Count
			public int Count
			{
				get
				{
					Rwl.AcquireReaderLock(-1);
					try
					{
						return registeredAssemblies.Count;
					}
					finally
					{
						Rwl.ReleaseReaderLock();
					}
				}
			}
			#endregion

			#endregion
			
			#region Methods

			#region Method - Add
			public void Add(Assembly assembly)
			{
				if (assembly == null)
					throw new ArgumentNullException("assembly");

				Rwl.AcquireWriterLock(-1);
				try
				{					
					if (!registeredAssemblies.Contains(assembly))
						registeredAssemblies.Insert(0, assembly);
				}
				finally
				{
					Rwl.ReleaseWriterLock();
				}
			}
			#endregion
			
			#region Method - Contains
			public bool Contains(Assembly assembly)
			{
				Rwl.AcquireReaderLock(-1);
				try
				{
					return registeredAssemblies.Contains(assembly);
				}
				finally
				{
					Rwl.ReleaseReaderLock();
				}
			}
			#endregion

			#region Method - Remove
			public void Remove(Assembly assembly)
			{
				Rwl.AcquireWriterLock(-1);
				try
				{
					registeredAssemblies.Remove(assembly);
				}
				finally
				{
					Rwl.ReleaseWriterLock();
				}
			}
			#endregion

			#region ICollection Members

			public void CopyTo(Array array, int index)
			{
				Rwl.AcquireReaderLock(-1);
				try
				{
					registeredAssemblies.CopyTo(array, index);
				}
				finally
				{
					Rwl.ReleaseReaderLock();
				}
			}

			public object SyncRoot
			{
				get
				{
					return registeredAssemblies.SyncRoot;
				}
			}

			#endregion
			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				// Enumerates without locking; callers must hold Rwl as a reader for as long as
				// they enumerate.
				return registeredAssemblies.GetEnumerator();
			}

			#endregion

			#endregion
		}
		static SerializationContext()
		{
			typesLookup = new Hashtable();


			tryOutNamespaces = new InnerThreadSafeDistinctArrayList();
			readers = new Hashtable();
			registeredAssemblies = new AssemblyCollection();

			// The lookup tables are keyed by short Name, so "String" and "Int32" resolve directly
			// without any assembly scan.
			lock(typesLookup)
			{
				typesLookup.Add(typeof(string).Name, typeof(string));
				typesLookup.Add(typeof(bool).Name, typeof(bool));
				typesLookup.Add(typeof(char).Name, typeof(char));
				typesLookup.Add(typeof(short).Name, typeof(short));
				typesLookup.Add(typeof(ushort).Name, typeof(ushort));
				typesLookup.Add(typeof(int).Name, typeof(int));
				typesLookup.Add(typeof(uint).Name, typeof(uint));
				typesLookup.Add(typeof(long).Name, typeof(long));
				typesLookup.Add(typeof(ulong).Name, typeof(ulong));
				typesLookup.Add(typeof(decimal).Name, typeof(decimal));
				typesLookup.Add(typeof(float).Name, typeof(float));
				typesLookup.Add(typeof(double).Name, typeof(double));
			}
		}

		private SerializationContext()
		{
		}

		/// <summary>
		/// Gets or sets default serialization reader
		/// </summary>
		public static ISerializationReader DefaultReader
		{
			get{return defaultReader;}
			set{defaultReader = value;}
		}

		/// <summary>
		/// Gets collection of Namespace string values.
		/// </summary>
		public static ArrayList TryOutNamespaces
		{
			get{return tryOutNamespaces;}
		}
		
		/// <summary>
		/// Adds entity serialization reader. It can be used late.
		/// </summary>
		/// <param name="entityName">Entity name</param>
		/// <param name="reader">Entity reader</param>
		public static void AddReader(string entityName, ISerializationReader reader)
		{
			if(entityName == null)
				throw new ArgumentNullException("entityName");

			lock(readers)
			{
				// A null reader is stored as given, and GetReader then treats that entity as
				// unregistered and falls back to the default reader.
				readers[entityName] = reader;
			}
		}

		/// <summary>
		/// Gets entity serialization reader.
		/// If entity not register default reader is used.
		/// If default reader is null throws InvalidOperationException.
		/// </summary>
		/// <param name="entityName">Entity name</param>
		/// <returns>Entity serialization reader</returns>
		public static ISerializationReader GetReader(string entityName)
		{
			lock(readers)
			{
				object reader = readers[entityName];

				if(reader != null)			
					return (ISerializationReader)reader;
			
				if(defaultReader == null)
					throw new InvalidOperationException("No default reader had been set.");
			
				return defaultReader;
			}
		}
		
		/// <summary>
		/// Formats the full name of the type, replacing '+' with '-'. 
		/// </summary>
		/// <param name="type">Type</param>
		/// <returns>Full name for specified type.</returns>
		public static String FormatFullName(System.Type type)
		{
			// Nested types have full names such as "A+B". The '+' is swapped for '-' here, and
			// UnformatFullName reverses it, because any '-' in a name is turned back into '+'.
			return FormatFullName(type.FullName);			
		}
		
		/// <summary>
		/// Formats the full type name, replacing '+' with '-'. 
		/// </summary>
		/// <param name="fullTypeName">Full type name</param>
		/// <returns>Formatted full type name.</returns>
		public static String FormatFullName(String fullTypeName)			
		{
			return fullTypeName.Replace("+", "-");				
		}

		/// <summary>
		/// Restores the full type name, replacing '-' with '+'. 
		/// </summary>
		/// <param name="fullTypeName">Formatted full type name</param>
		/// <returns>Full type name.</returns>
		public static String UnformatFullName(String fullTypeName)			
		{
			return fullTypeName.Replace("-", "+");				
		}

		/// <summary>
		/// Gets the type using it's name. 
		/// </summary>
		/// <param name="typeName">Type name</param>
		/// <returns>Type object or null if it is not found.</returns>
		public static Type GetType(string typeName)
		{
			if(typeName == null)
				throw new ArgumentNullException("typeName");

			Type t = null;
		
			lock(typesLookup)
			{
				// Hashtable returns null for a missing key, so the lookup goes on to the slower
				// searches.
				t = typesLookup[typeName] as Type;

				if(t != null)
					return t;
			}

			string normalizedTypeName = UnformatFullName(typeName);

				InnerThreadSafeDistinctArrayList.Rwl.AcquireReaderLock(-1);
				try
				{

					// The namespace loop is the outer one: every registered assembly is tried
					// under the first namespace before the second namespace is used. If
					// tryOutNamespaces is empty, registered assemblies are never searched at all.
					foreach (string ns in tryOutNamespaces)
					{
						registeredAssemblies.Rwl.AcquireReaderLock(-1);
						try
						{
							foreach (Assembly asm in registeredAssemblies)
							{
								t = asm.GetType(normalizedTypeName);
								if (t != null)
								{
									lock (typesLookup)
									{
										// Caching is by short Name and the first entry wins, so
										// later types with the same short name in other namespaces
										// never replace it.
										if (!typesLookup.ContainsKey(t.Name))
											typesLookup.Add(t.Name, t);
									}
									return t;
								}

								t = asm.GetType(ns + '.' + normalizedTypeName);
								if (t != null)
								{
									lock (typesLookup)
									{
										if (!typesLookup.ContainsKey(t.Name))
											typesLookup.Add(t.Name, t);													
									}
									return t;
								}
							}							
						}
						finally
						{
							registeredAssemblies.Rwl.ReleaseReaderLock();
						}
					}					
				}
				finally
				{
					InnerThreadSafeDistinctArrayList.Rwl.ReleaseReaderLock();
				}

			// This result is returned without being cached, so the same name will call
			// Type.GetType again on every request.
			t = Type.GetType(UnformatFullName(typeName));
			if ( t != null )
			{
				return t;
			}

			Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly asm in asms)
			{
				t = asm.GetType(normalizedTypeName);
				if (t != null)
				{
					lock (typesLookup)
					{
						if (!typesLookup.ContainsKey(t.Name))
							typesLookup.Add(t.Name, t);
					}
					return t;
				}

				Type[] localTypes;
				try
				{
					localTypes = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException rtle)
				{
					// When only some types load, rtle.Types contains null entries for the ones
					// that failed, which is why the loop below skips nulls.
					localTypes = rtle.Types;;
				}				

				for (int index=0; index<localTypes.Length;index++)
				{
					Type localType = localTypes[index];
					if(localType == null)
						continue;
					// This compares against the raw typeName and not the unformatted one, so a
					// formatted name such as "A-B" matches here only through the asm.GetType call
					// above.
					if (localType.FullName == typeName || localType.Name == typeName)
					{
						string formattedFullName = FormatFullName(localType.FullName);
						lock(typesLookup)
						{
							if(!typesLookup.ContainsKey(formattedFullName))
								typesLookup.Add(formattedFullName, localType);
							// This overwrites any existing short-name entry, unlike the other
							// branches, so the most recent match wins.
							typesLookup[localType.Name] = localType;
						}
						return localType;
					}
				}					
			}
			
			return null;
		}

		/// <summary>
		/// Gets object identifier based on the object.
		/// It uses entity name to get object type name and go through
		/// all properties to get all primary keys values.
		/// </summary>
		/// <param name="obj">Entity object</param>
		/// <returns>Object identifier</returns>
		public static string GetObjectId(Object obj)
		{
			if(obj == null)
				throw new ArgumentNullException("obj");
			
			EntityBindAttribute nameAttribute = EntityBindAttribute.GetAttribute(obj.GetType());

			string id;
			if (nameAttribute == null)
				id = obj.GetType().FullName;
			else
				id = nameAttribute.EntityName;
				
			ArrayList keys = new ArrayList();
			PropertyInfo[] properties = obj.GetType().GetProperties();

			foreach(PropertyInfo pi in properties)
			{
				// Keys are taken in the order GetProperties returns them, and that order is not
				// guaranteed. For example, an entity named "Order" with keys 5 and 7 gives the id
				// "Order-5-7".
				if(Attribute.IsDefined(pi, typeof(PrimaryAttribute)))
				{
					object primaryKey = pi.GetValue(obj, null);
					// A null key becomes the literal "null", so a null key and a key whose value
					// is the string "null" give the same id.
					if(primaryKey == null)
						keys.Add("null");
					else
						keys.Add(Convertion.ToString(primaryKey));
				}
			}

			// With no primary keys the id ends with a trailing '-', for example "Order-".
			return id + '-' + string.Join("-", (string[])keys.ToArray(typeof(string)));
		}

		/// <summary>
		/// Gets entity name from object identifier.
		/// </summary>
		/// <param name="oid">Object identifer</param>
		/// <returns>Entity name</returns>
		public static string GetEntityNameFromOid(string oid)
		{
			if(oid == null)
				throw new ArgumentNullException("oid");

			// The entity name ends at the first '-'. An id built from a formatted nested-type name
			// such as "A-B-5" therefore yields only "A".
			int firstSplitter = oid.IndexOf('-');
			if(firstSplitter == -1)
                return null;
			
			return oid.Substring(0, firstSplitter);
		}

		/// <summary>
		/// Gets entity type from object identifier.
		/// </summary>
		/// <param name="oid">Object identifer</param>
		/// <returns>Entity type</returns>
		public static Type GetEntityTypeFromOid(string oid)
		{
			if(oid == null)
				throw new ArgumentNullException("oid");

			return SerializationContext.GetType(SerializationContext.GetEntityNameFromOid(oid));			
		}

		public static AssemblyCollection RegisteredAssemblies
		{
			get{return registeredAssemblies;}
		}
	}
}
