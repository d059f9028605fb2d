/*
 * Holds static, process-wide alias data. Per type name, it keeps one map from alias to real method
 * name and one from alias to real property name, plus an optional alias for the type itself. It
 * also offers a general alias lookup read from an embedded resource, and a per-Type cache of the
 * ReflectionProxy objects that ReflectBase queries. LoadAliasXml parses a stream and hands the
 * document to AddAliasXml, which fills the tables. GetMethodsTable and GetPropertiesTable look
 * tables up by Type.FullName, creating empty ones on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Xml;

namespace Alnotor.Reflect
{
    /// <summary>
    /// описание метода или свойства
    /// </summary>
    public class MemberInfoInt
    {
        /// <summary>
        /// Name is what ReflectBase passes to ReflectionHelper.Invoke and what its GetIDsOfNames
        /// matches case-insensitively.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Chooses between property access flags and plain CanCall in
        /// ReflectBase.GetMemberProperties; CanRead and CanWrite are read only when this is true.
        /// </summary>
        public bool IsProperty { get; set; }

        /// <summary>
        /// Internal setter: only this assembly can change the access flags.
        /// </summary>
        public bool CanWrite { get; internal set; }

        public bool CanRead { get; internal set; }
    }

    
    public class ReflectionAliases
    {
        /// <summary>
        /// Loaded from the embedded resource on the first GetGeneralAlias call and kept for later
        /// calls.
        /// </summary>
        static XmlDocument generalAliasesXml = null;
        /// <summary>
        /// Type name (ordinal, case-insensitive) to a Dictionary from alias to real property name;
        /// the next table does the same for methods. The synchronized wrapper covers single reads
        /// and writes, not read-then-write sequences.
        /// </summary>
        static Hashtable typeNameToAliasDictionaryForProperties;
        static Hashtable typeNameToAliasDictionaryForMethods;
        /// <summary>
        /// Type element name to its alias attribute, compared case-sensitively with the default
        /// comparer.
        /// </summary>
        static Dictionary<string, string> typeNameToAlias;

        /// <summary>
        /// Synchronized, like the two alias tables; when calls race, both may build a
        /// ReflectionProxy for the same type and the last write wins.
        /// </summary>
        static Hashtable typeToProxy;

        static ReflectionAliases()
        {
            // Keyed by Type object, so same-named types from different assemblies get separate
            // proxies.
            typeToProxy = Hashtable.Synchronized(new Hashtable());
            typeNameToAliasDictionaryForProperties = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
            typeNameToAliasDictionaryForMethods = Hashtable.Synchronized(new Hashtable(StringComparer.OrdinalIgnoreCase));
            typeNameToAlias = new Dictionary<string, string>();
        }

        /// <summary>
        /// подгружаем xml-файл с псевдонимами, который в дальнейшем будет использоваться для подстановки псевдонимов
        /// </summary>
        /// <param name="st">xml-поток</param>
        public static void LoadAliasXml(Stream st)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null stream is thrown inside the try so it gets the same logging and wrapping
                // as a parse failure; callers see the translated message with the original error
                // as InnerException.
                if (st == null)
                {
                    throw new Exception("LoadXml: xml-stream is null");
                }
                xmlDoc.Load(st);
                AddAliasXml(xmlDoc);
            }
            catch (Exception ex)
            {
                Log.Write(MultiLang.TR.Translate("AZAytA-159", "I can't load the names of properties and methods"), ex);
                throw new Exception(MultiLang.TR.Translate("AZAytA-159", "I can't load the names of properties and methods"), ex);
            }
        }

        public static void AddAliasXml(XmlDocument document)
        {
            #region Загрузка псевдонимов из XML
            // Requires a root element named Aliases, else document["Aliases"] is null and the loop
            // throws NullReferenceException. Each child's element name is the type name later
            // matched against Type.FullName.
            foreach (XmlNode type in document["Aliases"].ChildNodes)
            {
                string typeName = type.Name;

                // Both tables compare aliases with CurrentCultureIgnoreCase, unlike the
                // OrdinalIgnoreCase tables GetMethodsTable creates for types absent from the XML.
                var table = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                var table2 = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

                if (type.Attributes != null && type.Attributes["alias"] != null)
                {
                    typeNameToAlias[typeName] = type.Attributes["alias"].Value;
                }

                foreach (XmlNode element in type.ChildNodes)
                {
                    if (element.Name == "Methods")
                    {
                        foreach (XmlNode method in element.ChildNodes)
                        {
                            if (method.Name != "Alias")
                            {
                                continue;
                            }
                            try
                            {
                                // A missing realName or alias attribute throws
                                // NullReferenceException, which the empty catch turns into
                                // skipping the entry. Example: <Alias realName="Run"
                                // alias="Start"/> stores table["Start"] = "Run"; a repeated alias
                                // keeps the later realName.
                                string realName = method.Attributes["realName"].Value;
                                string alias = method.Attributes["alias"].Value;

                                if ((alias == null) || (alias == "") || (realName == null) || (realName == ""))
                                {
                                    Debug.WriteLine("WARNING: no realName or alias for property " + (realName ?? alias ?? (method.ToString() ?? " ")).ToString());
                                    continue;
                                }
                                table[alias] = realName;
                            }
                            catch
                            {
                            }
                        }
                    }
                    else if (element.Name == "Properties")
                    {
                        foreach (XmlNode property in element.ChildNodes)
                        {
                            if (property.Name != "Alias")
                            {
                                continue;
                            }
                            try
                            {
                                string realName = property.Attributes["realName"].Value;
                                string alias = property.Attributes["alias"].Value;

                                // Unlike methods, empty alias or realName values are stored as
                                // given; only missing attributes are skipped.
                                table2[alias] = realName;
                            }
                            catch
                            {
                            }
                        }
                    }
                    
                }
                // Assignment replaces rather than merges: loading a second document listing the
                // same type drops that type's earlier method and property aliases.
                typeNameToAliasDictionaryForMethods[typeName] = table;
                typeNameToAliasDictionaryForProperties[typeName] = table2;
            }

            #endregion
        }

        internal static string GetGeneralAlias(string realName)
        {
            // If the resource is missing, the exception comes after generalAliasesXml already
            // holds an empty document, so later calls skip loading and fail on the absent Aliases
            // root.
            if (generalAliasesXml == null)
            {
                generalAliasesXml = new XmlDocument();
                var st = typeof(ReflectionAliases).Assembly.GetManifestResourceStream("Alnotor.Common.Reflection.GeneralAliases.xml");
                if (st == null)
                {
                    throw new Exception("LoadXml: xml-stream is null");
                }
                generalAliasesXml.Load(st);
            }

            // Linear scan with ordinal, case-sensitive comparison; the first child whose realName
            // matches wins, and "" means no alias. Every child needs a realName attribute or the
            // scan throws.
            foreach (XmlNode method in generalAliasesXml["Aliases"].ChildNodes)
            {
                if (method.Attributes["realName"].Value == realName)
                {
                    return method.Attributes["alias"].Value;
                }
            }

            return "";
        }


        public static Dictionary<string, string> GetMethodsTable(Type type)
        {
            string typeName = type.FullName;
            // A type with no alias element gets an empty OrdinalIgnoreCase table stored here, so
            // later callers share and can fill the same instance until AddAliasXml replaces it.
            var table = typeNameToAliasDictionaryForMethods[typeName] as Dictionary<string, string>;
            if (table == null)
            {
                table = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                typeNameToAliasDictionaryForMethods[typeName] = table;
            }

            return table;
        }

        public static Dictionary<string, string> GetPropertiesTable(Type type)
        {
            string typeName = type.FullName;
            var table = typeNameToAliasDictionaryForProperties[typeName] as Dictionary<string, string>;
            if (table == null)
            {
                table = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                typeNameToAliasDictionaryForProperties[typeName] = table;
            }

            return table;
        }

        public static ReflectionProxy GetProxy(Type type)
        {
            // ReflectBase comes here on each lookup; the proxy built once per Type supplies the
            // AliasDict it reads.
            var proxy = typeToProxy[type] as ReflectionProxy;
            if (proxy == null)
            {
                proxy = new ReflectionProxy(type);
                typeToProxy[type] = proxy;
            }

            return proxy;
        }
    }
}
