using System;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Globalization;


namespace _1C
{
	#region InternalDataStructures
    /// <summary>
    /// Used internaly for storing data
    /// </summary>
    internal class ReflectionAliases
	{
        /// <summary>
        /// Set only after LoadXml completes without error; GetProxyType reloads while it is still
        /// false.
        /// </summary>
        static bool initialized = false;
        private static XmlDocument generalAliasesXml;
        private static Dictionary<string,string> generalAliases = null;
        private static Hashtable nameToHashProperties;
        private static Hashtable nameToHashMethods;
        private static Hashtable typeNameToAlias;
        private static Hashtable typeToProxy = null;

        /// <summary>
        /// Runs LoadXml once before first use. If it throws, the type initializer fails and every
        /// later use of ReflectionAliases throws TypeInitializationException.
        /// </summary>
        static ReflectionAliases()
        {
            typeToProxy = Hashtable.Synchronized(new Hashtable());
            LoadXml();
        }

        private static void LoadXml()
        {
            try
            {
                // The tables are recreated on each load, so anything merged earlier through
                // AddAliasXml is dropped.
                nameToHashProperties = new Hashtable();
                nameToHashMethods = new Hashtable();
                typeNameToAlias = new Hashtable();

	            XmlDocument xd = new XmlDocument();
				System.IO.Stream resourceStream = typeof( ReflectionAliases ).Assembly.GetManifestResourceStream("MelleVia.Reflection.ReflectionAliases.xml");
				if (resourceStream == null)
					throw new Exception("LoadXml: xml-stream is null");

				xd.Load(resourceStream);
                AddAliasXml(xd);

                initialized = true;
            }
            catch (Exception exc)
            {
                // Logged and then rethrown with the original kept as the inner exception.
                Alnotor.Log.Write(exc, @"Com\Reflection\ReflectionAliases.cs:48");
                throw new Exception(@"Com\Reflection\ReflectionAliases.cs:49", exc);
            }
        }

        /// <summary>
        /// Merges alias definitions from a document whose root is Aliases. Each child element is
        /// named after a type's full name, with '.' in place of '+', and holds Methods and
        /// Properties sections of Alias elements that map an alias to a realName. A type listed
        /// again replaces its earlier tables entirely rather than merging with them. A root other
        /// than Aliases gives a null element and a NullReferenceException.
        /// </summary>
        public static void AddAliasXml(XmlDocument document)
        {
            XmlElement elAliases = document["Aliases"];
            foreach (XmlNode nd in elAliases.ChildNodes)
            {
                string typeName = nd.Name;
                // Lookups by alias ignore case and culture, so aliases that differ only in case
                // collide and the later one wins.
                Hashtable methodsTable = new Hashtable(StringComparer.InvariantCultureIgnoreCase); 
                Hashtable propertiesTable = new Hashtable(StringComparer.InvariantCultureIgnoreCase); 

                // The type alias is optional. A type without one keeps any alias stored for it by
                // an earlier document.
                if (nd.Attributes!=null && nd.Attributes["alias"]!=null)
                    typeNameToAlias[typeName] = nd.Attributes["alias"].Value;
                
                foreach (XmlNode tag in nd.ChildNodes)
                {
                    if (tag.Name=="Methods")
                        foreach (XmlNode aa in tag.ChildNodes)
                        {
                            if (aa.Name != "Alias")
                                continue;
                            // An Alias element missing either attribute throws on .Value and is
                            // skipped by the empty catch. Other entries still load.
                            try
                            {
                                string realName = aa.Attributes["realName"].Value;
                                string aliasName = aa.Attributes["alias"].Value;
                                // For methods, entries with an empty alias or an empty real name
                                // are ignored.
                                if (aliasName == null || aliasName == "" || realName == null || realName == "")
                                    continue;
                                methodsTable[aliasName] = realName;
                            }
                            catch { }
                        }
                    else if (tag.Name=="Properties")
                        foreach (XmlNode aa in tag.ChildNodes)
                        {
                            if (aa.Name != "Alias")
                                continue;
                            try
                            {
                                // Unlike methods, an empty alias or real name is stored as it is.
                                // GenerateXml later substitutes GetAlias for an empty alias.
                                string realName = aa.Attributes["realName"].Value;
                                string aliasName = aa.Attributes["alias"].Value;
                                propertiesTable[aliasName] = realName;
                            }
                            catch { }
                        }
                }
				
                // Stored even when empty, so the type is known. GetMethodsTable then hands out
                // this shared table rather than a fresh one.
                nameToHashMethods[typeName] = methodsTable;
                nameToHashProperties[typeName] = propertiesTable;
            }
        }

        /// <summary>
        /// Returns the general alias for a member name, or an empty string when none is defined.
        /// This lookup is case-sensitive, unlike the per-type tables.
        /// </summary>
        public static string GetAlias(string realName)
        {
	        string ret;
	        // The general aliases are loaded lazily on the first call.
	        if (generalAliasesXml == null)
	        {
				LoadGeneralAliases();
	        }
        	
	        if (generalAliases.TryGetValue(realName, out ret))
	        {
	        	return ret;
	        }
	        return "";
        }

        /// <summary>
        /// Reads a flat list of elements, each with realName and alias attributes. Every child must
        /// carry both attributes, or a NullReferenceException escapes. A repeated realName keeps
        /// the last alias.
        /// </summary>
        private static void LoadGeneralAliases()
        {
			generalAliasesXml = new XmlDocument();
			System.IO.Stream resourceStream = typeof( ReflectionAliases ).Assembly.GetManifestResourceStream("MelleVia.Reflection.GeneralAliases.xml");
			if (resourceStream == null)
				throw new Exception("LoadXml: xml-stream is null");

			generalAliasesXml.Load(resourceStream);
			
			generalAliases = new Dictionary<string,string>();
			XmlElement el = generalAliasesXml["Aliases"];
			foreach(XmlNode node in el.ChildNodes)
			{
				string realName = node.Attributes["realName"].Value;
				generalAliases[realName] = node.Attributes["alias"].Value;
			}
        }

        /// <summary>
        /// Writes an alias skeleton for every IReflect type in this assembly. Aliases from the
        /// loaded XML are combined with general aliases as defaults. The output has the shape
        /// AddAliasXml reads.
        /// </summary>
        public static void GenerateXml()
        {
            XmlDocument xd = new XmlDocument();
            XmlElement el = xd.CreateElement("Aliases");
            xd.AppendChild(el);

            foreach (Type type in typeof(ReflectionAliases).Assembly.GetTypes())
            {
                if (!typeof(IReflect).IsAssignableFrom(type))
                    continue;
                // ProxyTypeInfo is itself an IReflect and is left out.
                if (type == typeof(ProxyTypeInfo))
                    continue;

                Hashtable methodsHashtable = GetMethodsTable(type);
                Hashtable propertiesHashtable = GetPropertiesTable(type);

                string typeFullName = type.FullName;

                // '+' is not allowed in XML element names, so CreateElement would throw for nested
                // types. The same substitution keys the lookup tables.
                if (typeFullName.IndexOf('+') != -1)
                    typeFullName = typeFullName.Replace('+', '.');

                XmlElement elType = xd.CreateElement(typeFullName);
                el.AppendChild(elType);

                string alias = typeNameToAlias[typeFullName] as string;
                if (alias!=null)
                    elType.SetAttribute("alias", alias);

                XmlElement elMethods = xd.CreateElement("Methods");
                XmlElement elProperties = xd.CreateElement("Properties");

                elType.AppendChild(elMethods);
                elType.AppendChild(elProperties);

                MethodInfo[] methodsInfo = type.GetMethods();
                ArrayList metNames = new ArrayList();
                foreach (MethodInfo metInf in methodsInfo)
                {
                    // Overloads share a name and produce a single entry.
                    if(!metInf.IsPublic || metNames.Contains(metInf.Name))
                        continue;

                    // Property accessors are covered by the Properties section instead.
                    if (metInf.Name.StartsWith("get_") || metInf.Name.StartsWith("set_"))
                        continue;


                    // Members inherited from these bases are left out, except AddNew, which is
                    // exported even when declared there.
                    if ((metInf.DeclaringType == typeof(ComponentObject)
                        || metInf.DeclaringType == typeof(CollectionBase)
                        || metInf.DeclaringType == typeof(Object))
                        && metInf.Name != "AddNew")
                        continue;

                    metNames.Add(metInf.Name);

                    bool defined = false;
                    // One real name can have several aliases. Each produces its own Alias element,
                    // and the default entry is written only when none exists.
                    foreach (DictionaryEntry entry in methodsHashtable)
                    {
                        if (entry.Value.ToString() == metInf.Name)
                        {
                            //This mean that there's the method with alias
                            XmlElement aliasElem = xd.CreateElement("Alias");
                            string realName = entry.Value.ToString();
                            aliasElem.SetAttribute("realName", realName);

                            string aliasName = entry.Key.ToString();
                            // An alias stored as empty falls back to the general alias, which may
                            // itself be empty.
                            if (aliasName == String.Empty)
                                aliasName = GetAlias(realName);

                            aliasElem.SetAttribute("alias", aliasName);
                            elMethods.AppendChild(aliasElem);
                            defined = true;
                        }
                    }
                    if (defined)
                        continue;

                    XmlElement elMethod = xd.CreateElement("Alias");
                    elMethod.SetAttribute("realName", metInf.Name);
                    elMethod.SetAttribute("alias", GetAlias(metInf.Name));

                    elMethods.AppendChild(elMethod);

                }

                PropertyInfo[] props = type.GetProperties();
                metNames = new ArrayList();
                foreach (PropertyInfo prInf in props)
                {
                    if(metNames.Contains(prInf.Name))
                        continue;

                    // Unlike methods, members declared on CollectionBase are not excluded here.
                    if (prInf.DeclaringType == typeof(ComponentObject) 
                        || prInf.DeclaringType == typeof(Object))
                        continue;

                    metNames.Add(prInf.Name);

                    bool defined = false;
                    foreach (DictionaryEntry entry in propertiesHashtable)
                    {
                        if (entry.Value.ToString() == prInf.Name)
                        {
                            //This mean that there's the property with alias
                            XmlElement aliasElem = xd.CreateElement("Alias");
                            string realName = entry.Value.ToString();
                            aliasElem.SetAttribute("realName", realName);

                            string aliasName = entry.Key.ToString();
                            if (aliasName == String.Empty)
                                aliasName = GetAlias(realName);

                            aliasElem.SetAttribute("alias", aliasName);
                            elProperties.AppendChild(aliasElem);
                            defined = true;
                        }
                    }
                    if (defined)
                        continue;

                    XmlElement elProp = xd.CreateElement("Alias");
                    elProp.SetAttribute("realName", prInf.Name);
                    elProp.SetAttribute("alias", GetAlias(prInf.Name));

                    elProperties.AppendChild(elProp);
                }
            }

            xd.Save(@"C:\Temp\ReflectionAliases.xml");
        }

        /// <summary>
        /// Returns the alias-to-real-name table for the type, keyed by alias and ignoring case. An
        /// unknown type gets a new empty table on each call, so additions to it are not kept. A
        /// known type's table is shared with every caller.
        /// </summary>
        public static Hashtable GetMethodsTable(Type type)
        {
            string key = type.FullName;

            if (key.IndexOf('+') != -1)
                key = key.Replace('+', '.');

            Hashtable ht = nameToHashMethods[key] as Hashtable;
            if (ht==null)
                return new Hashtable();
            return ht;
        }

        /// <summary>
        /// Same as GetMethodsTable, for properties.
        /// </summary>
        public static Hashtable GetPropertiesTable(Type type)
        {
            string key = type.FullName;

            if (key.IndexOf('+') != -1)
                key = key.Replace('+', '.');

            Hashtable ht = nameToHashProperties[key] as Hashtable;
            if (ht == null)
                return new Hashtable();
            return ht;
        }

        /// <summary>
        /// One ProxyTypeInfo per Type is built on first request and cached in typeToProxy from then
        /// on.
        /// </summary>
        public static ProxyTypeInfo GetProxyType(Type type)
        {
            if (!initialized)
                LoadXml();

            ProxyTypeInfo toRet = typeToProxy[type] as ProxyTypeInfo;
            if (toRet == null)
            {
                toRet = new ProxyTypeInfo(type);
                typeToProxy[type] = toRet;
            }

            return toRet;
        }

	}

    /// <summary>
    /// Presents an existing property under another name and declaring type. Everything else is
    /// taken from realProperty.
    /// </summary>
    [ComVisible(false)]
    internal class ProxyPropertyInfo: PropertyInfo
    {
        PropertyInfo realProperty;
        Type declaringType;
        string name;

        public ProxyPropertyInfo(
            Type declaringType,
            string name,
            PropertyInfo realProperty
            )
        {
            this.name = name;
            this.realProperty = realProperty;
            this.declaringType = declaringType;
        }

        #region MemberInfo Members
        /// <summary>Gets the type of the declaring type. The type that declares the current PropertyInfo.</summary>
        /// <value>A <see cref="Type"/> object that represents the type that declares this PropertyInfo. </value>
        public override Type DeclaringType
        { 
            get{return this.declaringType;}
        }

        /// <summary>Gets the class object that was used to obtain the PropertyInfo.</summary>
        /// <value>A <see cref="Type"/> object that represents the class object that was used to obtain the PropertyInfo.</value>
        public override Type ReflectedType
        {
            // ReflectedType equals DeclaringType, so both report the proxy's declaring type rather
            // than the type realProperty came from.
            get{return this.declaringType;}
        }

        /// <summary>Returns the name of the current Property. </summary>
        /// <value>A <see cref="String"/> containing the name of the Property.</value>
        public override string Name
        {
            get { return this.name; }
        }

        /// <summary>When overridden in a derived class, searches for <see cref="Attribute"/> objects that are applied to the current element and returns those objects as an array of <see cref="Object"/>.</summary>
        /// <param name="inherit">true to assemble by walking up the chain of derived classes; otherwise, false.</param>
        /// <returns>An array of Object objects representing the custom <see cref="Attribute"/> objects associated with the current type.</returns>
        /// <remarks>
        /// <para>The current implementation does not support the retrieval of custom attributes from global methods.</para>
        /// <para>Derived classes must implement this method.</para>
        /// </remarks>
        public override object[] GetCustomAttributes(bool inherit)
        { 
            return this.realProperty.GetCustomAttributes(inherit);
        }

        /// <summary>When overridden in a derived class, searches for attributes of a specified type and returns them as an array of <see cref="Object"/></summary>
        /// <param name="attributeType">The type, or a base type, of the attribute to search for.</param>
        /// <param name="inherit">true to assemble by walking up the chain of derived classes; otherwise, false.</param>
        /// <returns>An array of <see cref="Object"/> objects representing the custom attributes associated with the current type.</returns>
        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return this.realProperty.GetCustomAttributes(attributeType, inherit);
        }

        /// <summary>When overridden in a derived class, indicates whether an attribute of a specified type and its derived types is defined.</summary>
        /// <param name="attributeType">The type, or a base type, of the attribute to search for.</param>
        /// <param name="inherit"><see langword="true"/> to search this ICustomAttributeProvider's inheritance chain to find the attributes; otherwise, <see langword="false"/>.</param>
        /// <returns>True if one or more instances of <paramref name="attributeType"/> or any of its derived types is defined on the element; otherwise, false.</returns>
        public override bool IsDefined(Type attributeType, bool inherit)
        {
            return this.realProperty.IsDefined(attributeType, inherit);
        }
        #endregion

        #region PropertyInfo Members

        /// <summary>Gets the attributes for this property.</summary>
        /// <value>Attributes of this property.</value>
        public override PropertyAttributes Attributes
        {
            get{return this.realProperty.Attributes;}
        }

        /// <summary>Gets a Type object that represents the type of this property.</summary>
        /// <value>Gets a Type object that represents the type of this property.</value>
        public override Type PropertyType
        {
            get{return this.realProperty.PropertyType;}
        }

        /// <summary>Gets a value indicating whether the value of this property can be read.</summary>
        /// <value><see langword="true"/> if the value of this property can be read; otherwise, <see langword="false"/></value>
        public override bool CanRead
        {
            get{return this.realProperty.CanRead;}
        }
        
        /// <summary>Gets a value indicating whether the value of this property can be written.</summary>
        /// <value><see langword="true"/> if the value of this property can be written; otherwise, <see langword="false"/>.</value>
        public override bool CanWrite
        {
            get{return this.realProperty.CanWrite;}
        }

        /// <summary>Returns an array of all the accessors for this property.</summary>
        /// <param name="nonPublic">Indicates whether non-public methods should be returned in the MethodInfo array. true if non-public methods are to be included; otherwise, false.</param>
        /// <returns>An array of MethodInfo objects.</returns>
        public override MethodInfo[] GetAccessors(bool nonPublic)
        {
            return this.realProperty.GetAccessors(nonPublic);
        }

        /// <summary>Returns the property's "get" accessor.</summary>
        /// <param name="nonPublic">Indicates whether the accessor should be returned if it is not public. <see langword="true"/> if non-public methods are to be included; otherwise, false.</param>
        /// <returns>Property"s "Get" accessor.</returns>
        public override MethodInfo GetGetMethod(bool nonPublic)
        {
            return this.realProperty.GetGetMethod(nonPublic);
        }

        /// <summary>Returns the property's "set" accessor.</summary>
        /// <param name="nonPublic">Indicates whether the accessor should be returned if it is not public. <see langword="true"/> if non-public methods are to be included; otherwise, false.</param>
        /// <returns>The property's "Set" accessor.</returns>
        public override MethodInfo GetSetMethod(bool nonPublic)
        {
            return this.realProperty.GetSetMethod(nonPublic);
        }

        /// <summary>When overridden in a derived class, returns the index parameters of this property.</summary>
        /// <returns>An array of type <see cref="ParameterInfo"/> containing the index parameters for this indexed property. An array with zero (0) elements is returned if this property is not indexed.</returns>
        public override ParameterInfo[] GetIndexParameters()
        {
            return this.realProperty.GetIndexParameters();
        }

        /// <summary>Returns the value of a property having no index parameters.</summary>
        /// <param name="obj">The object on which to get the property value.</param>
        /// <returns>The property value for the <paramref name="obj"/> parameter.</returns>
        public override object GetValue(object obj, object[] index)
        {
            // obj passes through Unpack before reaching the real property, and the result passes
            // through Pack. index is passed unchanged.
            return this.realProperty.GetValue(obj.Unpack(), index).Pack();
        }

        /// <summary>When overridden in a derived class, returns the value of a property having the specified index parameters.</summary>
        /// <param name="obj">The object on which to access the property.</param>
        /// <param name="invokeAttr">A bitmask composed of one or more <see cref="BindingFlags"/>.</param>
        /// <param name="binder">An object that enables the binding, coercion of argument types, invocation of members, and retrieval of MemberInfo objects.</param>
        /// <param name="index">Optional index values for indexed properties. This value should be <B>null</B> for non-indexed properties.</param>
        /// <param name="culture">The <see cref="CultureInfo"/> object that represents the culture for which the resource is to be localized. Note that if the resource is not localized for this culture, the <see cref="CultureInfo.Parent">CultureInfo.Parent</see> property will be refered iteratively until a match is found. If this value is null then the <b>CultureInfo</b> is obtained from the <see cref="CultureInfo.CurrentCulture">CultureInfo.CurrentCulture</see> property.</param>
        /// <returns>The property value for <paramref name="obj"/> having the specified index parameters as a <see cref="Object"/>.</returns>
        public override object GetValue(object obj, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
        {
            return this.realProperty.GetValue(
                obj.Unpack(),
                invokeAttr,
                binder,
                index,
                culture
                ).Pack();
        }

        #endregion

        #region MemberInfo Members
        /// <summary>Gets a <see cref="MemberTypes"/> value indicating that this member is a property.</summary>
        /// <value><see cref="MemberTypes.Property"/>, indicating that the member is a property.</value>
        public override MemberTypes MemberType
        {
            get{return this.realProperty.MemberType;}
        }
        #endregion

        #region PropertyInfo Members
        /// <summary>Sets the property value of a specified Object.</summary>
        /// <param name="obj">The object whose property value will be returned.</param>
        /// <param name="value">The new property value.</param>
        /// <param name="index">Optional index values for indexed properties. The default value is null.</param>
        public override void SetValue(object obj, object value, object[] index)
        {
            // Both the target and the value pass through Unpack. There is no result to Pack.
            this.realProperty.SetValue(obj.Unpack(), value.Unpack(), index);
        }
        /// <summary>When overridden in a derived class, sets the property value for the given object to the given value.</summary>
        /// <param name="obj">The object whose property value will be set.</param>
        /// <param name="value">The new property value.</param>
        /// <param name="invokeAttr">A bitmask composed of one or more <see cref="BindingFlags"/>.</param>
        /// <param name="binder">An object that enables the binding, coercion of argument types, invocation of members, and retrieval of MemberInfo objects.</param>
        /// <param name="index">Optional index values for indexed properties. This value should be <see langword="null"/> for non-indexed properties.</param>
        /// <param name="culture">The <see cref="CultureInfo"/> object that represents the culture for which the resource is to be localized. Note that if the resource is not localized for this culture, the <see cref="CultureInfo.Parent">CultureInfo.Parent</see> property will be refered iteratively until a match is found. If this value is null then the <b>CultureInfo</b> is obtained from the <see cref="CultureInfo.CurrentCulture">CultureInfo.CurrentCulture</see> property.</param>
        public override void SetValue(object obj, object value, BindingFlags invokeAttr, Binder binder, object[] index, CultureInfo culture)
        {
            this.realProperty.SetValue(
                obj.Unpack(),
                value.Unpack(),
                invokeAttr,
                binder,
                index,
                culture
                );
        }
        #endregion
    }
	#endregion
}
