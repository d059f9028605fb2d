/*
 * Maps alias names to the real member names of each type, read from an embedded XML resource when
 * the class is first used. For each type name, with nested '+' turned into '.', it keeps
 * case-insensitive method and property alias tables and an optional alias for the type.
 * GetProxyType builds one ProxyTypeInfo per Type and reuses it from a synchronized table.
 * GenerateXml goes the other way, producing an alias document from this assembly's IReflect types
 * and filling gaps from a second resource of general aliases.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;


namespace _1C
{
	// Summary:
	//     Класс управления методами и свойствами объектов
	internal class ReflectionAliases
	{

		// Summary:
		//     Был ли инициалищирован класс
		private static bool initialized = false;

		// Summary:
		//	Содержит  XML настроек
		private static XmlDocument generalAliasesXml = null;

		// Summary:
		// пары, ключи которых родовые псевдонимы, а значения имена системные
		private static Dictionary<string, string> generalAliases = null;

		// Summary:
		//     Хеши, содержащие наборы хешей соответствующие каждому типу.
		//     Ключи для внутреннего хеша - псевдонимы свойств и методов; значения -
		//     их системные имена.
		private static Hashtable nameToHashProperties = null;
		/// <summary>
		/// Several aliases can map to the same real method name, because a method's alias attribute
		/// is split on '|'.
		/// </summary>
		private static Hashtable nameToHashMethods = null;

		// Summary:
		//     Хеш, содержащий псевдонимы типов по их именам.
		private static Hashtable typeNameToAlias = null;

		// Summary:
		//     Хеш, содержащий описания прокси (ProxyTypeInfo) для каждого типа.
		private static Hashtable typeToProxy = Hashtable.Synchronized(new Hashtable());

		/// <summary>
		/// Loading happens in the static constructor, so a missing or malformed resource makes the
		/// first use of the class throw TypeInitializationException.
		/// </summary>
		static ReflectionAliases()
		{
			LoadXml();
		}

		private static void LoadXml()
		{
			try
			{
				// The tables are recreated before parsing, so a repeated LoadXml starts from empty
				// tables.
				nameToHashProperties = new Hashtable();
				nameToHashMethods = new Hashtable();
				typeNameToAlias = new Hashtable();

				XmlDocument document = new XmlDocument();
				Stream stream = typeof(ReflectionAliases).Assembly.GetManifestResourceStream("AddIn.Reflection.ReflectionAliases.xml");
				if (stream == null)
				{
					throw new Exception("LoadXml: xml-stream is null");
				}

				document.Load(stream);
				AddAliasXml(document);

				// Set only after a successful parse; while it stays false, GetProxyType calls
				// LoadXml again.
				initialized = true;
			}
			catch (Exception exception)
			{
				// The exception is logged under a fixed location tag and then rethrown, wrapped,
				// to the caller.
				AddIn.Log.Write("Com\\Reflection\\ReflectionAliases.cs:48", exception);
				throw new Exception("Com\\Reflection\\ReflectionAliases.cs:49", exception);
			}
		}

		/// <summary>
		/// Expects a root "Aliases" element whose child element names are type names, each with an
		/// optional alias attribute. Their Methods and Properties children list Alias elements
		/// carrying realName and alias attributes. A later element with the same type name replaces
		/// the earlier tables.
		/// </summary>
		public static void AddAliasXml(XmlDocument document)
		{
			foreach (XmlNode node in document["Aliases"].ChildNodes)
			{
				string typeName = node.Name;

				Hashtable nameToMeth = new Hashtable(StringComparer.InvariantCultureIgnoreCase);
				Hashtable nameToProp = new Hashtable(StringComparer.InvariantCultureIgnoreCase);

				if (node.Attributes != null && node.Attributes["alias"] != null)
				{
					typeNameToAlias[typeName] = node.Attributes["alias"].Value;
				}

				foreach (XmlNode subNode in node.ChildNodes)
				{
					if (subNode.Name == "Methods")
					{
						foreach (XmlNode xalias in subNode.ChildNodes)
						{
							// Child nodes other than Alias are skipped.
							if (xalias.Name != "Alias")
								continue;
							// A missing attribute throws inside this try, so only that one entry
							// is skipped.
							try
							{
								string realName = xalias.Attributes["realName"].Value;
								string alias = xalias.Attributes["alias"].Value;
								if (alias == null || alias == "" || realName == null || realName == "")
									continue;
								realName = realName.Trim();
								// An alias such as "A | B" with realName "Run" adds two keys, "A"
								// and "B", both trimmed and both mapping to "Run".
								if (alias.IndexOf('|') == -1)
								{
									nameToMeth[alias.Trim()] = realName;
								}
								else
								{
									foreach (string aliasWithStar in alias.Split('|'))
										nameToMeth[aliasWithStar.Trim()] = realName;
								}
							}
							catch
							{
							}
						}
					}
					else if (subNode.Name == "Properties")
					{

						foreach (XmlNode xalias in subNode.ChildNodes)
						{
							if (xalias.Name != "Alias")
								continue;
							try
							{
								string realName = xalias.Attributes["realName"].Value;
								string alias = xalias.Attributes["alias"].Value;

								// Property aliases are stored as written, with no trimming,
								// splitting or empty-value check; lookups still ignore case.
								nameToProp[alias] = realName;
							}
							catch
							{
							}
						}
					}
				}

				nameToHashMethods[typeName] = nameToMeth;
				nameToHashProperties[typeName] = nameToProp;

			}
		}

		/// <summary>
		/// Loads the general aliases the first time it is called; it returns "" when the name has
		/// no alias.
		/// </summary>
		public static string GetAlias(string realName)
		{
			if (generalAliasesXml == null)
			{
				LoadGeneralAliases();
			}

			string por;
			if (generalAliases.TryGetValue(realName, out por))
			{
				return por;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Expects a flat list of elements under Aliases, each with realName and alias attributes.
		/// Keys are case-sensitive here, and for a duplicate realName the last one wins.
		/// </summary>
		private static void LoadGeneralAliases()
		{
			// Инициилизируем
			generalAliasesXml = new XmlDocument();
			Stream stream = typeof(ReflectionAliases).Assembly.GetManifestResourceStream("AddIn.Reflection.GeneralAliases.xml");
			if (stream == null)
			{
				throw new Exception("LoadXml: xml-stream is null");
			}

			generalAliasesXml.Load(stream);
			generalAliases = new Dictionary<string, string>();

			foreach (XmlNode node in generalAliasesXml["Aliases"].ChildNodes)
			{
				string realName = node.Attributes["realName"].Value;
				generalAliases[realName] = node.Attributes["alias"].Value;
			}
		}

		/// <summary>
		/// Covers only types that implement IReflect, leaving out ProxyTypeInfo, and writes one
		/// element per type with Methods and Properties children. The document is saved to a fixed
		/// local path.
		/// </summary>
		public static void GenerateXml()
		{
			XmlDocument document = new XmlDocument();
			XmlElement xmlAliases = document.CreateElement("Aliases");
			document.AppendChild(xmlAliases);

			Type[] types = typeof(ReflectionAliases).Assembly.GetTypes();

			foreach (Type type in types)
			{
				if (!(typeof(IReflect).IsAssignableFrom(type)))
					continue;
				if ((type == typeof(ProxyTypeInfo)))
					continue;

				Hashtable htMethods = GetMethodsTable(type);
				Hashtable htProperties = GetPropertiesTable(type);

				string tName = type.FullName;
				if (tName.IndexOf('+') != -1)
				{
					tName = tName.Replace('+', '.');
				}

				XmlElement xType = document.CreateElement(tName);
				xmlAliases.AppendChild(xType);

				string alias = typeNameToAlias[tName] as string;
				if (alias != null)
				{
					xType.SetAttribute("alias", alias);
				}

				XmlElement xMethods = document.CreateElement("Methods");       // Методы                                                     
				XmlElement xProperties = document.CreateElement("Properties"); // Свойства

				xType.AppendChild(xMethods);
				xType.AppendChild(xProperties);

				MethodInfo[] methInfo = type.GetMethods();
				ArrayList Met = new ArrayList();

				foreach (MethodInfo minfo in methInfo)
				{
					// Overloads reduce to one entry through Met. Property accessors are skipped,
					// and so are members declared on ComponentObject, CollectionBase or object,
					// apart from AddNew.
					if ((minfo.IsPublic) && !Met.Contains(minfo.Name))
						if (!(minfo.Name.StartsWith("get_") || minfo.Name.StartsWith("set_")))
						{
							if ((minfo.DeclaringType == typeof(ComponentObject)) || (minfo.DeclaringType == typeof(CollectionBase)) || (minfo.DeclaringType == typeof(System.Object)))
							{
								if (minfo.Name != "AddNew")
									continue;
							}

							Met.Add(minfo.Name);
							bool isInstance = false;
							// Every loaded alias that points at this method becomes its own Alias
							// element, so a method with three aliases gives three elements. An
							// empty alias key is replaced by the general alias.
							foreach (DictionaryEntry de in htMethods)
							{
								if (de.Value.ToString() != minfo.Name)
									continue;

								// метод гарантированно имеет более одного имени
								XmlElement xalias = document.CreateElement("Alias");
								string realName = de.Value.ToString();
								xalias.SetAttribute("realName", realName);
								string alias2 = de.Key.ToString();
								if (alias2 == string.Empty)
									alias2 = GetAlias(realName);
								xalias.SetAttribute("alias", alias2);
								xMethods.AppendChild(xalias);

								isInstance = true;
							}
							// When no alias was loaded, the general alias is used, or "" if there
							// is none.
							if (!isInstance) // метод не имеет псевдонимов
							{
								XmlElement xalias = document.CreateElement("Alias");
								xalias.SetAttribute("realName", minfo.Name);
								xalias.SetAttribute("alias", GetAlias(minfo.Name));
								xMethods.AppendChild(xalias);
							}
						}
				}

				PropertyInfo[] propInfo = type.GetProperties();
				Met = new ArrayList();
				foreach (PropertyInfo pinfo in propInfo)
				{
					// Unlike methods, properties do not leave out CollectionBase members and are
					// not checked for accessor names.
					if ((!Met.Contains(pinfo.Name)) &&
					   !(pinfo.DeclaringType == typeof(ComponentObject)) &&
					   (!(pinfo.DeclaringType == typeof(object))))
					{
						Met.Add(pinfo.Name);
						bool isInstance = false;
						foreach (DictionaryEntry de in htProperties)
						{
							if (de.Value.ToString() != pinfo.Name)
								continue;

							// свойство гарантированно имеет более одного имени
							XmlElement xalias = document.CreateElement("Alias");
							string realName = de.Value.ToString();
							xalias.SetAttribute("realName", realName);
							string alias2 = de.Key.ToString();
							if (alias2 == string.Empty)
								alias2 = GetAlias(realName);
							xalias.SetAttribute("alias", alias2);
							xProperties.AppendChild(xalias);

							isInstance = true;
						}
						if (!isInstance) // свойство не имеет псевдонимов
						{
							XmlElement xalias = document.CreateElement("Alias");
							xalias.SetAttribute("realName", pinfo.Name);
							xalias.SetAttribute("alias", GetAlias(pinfo.Name));
							xProperties.AppendChild(xalias);
						}
					}
				}
			}

			document.Save(@"C:\Temp\ReflectionAliases.xml");
		}

		// Summary:
		//     Возвращает хэш соответствия алиасов методов с системныи именами
		// Параметры:
		//   type:
		//     Тип объекта для которого возвращаем хешь 
		//
		// Возвращаемое значение:
		//     Хешь соответствия алиасов методов с системныи именами
		public static Hashtable GetMethodsTable(Type type)
		{
			// Nested types have '+' in FullName, which XML element names cannot contain, so it is
			// turned into '.' to match the loaded keys. An unknown type gets a new empty table
			// that is not stored; a known type gets the shared table itself.
			string tName = type.FullName;
			if (tName.IndexOf('+') != -1)
			{
				tName = tName.Replace('+', '.');
			}

			Hashtable ht = nameToHashMethods[tName] as Hashtable;

			if (ht == null)
			{
				return new Hashtable();
			}
			return ht;
		}

		// Summary:
		//     Возвращает хэш соответствия алиасов свойств с системныи именами
		// Параметры:
		//   type:
		//     Тип объекта для которого возвращаем хеш 
		//
		// Возвращаемое значение:
		//     Хеш соответствия алиасов свойств с системныи именами
		public static Hashtable GetPropertiesTable(Type type)
		{
			// Uses the same name conversion as GetMethodsTable, applied to the property alias
			// tables.
			string tName = type.FullName;
			if (tName.IndexOf('+') != -1)
			{
				tName = tName.Replace('+', '.');
			}

			Hashtable ht = nameToHashProperties[tName] as Hashtable;

			if (ht == null)
			{
				return new Hashtable();
			}
			return ht;
		}

		/// <summary>
		/// Reloads the XML when initialization has not succeeded yet, then returns the cached
		/// ProxyTypeInfo for the type, creating and storing one the first time.
		/// </summary>
		public static ProxyTypeInfo GetProxyType(Type type)
		{
			if (!initialized)
			{
				LoadXml();
			}

			ProxyTypeInfo proxy = typeToProxy[type] as ProxyTypeInfo;
			if (proxy == null)
			{
				proxy = new ProxyTypeInfo(type);
				typeToProxy[type] = proxy;
			}

			return proxy;
		}
	}
}
