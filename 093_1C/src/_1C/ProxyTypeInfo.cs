/*
 * Wraps a .NET type so it can be driven from outside through reflection-style lookups (IReflect)
 * and through numbered property and method slots (ILanguageExtender). Aliases are layered on top:
 * the constructor loads alias-to-real-name tables from ReflectionAliases and then immediately
 * fills the method and property caches. Those cached arrays fix the numbering that every
 * index-based ILanguageExtender member relies on. Name-based calls enter through
 * InvokeMember/InvokeMemberEx, which turn a DISPID-style name or an alias into a real member name,
 * then try a method overload and, failing that, a property.
 */
using System;
using System.Reflection;
using System.Collections;
using ILanguageExtender = _1C.ILanguageExtender;

namespace _1C
{
    internal class ProxyTypeInfo : IReflect, ILanguageExtender
    {
        /// <summary>
        /// Negative dispatch id that COM reserves for the enumerator request; InvokeMemberEx
        /// answers it with a ProxyEnumVariant instead of a type-info name lookup.
        /// </summary>
        const int DispIdNewEnum = -4;

        /// <summary>
        /// Matches names carrying an explicit dispatch number, such as "DISPID=12" or "dispid=-4"
        /// (case is ignored). The named group holds the signed integer that InvokeMemberEx parses.
        /// </summary>
        System.Text.RegularExpressions.Regex dispNameRegex = new System.Text.RegularExpressions.Regex("DISPID=(?<dispid>-?[0-9]+)", System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        /// <summary>
        /// Filled once by GetMethods and then returned on every later call whatever flags are
        /// passed. Array positions are the method numbers used by the ILanguageExtender members.
        /// </summary>
        MethodInfo[] cachedMethodInfos;
        /// <summary>
        /// Maps a real MethodInfo to a ProxyMethodInfo carrying one of its alias names. When
        /// several aliases point to the same method, the last one written wins; GetMethodName reads
        /// this map.
        /// </summary>
        System.Collections.Generic.Dictionary<MethodInfo, MethodInfo> cachedAliases;
        /// <summary>
        /// Filled once by GetProperties. Positions are the property numbers used by GetPropName,
        /// GetPropVal, SetPropVal and the readable/writable queries.
        /// </summary>
        PropertyInfo[] cachedPropertyInfos;

        /// <summary>
        /// Alias name to real method name. It starts from ReflectionAliases.GetMethodsTable and is
        /// extended while GetMethods and FillParentMethods run.
        /// </summary>
        Hashtable methodAliasToRealName;
        /// <summary>
        /// Alias name to real property name. It starts from ReflectionAliases.GetPropertiesTable
        /// and is extended by GetProperties and FillParentProperties.
        /// </summary>
        Hashtable propertyAliasToRealName;

        Type type;
        public ProxyTypeInfo(Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            this.type = type;
            this.methodAliasToRealName = ReflectionAliases.GetMethodsTable(type);
            this.propertyAliasToRealName = ReflectionAliases.GetPropertiesTable(type);
            // Both caches are built here so the numbered ILanguageExtender members can index them
            // at once. These flags become the only ones ever used for the method cache, because
            // later GetMethods calls return the cached array.
            this.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
            this.GetProperties(BindingFlags.Instance | BindingFlags.Public);
        }

        #region IReflect Members

        public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
        {
            // An alias is translated to the real property name before lookup; any other name goes
            // straight to the wrapped type.
            if (propertyAliasToRealName.ContainsKey(name))
            {
                string realName = propertyAliasToRealName[name] as string;
                return type.GetProperty(realName, bindingAttr, binder, returnType, types, modifiers);
            }
            return type.GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
        }

        PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
        {
            // Same alias translation as the public overload, for the short IReflect signature.
            if (propertyAliasToRealName.ContainsKey(name))
            {
                string realName = propertyAliasToRealName[name] as string;
                return type.GetProperty(realName, bindingAttr);
            }
            return type.GetProperty(name, bindingAttr);
        }

        public FieldInfo[] GetFields(BindingFlags bindingAttr)
        {
            return type.GetFields(bindingAttr);
        }

        public FieldInfo GetField(string name, BindingFlags bindingAttr)
        {
            return type.GetField(name, bindingAttr);
        }

        public MemberInfo[] GetMembers(BindingFlags bindingAttr)
        {
            return type.GetMembers(bindingAttr);
        }

        #endregion

        /// <summary>
        /// Resolves a member by name and runs it in three stages. A DISPID-style name is first
        /// turned into a real name through the target's COM type info. A method overload whose
        /// arguments all convert is then tried. Only if no method is chosen does it fall back to a
        /// case-insensitive property get or put. The usingIDispatch flag is forwarded to every
        /// UnpackEx/PackEx call.
        /// </summary>
        public object InvokeMemberEx(bool usingIDispatch, string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] namedParameters)
        {
            if (AddIn.AlnotorInteropStatics.Instance.DetailedLog)
            {
                // The OR leaves invokeAttr unchanged only when the InvokeMethod bit is already
                // set, so only method calls are logged by name.
                if ((invokeAttr | BindingFlags.InvokeMethod) == invokeAttr)
                {
                    AddIn.Log.Write(name);
                }
            }

            // The target is reassigned here, so the type-info lookup below and the final Invoke
            // use the value UnpackEx returns.
            target = _1C.Proxy_ExtensionMethods.UnpackEx(target, usingIDispatch);
            System.Text.RegularExpressions.Match m = dispNameRegex.Match(name);
            if (m != null && m.Success)
            {
                // Type info is taken from the unpacked target's runtime type, not from the wrapped
                // type field.
                var pTypeInfo = System.Runtime.InteropServices.Marshal.GetITypeInfoForType(target.GetType());
                var ITypeInfo = System.Runtime.InteropServices.Marshal.GetTypedObjectForIUnknown(pTypeInfo, typeof(System.Runtime.InteropServices.UCOMITypeInfo)) as System.Runtime.InteropServices.UCOMITypeInfo;

                int dispId = int.Parse(m.Groups["dispid"].Value);
                // For the enumerator id no name lookup happens: an enumerable target is wrapped in
                // ProxyEnumVariant, and anything else yields null.
                if (dispId == DispIdNewEnum)
                {
                    if (target is System.Collections.IEnumerable)
                    {
                        return new ProxyEnumVariant(((System.Collections.IEnumerable)target));
                    }
                    else
                        return null;
                }

                string[] names = new string[1];
                int pNameArrayLength;
                // Asks for at most one name, the member's own name. A count of zero means the id
                // is unknown to this type info.
                ITypeInfo.GetNames(dispId, names, 1, out pNameArrayLength);
                System.Runtime.InteropServices.Marshal.Release(pTypeInfo);
                if (pNameArrayLength > 0)
                {
                    name = names[0];
                }
                else
                {
                    // An unknown dispatch number is logged and stored with SetStaticException
                    // before it is thrown, the same as failures in the try blocks below.
                    var ex = new Exception(string.Format("Метод или свойство с номером {0} не найдены или отсутствуют у COM-объекта '{1}'.", dispId, type.FullName));
                    AddIn.Log.Write(ex);
                    AddIn.AlnotorInteropStatics.Instance.SetStaticException(ex);
                    throw ex;
                }
            }

            // Method aliases are translated here; property aliases are translated separately
            // further down, using the original name.
            string realname = name;
            if (methodAliasToRealName.ContainsKey(name))
                realname = methodAliasToRealName[name] as string;

            try
            {
                MethodInfo method = null;
                // Uses the default GetMember lookup on the wrapped type, so matching on realname
                // is case-sensitive and limited to public members, unlike the property fallback
                // below.
                MemberInfo[] methods = type.GetMember(realname);
                object[] targs = Proxy_ExtensionMethods.UnpackEx(args, usingIDispatch);
                // The first overload wins when its parameter count equals the argument count and
                // CanConvert (with its third argument true) accepts every argument in order. For
                // example, with args (3, "x") an overload (int, string) is taken before any later
                // (double, object) overload is tried. A null argument array matches only a
                // parameterless method.
                foreach (MemberInfo m1 in methods)
                {
                    MethodInfo mi1 = m1 as MethodInfo;
                    if (mi1 != null)
                    {
                        bool validArgs = true;
                        var param = mi1.GetParameters();
                        if (targs == null)
                        {
                            if (param != null && param.Length != 0)
                                validArgs = false;
                        }
                        else if (param.Length != targs.Length)
                            validArgs = false;
                        else
                            for (int i1 = 0; i1 < targs.Length; i1++)
                            {
                                if (!Alnotor.Convertion.CanConvert(targs[i1], param[i1].ParameterType, true))
                                {
                                    validArgs = false;
                                    break;
                                }
                            }
                        if (validArgs)
                        {
                            method = mi1;
                            break;
                        }
                    }
                }
                // When no get_Item overload fits and exactly two arguments are given, set_Item is
                // looked up by the runtime types of those two arguments.
                if (method == null && realname == "get_Item" && args.Length == 2)
                {
                    method = type.GetMethod("set_Item", new Type[] { args[0].GetType(), args[1].GetType() });
                }

                if (method != null)
                {
                    var param = method.GetParameters();
                    if (param != null)
                    {
                        // Primitive parameters always go through Convert. A non-primitive argument
                        // is converted only when it is non-null, not already assignable, and
                        // CanConvert accepts it; otherwise it is passed as is.
                        for (int i = 0; i < param.Length; i++)
                        {
                            if (param[i].ParameterType.IsPrimitive)
                            {
                                targs[i] = Alnotor.Convertion.Convert(targs[i], param[i].ParameterType);
                            }
                            else if (targs[i] != null)
                            {
                                if (!param[i].ParameterType.IsAssignableFrom(targs[i].GetType()))
                                {
                                    if (Alnotor.Convertion.CanConvert(targs[i], param[i].ParameterType))
                                    {
                                        targs[i] = Alnotor.Convertion.Convert(targs[i], param[i].ParameterType);
                                    }
                                }
                            }
                        }
                    }
                    // The result passes through PackEx before it is returned. Reaching this return
                    // means the property fallback below is skipped.
                    return Proxy_ExtensionMethods.PackEx(method.Invoke(target, invokeAttr, binder, targs, culture), usingIDispatch);
                }
            }
            catch (Exception ex)
            {
                // The inner exception of a TargetInvocationException is what gets logged and
                // recorded. The bare throw then rethrows the caught exception unchanged.
                if (ex is TargetInvocationException)
                    ex = (ex as TargetInvocationException).InnerException;
                AddIn.Log.Write(ex);
                AddIn.AlnotorInteropStatics.Instance.SetStaticException(ex);
                throw;
            }

            // Reached only when no method was chosen. The property alias table is consulted with
            // the name as the caller gave it, after any DISPID translation.
            if (propertyAliasToRealName.ContainsKey(name))
                realname = propertyAliasToRealName[name] as string;
            else
                realname = name;

            try
            {

                var properties = type.GetProperties();
                PropertyInfo prop = null;
                foreach (PropertyInfo pi in properties)
                {
                    // Property names are compared ignoring case, and the first match in
                    // GetProperties order is used.
                    if (string.Compare(pi.Name, realname, true) == 0)
                    {
                        prop = pi;
                        break;
                    }
                }

                if (prop == null)
                {
                    // This exception is raised inside the try, so it is also logged and stored by
                    // the catch below before it propagates.
                    throw new MissingMemberException(string.Format("Mетод или свойство {0} отсутствуют у COM-объекта '{1}'.  Ошибка возникла при попытке вызвать код вида «имяПеременной.{2}» где-то в вашем прикладном коде.", name == realname ? name : name + "(" + realname + ")", type.FullName, name));
                }

                // A put (plain or by-reference) uses only the first argument as the new value. A
                // string aimed at an enum property is parsed into that enum first; for example
                // "Red" becomes the matching member of the property's enum type.
                if ((invokeAttr & BindingFlags.PutDispProperty) == BindingFlags.PutDispProperty || (invokeAttr & BindingFlags.PutRefDispProperty) == BindingFlags.PutRefDispProperty)
                {
                    object arg = Proxy_ExtensionMethods.UnpackEx(args[0], usingIDispatch);
                    if (prop.PropertyType.IsEnum && (arg is string))
                        arg = Enum.Parse(prop.PropertyType, arg as string);
                    prop.SetValue(target, arg, invokeAttr, binder, null, culture);
                    return null;
                }

                // Any other request reads the property, passing the unpacked arguments as index
                // values, and packs the result.
                return Proxy_ExtensionMethods.PackEx(prop.GetValue(target, invokeAttr, binder, Proxy_ExtensionMethods.UnpackEx(args, usingIDispatch), culture), usingIDispatch);
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException)
                    ex = (ex as TargetInvocationException).InnerException;
                AddIn.Log.Write(ex);
                AddIn.AlnotorInteropStatics.Instance.SetStaticException(ex);
                throw;
            }
        }

        #region IReflect Members

        /// <summary>
        /// IReflect entry point; it always takes the IDispatch variant of packing and unpacking.
        /// </summary>
        public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] namedParameters)
        {
            return InvokeMemberEx(true, name, invokeAttr, binder, target, args, modifiers, culture, namedParameters);
        }

        public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
        {
            if (cachedPropertyInfos != null)
                return cachedPropertyInfos;
            // The first list holds the real properties under the caller's flags. Alias wrappers
            // are appended after them, so a real property always gets a lower number than its
            // aliases.
            PropertyInfo[] infos = type.GetProperties(bindingAttr | BindingFlags.IgnoreCase);
            var properties = new ArrayList();
            for (int i = 0; i < infos.Length; i++)
            {
                properties.Add(infos[i]);
            }
            // Aliases are collected from public instance properties, whatever flags were passed
            // in.
            var infosAlias = type.GetProperties(BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            foreach (var info in infosAlias)
            {
                // A static alias for the property name adds one ProxyPropertyInfo and records the
                // alias in the table. Without one, every existing table entry that points at this
                // property gets its own wrapper.
                var alias = ReflectionAliases.GetAlias(info.Name);
                if (!string.IsNullOrEmpty(alias))
                {
                    var propInfo = new ProxyPropertyInfo(type, alias, info);
                    properties.Add(propInfo);
                    propertyAliasToRealName[alias] = info.Name;
                }
                else
                {
                    foreach (DictionaryEntry entry in propertyAliasToRealName)
                    {
                        var name = entry.Key as string;
                        var realName = entry.Value as string;
                        if (info.Name != realName)
                            continue;
                        var propInfo = new ProxyPropertyInfo(type, name, info);
                        properties.Add(propInfo);
                    }
                }
            }

            // Inherited aliases are gathered up the base chain, stopping before System.Object.
            if (type.BaseType != null && type.BaseType != typeof(Object))
            {
                FillParentProperties(ref properties, type.BaseType, bindingAttr | BindingFlags.IgnoreCase);
            }
            cachedPropertyInfos = properties.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
            return cachedPropertyInfos;
        }

        /// <summary>
        /// Adds alias wrappers for an ancestor type's properties. An alias key is skipped when a
        /// property of that exact name (case-sensitive) is already in the list, so nearer types
        /// take precedence. Wrappers are created against the wrapped type rather than pType, and
        /// the mapping is also recorded in propertyAliasToRealName.
        /// </summary>
        private void FillParentProperties(ref ArrayList properties, Type pType, BindingFlags bindingAttr)
        {
            var infos = pType.GetProperties(bindingAttr | BindingFlags.IgnoreCase);
            var table = ReflectionAliases.GetPropertiesTable(pType);
            foreach (var key in table.Keys)
            {
                bool find = false;
                foreach (var pi in properties)
                {
                    if (((PropertyInfo)pi).Name == (string)key)
                    {
                        find = true;
                        break;
                    }
                }

                if (!find)
                {
                    string realName = table[key] as string;
                    propertyAliasToRealName[key] = realName;
                    for (int i = 0; i < infos.Length; i++)
                    {
                        if (infos[i].Name != realName)
                            continue;

                        var propInfo = new ProxyPropertyInfo(type, (string)key, infos[i]);
                        properties.Add(propInfo);
                    }
                }
            }

            // Recurses through each further ancestor in the same way, stopping before
            // System.Object.
            if (pType.BaseType != null && pType.BaseType != typeof(Object))
            {
                FillParentProperties(ref properties, pType.BaseType, bindingAttr | BindingFlags.IgnoreCase);
            }
        }


        public MethodInfo GetMethod(string name, BindingFlags bindingAttr)
        {
            // Only the alias branch adds IgnoreCase here. A direct name is matched under the
            // caller's flags as given.
            if (methodAliasToRealName.ContainsKey(name))
            {
                string realName = methodAliasToRealName[name] as string;
                return type.GetMethod(realName, bindingAttr | BindingFlags.IgnoreCase);
            }
            return type.GetMethod(name, bindingAttr);
        }
        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
        {
            if (methodAliasToRealName.ContainsKey(name))
            {
                string realName = methodAliasToRealName[name] as string;
                return type.GetMethod(realName, bindingAttr | BindingFlags.IgnoreCase, binder, types, modifiers);
            }
            // This IReflect overload ignores case for both aliases and direct names.
            return type.GetMethod(name, bindingAttr | BindingFlags.IgnoreCase, binder, types, modifiers);
        }

        /// <summary>
        /// Builds the method list in three layers: real methods under the given flags, then alias
        /// wrappers for them, then aliases inherited from ancestors. The resulting positions are
        /// the method numbers handed out by FindMethod and GetNMethods.
        /// </summary>
        public MethodInfo[] GetMethods(BindingFlags bindingAttr)
        {
            if (cachedMethodInfos != null)
                return cachedMethodInfos;

            cachedAliases = new System.Collections.Generic.Dictionary<MethodInfo, MethodInfo>();

            MethodInfo[] infos = type.GetMethods(bindingAttr | BindingFlags.IgnoreCase);
            var methods = new ArrayList();
            for (int i = 0; i < infos.Length; i++)
            {
                methods.Add(infos[i]);
            }

            for (int i = 0; i < infos.Length; i++)
            {
                // A static alias adds one wrapper and records both the name mapping and the
                // real-to-wrapper link. Without one, every table entry naming this method yields a
                // wrapper, and each of them overwrites the cachedAliases slot.
                var alias = ReflectionAliases.GetAlias(infos[i].Name);
                if (!string.IsNullOrEmpty(alias))
                {
                    var meth = new ProxyMethodInfo(type, alias, infos[i]);
                    methods.Add(meth);
                    methodAliasToRealName[alias] = infos[i].Name;
                    cachedAliases[infos[i]] = meth;
                }
                else
                {
                    // The table may have grown earlier in this loop, so aliases registered for
                    // other methods are already visible here.
                    foreach (DictionaryEntry entry in methodAliasToRealName)
                    {
                        var realName = entry.Value as string;
                        if (infos[i].Name != realName)
                            continue;
                        var meth = new ProxyMethodInfo(type, entry.Key as string, infos[i]);
                        methods.Add(meth);
                        cachedAliases[infos[i]] = meth;
                    }
                }
            }

            if (type.BaseType != null && type.BaseType != typeof(Object))
            {
                FillParentMethods(ref methods, type.BaseType, bindingAttr | BindingFlags.IgnoreCase);
            }

            cachedMethodInfos = methods.ToArray(typeof(MethodInfo)) as MethodInfo[];
            return cachedMethodInfos;
        }

        /// <summary>
        /// Method counterpart of FillParentProperties. It also records each created wrapper in
        /// cachedAliases, so inherited aliases can be reported by GetMethodName.
        /// </summary>
        private void FillParentMethods(ref ArrayList methods,Type pType, BindingFlags bindingAttr)
        {
            var infos = pType.GetMethods(bindingAttr | BindingFlags.IgnoreCase);
            var table = ReflectionAliases.GetMethodsTable(pType);
            foreach (var key in table.Keys)
            {
                bool find = false;
                foreach (var pi in methods)
                {
                    // Presence is checked by exact name against everything gathered so far, real
                    // methods and wrappers alike.
                    if (((MethodInfo)pi).Name == (string)key)
                    {
                        find = true;
                        break;
                    }
                }

                if (!find)
                {
                    string realName = table[key] as string;
                    methodAliasToRealName[key] = realName;
                    for (int i = 0; i < infos.Length; i++)
                    {
                        if (infos[i].Name != realName)
                            continue;

                        var method = new ProxyMethodInfo(type, (string)key, infos[i]);
                        methods.Add(method);
                        cachedAliases[infos[i]] = method;
                    }
                }
            }

            if (pType.BaseType != null && pType.BaseType != typeof(Object))
            {
                FillParentMethods(ref methods, pType.BaseType, bindingAttr | BindingFlags.IgnoreCase);
            }
        }

        /// <summary>
        /// Collects alias matches for methods and properties first, then appends the members found
        /// by direct name lookup ignoring case. A name can therefore produce entries from all three
        /// sources.
        /// </summary>
        public MemberInfo[] GetMember(string name, BindingFlags bindingAttr)
        {
            ArrayList list = new ArrayList();
            if (methodAliasToRealName.ContainsKey(name))
            {
                string realName = methodAliasToRealName[name] as string;
                list.Add(type.GetMethod(realName, bindingAttr | BindingFlags.IgnoreCase));
            }
            if (propertyAliasToRealName.ContainsKey(name))
            {
                string realName = propertyAliasToRealName[name] as string;
                list.Add(type.GetProperty(realName, bindingAttr | BindingFlags.IgnoreCase));
            }
            list.AddRange(type.GetMember(name, bindingAttr | BindingFlags.IgnoreCase));
            return list.ToArray(typeof(MemberInfo)) as MemberInfo[];
        }

        #endregion

        #region ILanguageExtender

        public Type UnderlyingSystemType
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// Reports the extension name taken from the ProgId attribute. A leading "addin" (any case)
        /// is cut off along with surrounding dots; for example "AddIn.Calc" becomes ".Calc" after
        /// Substring(5) and "Calc" after the trim. Without a ProgId the assembly-qualified type
        /// name is used.
        /// </summary>
        public void RegisterExtensionAs(ref string bstrExtensionName)
        {
            object[] att = type.GetCustomAttributes(typeof(System.Runtime.InteropServices.ProgIdAttribute), false);
            if (att != null && att.Length > 0)
            {
                string val = (att[0] as System.Runtime.InteropServices.ProgIdAttribute).Value;
                if (val.ToLower().StartsWith("addin"))
                {
                    val = val.Substring(5);
                    val = val.Trim('.');
                }
                bstrExtensionName = val;
            }
            else
                bstrExtensionName = type.AssemblyQualifiedName;
        }

        /// <summary>
        /// The count includes alias wrappers and inherited aliases, not only real properties.
        /// </summary>
        public void GetNProps(ref int plProps)
        {
            plProps = this.cachedPropertyInfos.Length;
        }

        /// <summary>
        /// Case-insensitive search over the cached array. Because real properties come first, a
        /// real name is found before any alias that differs from it only by case; -1 means not
        /// found.
        /// </summary>
        public void FindProp(string bstrPropName, ref int plPropNum)
        {
            for (int i = 0; i < cachedPropertyInfos.Length; i++)
            {
                var p = cachedPropertyInfos[i];
                if (string.Compare(p.Name, bstrPropName, true) == 0)
                {
                    plPropNum = i;
                    return;
                }
            }
            plPropNum = -1;
        }

        /// <summary>
        /// The alias selector is not consulted: the name stored at that position is returned. An
        /// index past the end yields an empty string.
        /// </summary>
        public void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName)
        {
            if (lPropNum < cachedPropertyInfos.Length)
            {
                pbstrPropName = cachedPropertyInfos[lPropNum].Name;
                return;
            }
            pbstrPropName = "";
        }

        public void GetPropVal(int lPropNum, ref object pvarPropVal)
        {
            throw new Exception("Нереализовано.");
        }

        /// <summary>
        /// Reads through the cached PropertyInfo, which may be an alias wrapper, on the unpacked
        /// target and packs the result. An index past the end throws.
        /// </summary>
        public void GetPropVal(object target, int lPropNum, ref object pvarPropVal)
        {
            if (lPropNum < cachedPropertyInfos.Length)
            {
                PropertyInfo pi = cachedPropertyInfos[lPropNum];
                pvarPropVal = Proxy_ExtensionMethods.Pack(pi.GetValue(Proxy_ExtensionMethods.Unpack(target), null));
                return;
            }
            throw new Exception(string.Format("Неверный номер свойства {0}", lPropNum));
        }

        public void SetPropVal(int lPropNum, ref object varPropVal)
        {
            throw new Exception("Нереализовано.");
        }

        /// <summary>
        /// Both the target and the new value are unpacked before the cached PropertyInfo is asked
        /// to set it.
        /// </summary>
        public void SetPropVal(object target, int lPropNum, ref object varPropVal)
        {
            if (lPropNum < cachedPropertyInfos.Length)
            {
                cachedPropertyInfos[lPropNum].SetValue(Proxy_ExtensionMethods.Unpack(target), Proxy_ExtensionMethods.Unpack(varPropVal), null);
                return;
            }
            throw new Exception(string.Format("Неверный номер свойства {0}", lPropNum));
        }

        /// <summary>
        /// An index past the end reports false instead of throwing.
        /// </summary>
        public void IsPropReadable(int lPropNum, ref bool pboolPropRead)
        {
            if (lPropNum < cachedPropertyInfos.Length)
            {
                pboolPropRead = cachedPropertyInfos[lPropNum].CanRead;
                return;
            }
            pboolPropRead = false;
        }

        /// <summary>
        /// An index past the end reports false instead of throwing.
        /// </summary>
        public void IsPropWritable(int lPropNum, ref bool pboolPropWrite)
        {
            if (lPropNum < cachedPropertyInfos.Length)
            {
                pboolPropWrite = cachedPropertyInfos[lPropNum].CanWrite;
                return;
            }
            pboolPropWrite = false;
        }

        /// <summary>
        /// Like GetNProps, this counts wrappers as separate methods.
        /// </summary>
        public void GetNMethods(ref int plMethods)
        {
            plMethods = cachedMethodInfos.Length;
        }

        /// <summary>
        /// Returns the first case-insensitive match in cache order, or -1.
        /// </summary>
        private int GetMethdNumFromCache(string bstrMethodName)
        {
            for (int i = 0; i < cachedMethodInfos.Length; i++)
            {
                MethodInfo meth = cachedMethodInfos[i];
                if (string.Compare(meth.Name, bstrMethodName, true) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// A direct hit is preferred. Otherwise the name is looked up in the alias table, where a
        /// missing key yields null from the Hashtable, and the real name is searched instead.
        /// </summary>
        public void FindMethod(string bstrMethodName, ref int plMethodNum)
        {
            plMethodNum = GetMethdNumFromCache(bstrMethodName);
            if (plMethodNum == -1)
            {
                var realName = methodAliasToRealName[bstrMethodName] as string;
                if (realName != null)
                {
                    plMethodNum = GetMethdNumFromCache(realName);
                }
            }
        }

        /// <summary>
        /// With a positive alias selector and a recorded wrapper, the wrapper's alias name is
        /// returned; otherwise the name at that position is used.
        /// </summary>
        public void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName)
        {
            if (lMethodNum < cachedMethodInfos.Length)
            {
                MethodInfo m = cachedMethodInfos[lMethodNum];
                if (lMethodAlias > 0 && cachedAliases.ContainsKey(m))
                {
                    pbstrMethodName = cachedAliases[m].Name;
                    return;
                }
                else
                {
                    pbstrMethodName = m.Name;
                    return;
                }
            }
            pbstrMethodName = "";
        }

        /// <summary>
        /// Out-of-range indexes report -1 parameters.
        /// </summary>
        public void GetNParams(int lMethodNum, ref int plParams)
        {
            if (lMethodNum < cachedMethodInfos.Length)
            {
                plParams = cachedMethodInfos[lMethodNum].GetParameters().Length;
                return;
            }
            plParams = -1;
        }

        /// <summary>
        /// A valid method with a parameter index past its parameters throws, while a method index
        /// past the end quietly yields null.
        /// </summary>
        public void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue)
        {
            if (lMethodNum < cachedMethodInfos.Length)
            {
                ParameterInfo[] pars = cachedMethodInfos[lMethodNum].GetParameters();
                if (lParamNum < pars.Length)
                {
                    pvarParamDefValue = pars[lParamNum].DefaultValue;
                    return;
                }
                throw new Exception(string.Format("Неверный номер параметра {0}", lParamNum));
            }
            pvarParamDefValue = null;
        }

        public void HasRetVal(int lMethodNum, ref bool pboolRetValue)
        {
            if (lMethodNum < cachedMethodInfos.Length)
            {
                // The presence of a return type decides the answer; an index past the end throws.
                if (cachedMethodInfos[lMethodNum].ReturnType != null)
                {
                    pboolRetValue = true;
                    return;
                }
                else
                {
                    pboolRetValue = false;
                    return;
                }
            }
            throw new Exception(string.Format("Неверный номер метода {0}", lMethodNum));
        }

        public void CallAsProc(int lMethodNum, ref Array paParams)
        {
            throw new Exception("Нереализовано.");
        }

        /// <summary>
        /// Invokes on the unpacked target with the unpacked parameter array; any return value is
        /// discarded.
        /// </summary>
        public void CallAsProc(object target, int lMethodNum, ref Array paParams)
        {
            if (lMethodNum < cachedMethodInfos.Length)
            {
                cachedMethodInfos[lMethodNum].Invoke(_1C.Proxy_ExtensionMethods.Unpack(target), _1C.Proxy_ExtensionMethods.Unpack(paParams) as object[]);
                return;
            }
            throw new Exception(string.Format("Неверный номер метода {0}", lMethodNum));
        }

        public void CallAsFunc(int lMethodNum, ref object pvarRetValue, ref Array paParam)
        {
            throw new Exception("Нереализовано.");
        }

        /// <summary>
        /// Prepares arguments in place in the caller's array, then invokes and packs the result
        /// into pvarRetValue. Arguments are matched by position up to the method's parameter count.
        /// </summary>
        public void CallAsFunc(object target, int lMethodNum, ref object pvarRetValue, ref Array paParam)
        {
            if (lMethodNum < cachedMethodInfos.Length)
            {
                MethodInfo method = cachedMethodInfos[lMethodNum];
                try
                {
                    var targs = paParam as object[];
                    var param = method.GetParameters();
                    for (int i = 0; i < param.Length; i++)
                    {
                        var p = param[i];
                        if (p.ParameterType.IsPrimitive)
                        {

                            var oarg = targs[i];
                            // A missing primitive argument becomes boxed int 0. It is converted
                            // only when its runtime type differs from the parameter type; for
                            // example, 0 for a double parameter becomes 0.0 through
                            // Convert.ChangeType.
                            if (oarg == null)
                                oarg = 0;
                            if (oarg.GetType() != p.ParameterType)
                            {
                                targs[i] = Convert.ChangeType(Proxy_ExtensionMethods.Unpack(oarg), p.ParameterType);
                            }
                        }
                        else
                        {
                            // Non-primitive arguments are only unpacked, with no type conversion.
                            targs[i] = Proxy_ExtensionMethods.Unpack(targs[i]);
                        }
                    }
                    pvarRetValue = Proxy_ExtensionMethods.Pack(method.Invoke(Proxy_ExtensionMethods.Unpack(target), targs));
                }
                catch (Exception ex)
                {
                    // The unwrapped inner exception is not used further; throw rethrows the
                    // original exception.
                    if (ex is TargetInvocationException)
                        ex = (ex as TargetInvocationException).InnerException;
                    throw;
                }

                return;
            }
            throw new Exception(string.Format("Неверный номер метода {0}", lMethodNum));
        }
        #endregion
    }
}
