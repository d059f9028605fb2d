/*
 * Maps the type, method and property names of this assembly to alias names read from an embedded
 * XML resource, and caches one ReflectionProxy per type. The static constructor loads that
 * resource into static tables: one case-insensitive alias-to-real-name table per type for methods,
 * one for properties, and a table of type aliases. GetMethodsTable, GetPropertiesTable and
 * GenerateXml read these tables, and AddAliasXml merges further documents into them. GenerateXml
 * and GenerateCreationMethods reflect over assembly types and write an alias XML file or C#
 * factory-method source to fixed file paths.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Alnotor.DataCollection.DataAccess;
using Alnotor.DataCollection;
using Alnotor.Common;
namespace Alnotor.Warehouse
{
	public class ReflectionAliases
	{
		private static bool initialized = false;
		private static XmlDocument generalAliasesXml = null;
		private static Hashtable nameToHashProperties;
		private static Hashtable nameToHashMethods;
		private static Hashtable typeNameToAlias;
		private static Hashtable typeToProxy = null;

		/// <summary>
		/// If LoadXml throws here, the type initializer fails, and later uses of the class in the
		/// same process fail too.
		/// </summary>
		static ReflectionAliases()
		{
			typeToProxy = Hashtable.Synchronized(new Hashtable());
			LoadXml();
		}
	
		/// <summary>
		/// Загружает названия свойств и методов из ресурса сборки
		/// </summary>
		private static void LoadXml()
		{
			// The three tables are recreated before loading, so calling this again drops aliases
			// merged earlier by AddAliasXml. initialized becomes true only after the whole load
			// succeeds.
			try
			{
				nameToHashProperties = new Hashtable();
				nameToHashMethods = new Hashtable();
				typeNameToAlias = new Hashtable();
				XmlDocument xml = new XmlDocument();
				System.IO.Stream stream = typeof(ReflectionAliases).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Reflection.ReflectionAliases.xml");
				if (stream == null) throw new Exception("LoadXml: xml-stream is null");
				xml.Load(stream);
				AddAliasXml(xml);
				initialized = true;
			}
			catch (Exception ex)
			{
				// Logs the error and rethrows it wrapped, so a missing or malformed resource stops
				// initialization.
				Log.Write("Не могу загрузить названия свойств и методов", ex);
                throw new Exception("Не могу загрузить названия свойств и методов", ex);
			}
		}

		public static void AddAliasXml(XmlDocument document)
		{
			// Expects a root Aliases element whose children are named by a type's full name. Each
			// child may hold Methods and Properties sections of Alias elements with realName and
			// alias attributes. For each type named, the tables are replaced, not merged.
			XmlElement aliases = document["Aliases"];
			foreach (XmlNode node in aliases.ChildNodes)
			{
				string name = node.Name;
				Hashtable hash = new Hashtable(new System.Collections.CaseInsensitiveHashCodeProvider(), new System.Collections.CaseInsensitiveComparer());
				Hashtable hashProp = new Hashtable(new System.Collections.CaseInsensitiveHashCodeProvider(), new System.Collections.CaseInsensitiveComparer());
				if (node.Attributes!=null && node.Attributes["alias"]!=null)
					typeNameToAlias[name] = node.Attributes["alias"].Value;
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.Name == "Methods")
					{
						foreach (XmlNode alNode in child.ChildNodes)
						{
							if (alNode.Name!="Alias") continue;
							// An Alias element missing either attribute throws on .Value and is
							// skipped by the empty catch. Method entries with an empty alias or
							// realName are also skipped; property entries are stored as read.
							try
							{
								string realName = alNode.Attributes["realName"].Value;
								string alias = alNode.Attributes["alias"].Value;
								if (alias == null || alias=="" || realName==null || realName=="") continue;
								// Keys ignore case, so a later alias that differs only in letter
								// case overwrites the earlier one.
								hash[alias] = realName;
							}
							catch {}
						}
					}
					else if (child.Name == "Properties")
					{
						foreach (XmlNode alNode in child.ChildNodes)
						{
							if (alNode.Name!="Alias") continue;
							try
							{
								string realName = alNode.Attributes["realName"].Value;
								string alias = alNode.Attributes["alias"].Value;
								hashProp[alias] = realName;
							}
							catch {}
						}
					}
						
				}
				nameToHashMethods[name] = hash;
				nameToHashProperties[name] = hashProp;
			}
		}

		/// <summary>
		/// Автоматически создает кальку для функций, свойств и элементов наборов.
		/// </summary>
		private static string GetAlias(string realName)
		{
			System.IO.Stream stream;

			// Loads GeneralAliases.xml on the first call and keeps it for later calls. It returns
			// the alias of the first entry whose realName matches exactly, with case, or an empty
			// string when none matches.
			if (generalAliasesXml == null) 
			{
				generalAliasesXml = new XmlDocument();
				stream = typeof(ReflectionAliases).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Reflection.GeneralAliases.xml");
				if (stream == null) throw new Exception("LoadXml: xml-stream is null");
				generalAliasesXml.Load(stream);
			}

			XmlElement aliases = generalAliasesXml["Aliases"];
			foreach (XmlNode node in aliases.ChildNodes)
			{
				string _realName = node.Attributes["realName"].Value;
				if (_realName == realName)
				{
					string alias = node.Attributes["alias"].Value;
					return alias;
				}
			}
			return "";
		}

		public static void GenerateXml()
		{
			XmlDocument document = new XmlDocument();
			XmlElement aliases = document.CreateElement("Aliases");
			document.AppendChild(aliases);
			// Only types that implement IReflect, other than ReflectionProxy itself, are written.
			// Each gets an element named by its full name that keeps its loaded type alias and
			// member aliases.
			Type[] types = typeof(ReflectionAliases).Assembly.GetTypes();
			foreach (Type type in types)
			{
				if (!typeof(IReflect).IsAssignableFrom(type)) continue;
				if (type == typeof(ReflectionProxy)) continue;
				Hashtable methods = GetMethodsTable(type);
				Hashtable properties = GetPropertiesTable(type);
				XmlElement el = document.CreateElement(type.FullName);
				aliases.AppendChild(el);
				string alias = typeNameToAlias[type.FullName] as string;
				if (alias!=null) el.SetAttribute("alias", alias);
				XmlElement xMethods = document.CreateElement("Methods");
				XmlElement xProperties = document.CreateElement("Properties");
				el.AppendChild(xMethods);
				el.AppendChild(xProperties);
				MethodInfo[] meths = type.GetMethods();
				ArrayList done = new ArrayList();
				foreach (MethodInfo meth in meths)
				{
					// Skips non-public methods, property accessors, repeated overload names, and
					// anything declared on BusinessObject, CollectionBase or object, except
					// AddNew.
					if (!meth.IsPublic) continue;
					if (done.Contains(meth.Name)) continue;
					if (meth.Name.StartsWith("get_") || meth.Name.StartsWith("set_")) continue;
					if ((meth.DeclaringType == typeof(BusinessObject) || meth.DeclaringType == typeof(CollectionBase) || meth.DeclaringType == typeof(object) )
						&& meth.Name != "AddNew") continue;
					
					done.Add( meth.Name );
					bool needToContunue = false;
					// Every stored alias that points at this method name is written, so one method
					// can get several Alias elements; an empty stored alias is filled from
					// GetAlias. A method with no stored alias gets one entry whose alias comes
					// from GetAlias and may be empty.
					foreach (DictionaryEntry entry in methods)
					{
						if (entry.Value.ToString() == meth.Name)
						{
							XmlElement alEl = document.CreateElement("Alias");
							string realName = entry.Value.ToString();
							alEl.SetAttribute("realName", realName);
							string tmpAlias = entry.Key.ToString();
							if (tmpAlias ==string.Empty) tmpAlias = GetAlias(realName);
							alEl.SetAttribute("alias", tmpAlias);
							xMethods.AppendChild(alEl);				
							needToContunue = true;
						}
					}
					if (needToContunue) continue;
					XmlElement alEl2= document.CreateElement("Alias");
					alEl2.SetAttribute("realName", meth.Name);
					alEl2.SetAttribute("alias", GetAlias(meth.Name));
					xMethods.AppendChild(alEl2);
				}
				PropertyInfo[] props = type.GetProperties();
				done = new ArrayList();
				foreach (PropertyInfo prop in props)
				{
					if (done.Contains(prop.Name)) continue;
					// Unlike methods, properties declared on CollectionBase are kept; only those
					// declared on BusinessObject or object are skipped.
					if (prop.DeclaringType == typeof(BusinessObject) || prop.DeclaringType == typeof(object)) continue;
					done.Add( prop.Name );

					bool needToContunue = false;
					foreach (DictionaryEntry entry in properties)
					{
						if (entry.Value.ToString() == prop.Name)
						{
							XmlElement alEl = document.CreateElement("Alias");
							string realName = entry.Value.ToString();
							alEl.SetAttribute("realName", realName);
							string tmpAlias = entry.Key.ToString();
							if (tmpAlias ==string.Empty) tmpAlias = GetAlias(realName);
							alEl.SetAttribute("alias", tmpAlias);
							xProperties.AppendChild(alEl);				
							needToContunue = true;
						}
					}
					if (needToContunue) continue;
					XmlElement alEl2= document.CreateElement("Alias");
					alEl2.SetAttribute("realName", prop.Name);
					alEl2.SetAttribute("alias", GetAlias(prop.Name));
					xProperties.AppendChild(alEl2);
				}
			}

			// Save throws if the target directory does not exist.
			document.Save(@"C:\Temp\ReflectionAliases.xml");
		}

		public static void GenerateCreationMethods()
		{
			StringBuilder sb = new StringBuilder();
			string template = @"
		/// <summary>
		/// Создает объект типа <see cref=""{fullTypeName}"">{typeName}</see>.
		/// </summary>
		/// <returns>объект типа <see cref=""{fullTypeName}"">{typeName}</see></returns>
		public {typeName} Create{typeName}()
		{
			return new {typeName}();
		}
";
			// Emits a factory method for each non-abstract BusinessObject or
			// BusinessObjectCollection type in StorageConnector's assembly by substituting names
			// into the template. Example: Alnotor.Warehouse.ClassificatorsBook yields
			// CreateClassificatorsBook, which returns new ClassificatorsBook().
			Type[] types = typeof(StorageConnector).Assembly.GetTypes();

			foreach (Type type in types)
			{
				if (!typeof(BusinessObject).IsAssignableFrom(type) && !typeof(BusinessObjectCollection).IsAssignableFrom(type)) continue;
				if (type.IsAbstract) continue;
				string s = template.Replace("{fullTypeName}", type.FullName).Replace("{typeName}", type.Name);
                sb.Append(s);
			}

			System.IO.StreamWriter sw = new StreamWriter("c:\\methods.txt", false);
			// The finally block closes the writer even if a write throws.
			try
			{
				sw.WriteLine("#region Создание объектов");
				sw.Write(sb.ToString());
				sw.WriteLine("#endregion");
				sw.Flush();
			}
			finally
			{
				sw.Close();
			}
		}

		public static Hashtable GetMethodsTable(Type type) 
		{

			// Returns the stored table itself, so a caller's changes affect later lookups. An
			// unknown type gets a new empty table that is not stored.
			Hashtable x = nameToHashMethods[type.FullName] as Hashtable;
			if (x == null) 
			{
				return new Hashtable();
			}
			return x;
		}

		public static Hashtable GetPropertiesTable(Type type) 
		{
			// Same lookup as GetMethodsTable, but in the property tables.
			Hashtable x = nameToHashProperties[type.FullName] as Hashtable;
			if (x == null) return new Hashtable();
			return x;
		}

		public static ReflectionProxy GetProxy(Type type) 
		{
			if (!initialized) LoadXml();

			// Proxies are cached per type and created once; the Hashtable is synchronized, but
			// concurrent first calls may create two.
			ReflectionProxy o = typeToProxy[type] as ReflectionProxy;
			if (o == null) 
			{
				o = new ReflectionProxy(type);
				typeToProxy[type] = o;
			}
			return o;
		}
	}
}
