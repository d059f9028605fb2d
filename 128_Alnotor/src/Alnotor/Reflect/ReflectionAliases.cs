/*
 * Keeps per-type alias tables that map display names of methods and properties to real member
 * names, filled from XML whose root "Aliases" element holds one child per type full name.
 * LoadAliasXml parses a stream and passes the document to AddAliasXml, which stores a fresh method
 * table and property table for each type element. GetMethodsTable and GetPropertiesTable return
 * the stored table, or create and store an empty one. GetRealPropertiesTable inverts a property
 * table, and GetRusFieldName uses one only under a Russian UI culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;

namespace Alnotor.Reflect
{
	public class ReflectionAliases
	{
		/// <summary>
		/// Loaded on the first GetGeneralAlias call from an embedded resource and reused
		/// afterwards; no lock guards this first load.
		/// </summary>
		private static XmlDocument generalAliasesXml = null;
		/// <summary>
		/// Keys are type full names compared ignoring case; values are Dictionary&lt;string,
		/// string&gt; tables from alias to real name.
		/// </summary>
		static private Hashtable typeNameToAliasDictionaryForProperties;
		static private Hashtable typeNameToAliasDictionaryForMethods;
		/// <summary>
		/// A plain case-sensitive dictionary, written only from the "alias" attribute of type
		/// elements.
		/// </summary>
		static private Dictionary<string, string> typeNameToAlias;

		static private Hashtable typeToProxy = Hashtable.Synchronized(new Hashtable());

		static ReflectionAliases()
		{
			typeNameToAliasDictionaryForProperties = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
			typeNameToAliasDictionaryForMethods = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
			typeNameToAlias = new Dictionary<string, string>();
		}
		public static void LoadAliasXml(Stream st)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				if (st == null)
				{
					throw new System.Exception("LoadXml: xml-stream is null");
				}
				doc.Load(st);

				AddAliasXml(doc);
			}
			catch (Exception ex)
			{
				// A null stream also lands here, so every failure is logged and rethrown with the
				// same translated message, wrapping the cause.
				Log.Write(MultiLang.TR.Translate("AZAytA-159", "I can't load the names of properties and methods"), ex);
				throw new Exception(MultiLang.TR.Translate("AZAytA-159", "I can't load the names of properties and methods"), ex);
			}
		}


		public static void AddAliasXml(XmlDocument document)
		{
			var rootNode = document["Aliases"];
			foreach (XmlNode typeNode in rootNode.ChildNodes)
			{
				string name = typeNode.Name;

				// Tables built here compare with the current culture ignoring case, while tables
				// created by GetMethodsTable compare ordinally ignoring case.
				Dictionary<string, string> methodDict = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
				Dictionary<string, string> propertyDict = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
				if (typeNode.Attributes != null && typeNode.Attributes["alias"] != null)
				{
					typeNameToAlias[name] = typeNode.Attributes["alias"].Value;
				}

				foreach (XmlNode propertiesNode in typeNode.ChildNodes)
				{
					if (propertiesNode.Name == "Methods")
					{
						foreach (XmlNode aliasNode in propertiesNode.ChildNodes)
						{
							// Non-Alias children are skipped; a missing attribute throws inside
							// the try and that entry is silently dropped.
							if (aliasNode.Name != "Alias")
								continue;
							try
							{
								string realName = aliasNode.Attributes["realName"].Value;
								string alias = aliasNode.Attributes["alias"].Value;
								// Empty or null names are skipped for methods only; the property
								// branch below stores them as given.
								if (alias == null || alias == "" || realName == null || realName == "")
									continue;
								// A repeated alias overwrites the earlier entry, so the last
								// realName in the XML wins.
								methodDict[alias] = realName;
							}
							catch
							{
							}

						}
					}
					else if (propertiesNode.Name == "Properties")
					{
						foreach (XmlNode aliasNode in propertiesNode.ChildNodes)
						{
							if (aliasNode.Name != "Alias")
								continue;
							try
							{
								string realName = aliasNode.Attributes["realName"].Value;
								string alias = aliasNode.Attributes["alias"].Value;
								propertyDict[alias] = realName;
							}
							catch
							{
							}
						}
					}
				}
				// Replaces any table from an earlier load for the same type name, even with an
				// empty one when the element has no Methods child.
				typeNameToAliasDictionaryForMethods[name] = methodDict;
				typeNameToAliasDictionaryForProperties[name] = propertyDict;
			}
		}

		internal static string GetGeneralAlias(string realName)
		{
			if (generalAliasesXml == null)
			{
				generalAliasesXml = new System.Xml.XmlDocument();
				var assembly = typeof(ReflectionAliases).Assembly;
				Stream st = assembly.GetManifestResourceStream("Alnotor.Common.Reflection.GeneralAliases.xml");
				if (st == null)
				{
					throw new System.Exception("LoadXml: xml-stream is null");
				}
				generalAliasesXml.Load(st);
			}

			// Linear scan where the first matching realName wins; no match returns an empty
			// string.
			var rootNode = generalAliasesXml["Aliases"];
			foreach (XmlNode aliasNode in rootNode.ChildNodes)
			{
				if (aliasNode.Attributes["realName"].Value == realName)
					return aliasNode.Attributes["alias"].Value;
			}
			return "";
		}

		public static Dictionary<string, string> GetMethodsTable(System.Type type)
		{
			string typeName = type.FullName;
			var methodTable = typeNameToAliasDictionaryForMethods[typeName] as Dictionary<string, string>;
			if (methodTable == null)
			{
				methodTable = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				// Stored so aliases the caller adds to the returned table are seen by later calls.
				typeNameToAliasDictionaryForMethods[typeName] = methodTable;
			}
			return methodTable;
		}

		public static Dictionary<string, string> GetPropertiesTable(Type type)
		{
			string typeName = type.FullName;
			var propTable = typeNameToAliasDictionaryForProperties[typeName] as Dictionary<string, string>;
			if (propTable == null)
			{
				propTable = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				typeNameToAliasDictionaryForProperties[typeName] = propTable;
			}
			return propTable;
		}

		public static Dictionary<string, string> GetRealPropertiesTable(System.Type type)
		{
			// Inverts alias to real name, e.g. {"Сумма": "Total"} becomes {"Total": "Сумма"}; if
			// two aliases share one real name, the last enumerated wins.
			Dictionary<string, string> realProperties = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
			foreach (KeyValuePair<string, string> pair in ReflectionAliases.GetPropertiesTable(type))
			{
				realProperties[pair.Value] = pair.Key;
			}
			return realProperties;
		}

		public static string GetRusFieldName(Dictionary<string, string> propTable, string fldName)
		{
			// For any non-Russian UI culture the name comes back unchanged without touching
			// propTable; an empty alias also falls back to fldName.
			if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName != "ru")
			{
				return fldName;
			}

			if (propTable.ContainsKey(fldName))
			{
				string fldNameRus = propTable[fldName];
				if (!string.IsNullOrEmpty(fldNameRus))
				{
					return fldNameRus;
				}
			}
			return fldName;
		}

		public static ReflectionProxy GetProxy(System.Type type)
		{
			// Proxies are created once per type and cached; the table is synchronized, but
			// concurrent first calls may each build a proxy and the last write is kept.
			ReflectionProxy proxy = typeToProxy[type] as ReflectionProxy;
			if (proxy == null)
			{
				proxy = new ReflectionProxy(type);
				typeToProxy[type] = proxy;
			}
			return proxy;
		}
	}

	/// <summary>
	/// Describes one member as a name, a property-or-method flag and read/write flags whose setters
	/// are limited to this assembly.
	/// </summary>
	public class MemberInfoInt
	{
		public string Name { get; set; }
		public bool IsProperty { get; set; }
		public bool CanWrite { get; internal set; }
		public bool CanRead { get; internal set; }
	}
}
