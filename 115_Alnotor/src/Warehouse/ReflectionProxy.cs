/*
 * Wraps a Type so that it can be reflected on and invoked under alias names. Alias tables for
 * methods and properties come from ReflectionAliases, and the constructor builds the method and
 * property caches once. The IReflect members turn an alias into the real member name before
 * querying the wrapped type. InvokeMember dispatches by name or by an explicit DISPID, trying
 * methods first and then properties. The ILanguageExtender members address members by their index
 * in the caches, so cache order fixes the numbering. Those members read the caches without
 * building them, which is why construction fills them first. Only the overloads that take a target
 * object do real work.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices.ComTypes;

namespace Alnotor.Warehouse
{
	public class ReflectionProxy : IReflect, _1C.ILanguageExtender
	{
		/// <summary>
		/// The wrapped type; every lookup goes to it, and it is never null after construction.
		/// </summary>
		private Type type;

		/// <summary>
		/// Filled by the first GetMethods or GetProperties call and returned on every later call
		/// whatever binding flags are passed; indexes into these arrays are the member numbers of
		/// the ILanguageExtender calls.
		/// </summary>
		private MethodInfo[] cachedMethodInfos = null;
		private PropertyInfo[] cachedPropertyInfos = null;

		/// <summary>
		/// Alias name to real member name. FillParentMethods and FillParentProperties add base-type
		/// aliases to these tables while the caches are built.
		/// </summary>
		private Hashtable methodAliases = null;
		private Hashtable propertyAliases = null;

		/// <summary>
		/// Matches names such as "DISPID=12" in any case and captures the digits.
		/// </summary>
		private Regex dispNameRegex = new Regex(@"DISPID=(?<dispid>[0-9]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		public ReflectionProxy(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");

			this.type = type;

			methodAliases = ReflectionAliases.GetMethodsTable(type);
			propertyAliases = ReflectionAliases.GetPropertiesTable(type);

			// GetMethods runs before GetProperties, so its scan for Item aliases sees only the
			// type's own property aliases, not those FillParentProperties adds afterwards.
			GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
			GetProperties(BindingFlags.Instance | BindingFlags.Public);
		}

		#region IReflect
		/// <summary>
		/// An alias is replaced by its real name; any other name is looked up as given.
		/// </summary>
		public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
		{			
			if (propertyAliases.ContainsKey(name))
			{
				string realName = propertyAliases[name] as string;
				return type.GetProperty(realName, bindingAttr, binder, returnType, types, modifiers);
			}
			else
				return type.GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
		}

		PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
		{
			if (propertyAliases.ContainsKey(name))
			{
				string realName = propertyAliases[name] as string;
				return type.GetProperty(realName, bindingAttr);
			}
			else
				return type.GetProperty(name, bindingAttr);
		}

		public System.Reflection.FieldInfo[] GetFields(BindingFlags bindingAttr)
		{
			return type.GetFields(bindingAttr);
		}

		public System.Reflection.FieldInfo GetField(string name, BindingFlags bindingAttr)
		{
			return type.GetField(name, bindingAttr);
		}

		public MemberInfo[] GetMembers(BindingFlags bindingAttr)
		{
			return type.GetMembers(bindingAttr);
		}

		/// <summary>
		/// Resolution order: explicit DISPID to name, method alias, case-insensitive method match
		/// with the same argument count, then property alias and case-insensitive property match.
		/// For example, "DISPID=3" is first replaced by the name that the target's COM type info
		/// gives for member 3, and alias lookup then uses that name.
		/// </summary>
		public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] namedParameters)
		{
			Match dispMatch = dispNameRegex.Match(name);

			if (dispMatch != null && dispMatch.Success)
			{
				// Номер DISPID указан явно, так что мапим его явно
				IntPtr targetTypeInfo = Marshal.GetITypeInfoForType(target.GetType());
				// The name comes from the type info of the target's runtime type, not of the
				// wrapped type; the ITypeInfo pointer is released once the name is read.
				UCOMITypeInfo comTypeInfo = Marshal.GetTypedObjectForIUnknown(targetTypeInfo, typeof(UCOMITypeInfo)) as UCOMITypeInfo;
				int dispId = Int32.Parse(dispMatch.Groups["dispid"].Value);
				string[] rgbstrNames = new string[1];
				int sNmaes;

				comTypeInfo.GetNames(dispId, rgbstrNames, 1, out sNmaes);

				Marshal.Release(targetTypeInfo);

				// GetNames reports how many names it filled; zero means no member has that DISPID,
				// and the call fails.
				if (sNmaes > 0)
					name = rgbstrNames[0];
				else
					throw new Exception(String.Format("Метод или свойство с номером {0} не найден.", dispId));
			}
			
			string realName = name;

			if (methodAliases.ContainsKey(name))
				realName = methodAliases[name] as string;

			try
			{
				MethodInfo realMethod = null;

                // The first method whose name matches ignoring case and whose parameter count
                // equals args.Length is taken; overloads with the same count are not told apart by
                // parameter type.
                MethodInfo[] types = type.GetMethods();

                foreach (MethodInfo mi in types)
                {
                    if (String.Compare(mi.Name, realName, true) == 0 && mi.GetParameters().Length == args.Length)
                    {
                        realMethod = mi;
                        break;
                    }
                }

                if (realMethod == null && realName == "get_Item" && args.Length == 2)
                {
                    Type[] realMethodTypes = new Type[2];

                    realMethodTypes[0] = args[0].GetType();
                    realMethodTypes[1] = args[1].GetType();

                    realMethod = type.GetMethod("set_Item", realMethodTypes);
                }

				if (realMethod != null)
				{
					object retValue;
                    
					// The method is invoked with the caller's binding flags, binder and culture,
					// and its result is returned at once.
					retValue = realMethod.Invoke(target, invokeAttr, binder, args, culture);
					return retValue;
				}
			}
			catch(Exception e)
			{
                // Only the unwrapped inner exception is logged; the bare throw rethrows the
                // original exception, so callers still receive the TargetInvocationException.
                if (e is TargetInvocationException)
                    e = (e as TargetInvocationException).InnerException;
                Log.Write(e);
				throw;
			}

			// Reached only when no method matched. The property alias table is looked up with the
			// name as it stood after DISPID resolution, not with the method alias result.
			if (propertyAliases.ContainsKey(name))
				realName = propertyAliases[name] as string;
			else
				realName = name;

			try
			{
				PropertyInfo[] types = type.GetProperties();
				PropertyInfo realProp = null;

				foreach (PropertyInfo pi in types)
				{
					// The first property whose name matches ignoring case is used; indexer
					// parameters are not compared.
					if (String.Compare(pi.Name, realName, true) == 0)
					{
						realProp = pi;
						break;
					}
				}

				if (realProp == null)
					throw new Exception(String.Format("Mетод или свойство {0}({1}) не найден.", name, realName));

				// A put or put-by-ref dispatch sets the property from args[0] with no index
				// arguments and returns null. Any other call reads the property, passing args as
				// its index arguments.
				if (((invokeAttr & BindingFlags.PutDispProperty) == BindingFlags.PutDispProperty) || ((invokeAttr & BindingFlags.PutRefDispProperty) == BindingFlags.PutRefDispProperty))
				{
					realProp.SetValue(target, args[0], invokeAttr, binder, null, culture);
					return null;
				}
			
				return realProp.GetValue(target, invokeAttr, binder, args, culture);
			}
			catch(Exception e)
			{
                if (e is TargetInvocationException)
                    e = (e as TargetInvocationException).InnerException;
                Log.Write(e);
				throw;
			}
		}

		/// <summary>
		/// Cache order: properties of the type for bindingAttr, then one proxy for each match of
		/// the type's own aliases, then aliases from base types. Because the first call fixes the
		/// cache, later calls ignore bindingAttr.
		/// </summary>
		public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
		{
			if (cachedPropertyInfos != null)
				return cachedPropertyInfos;

			PropertyInfo[] properties = type.GetProperties(bindingAttr);
			ArrayList resultPropertyList = new ArrayList();
			int i;

			for (i = 0; i < properties.Length; i++)
				resultPropertyList.Add(properties[i]);

			// Aliases are matched against all public properties regardless of bindingAttr. A real
			// name shared by several properties yields one proxy for each of them.
			PropertyInfo[] typeProperties = type.GetProperties();


			foreach(string name in propertyAliases.Keys)
			{
				string realName = propertyAliases[name] as string;
				foreach(PropertyInfo pi in typeProperties)
				{
					if (pi.Name != realName)
						continue;

					ProxyPropertyInfo ppi = new ProxyPropertyInfo(type, name, pi);
					resultPropertyList.Add(ppi);
				}
			}

			// Base types are walked up to, but not including, Object.
			if (type.BaseType != null && type.BaseType != typeof(object))
				FillParentProperties(ref resultPropertyList, type.BaseType, bindingAttr);

			cachedPropertyInfos = resultPropertyList.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
			return cachedPropertyInfos;
		}
		
		/// <summary>
		/// An alias whose name is already in the list is skipped, so an alias on a derived type
		/// hides a base-type alias of the same name. Each new alias is also written into
		/// propertyAliases so that later lookups by name, such as in InvokeMember, resolve it.
		/// Recursion continues up the base chain.
		/// </summary>
		private void FillParentProperties(ref ArrayList properties, Type pType, BindingFlags bindingAttr)
		{
			PropertyInfo[] parentProps = pType.GetProperties(bindingAttr);
			Hashtable parentAliases = ReflectionAliases.GetPropertiesTable(pType);

			foreach(string name in parentAliases.Keys)
			{
				bool exists = false;
				foreach(PropertyInfo property in properties)
				{
					if (property.Name == name)
					{
						exists = true;
						break;
					}
				}

				if (exists)
					continue;
				
				string realName = parentAliases[name] as string;
				propertyAliases[name] = realName;
				for(int i = 0; i < parentProps.Length; i++)
				{
					if (parentProps[i].Name != realName)
						continue;

					ProxyPropertyInfo ppi = new ProxyPropertyInfo(type, name, parentProps[i]);
					properties.Add(ppi);
				}
			}

			if (pType.BaseType != null && pType.BaseType != typeof(object))
				FillParentProperties(ref properties, pType.BaseType, bindingAttr);
		}

		public MethodInfo GetMethod(string name, BindingFlags bindingAttr)
		{
			if (methodAliases.ContainsKey(name))
			{
				string realName = methodAliases[name] as string;
				return type.GetMethod(realName, bindingAttr);
			}
			else
				return type.GetMethod(name, bindingAttr);
		}

		MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
		{
			if (methodAliases.ContainsKey(name))
			{
				string realName = methodAliases[name] as string;
				return type.GetMethod(realName, bindingAttr, binder, types, modifiers);
			}
			else
				return type.GetMethod(name, bindingAttr, binder, types, modifiers);
		}

		/// <summary>
		/// Cache order: methods of the type for bindingAttr, then alias proxies, then one get_Item
		/// proxy for each property alias whose real name is Item, then base-type method aliases.
		/// </summary>
		public MethodInfo[] GetMethods(BindingFlags bindingAttr)
		{
			if (cachedMethodInfos != null)
				return cachedMethodInfos;

			MethodInfo[] methods = type.GetMethods(bindingAttr);
			ArrayList resultMethodsList = new ArrayList();
			int i = 0;
			for (; i < methods.Length; i++)
				resultMethodsList.Add(methods[i]);

			foreach(string alias in methodAliases.Keys)
			{
				string aliasName = (string)alias;

				string aliasRealName = methodAliases[aliasName] as string;

				for(i = 0; i < methods.Length; i++)
				{
					if (methods[i].Name != aliasRealName)
						continue;

					ProxyMethodInfo pmi = new ProxyMethodInfo(type, aliasName, methods[i]);
					resultMethodsList.Add(pmi);
				}
			}

			foreach(object objAliasName in propertyAliases.Keys)
			{
				string aliasName = (string)objAliasName;

				string aliasRealName = propertyAliases[aliasName] as string;

				// Only property aliases pointing to Item get a method entry, so an indexer alias
				// can also be found and called as a method under that alias name.
				if (aliasRealName != "Item")
					continue;

                // We are interested in conversion of "Item" property of the type
                // into get_Item method;

                MethodInfo getItemMethodInfo = null;

                MethodInfo[] realMethods = type.GetMethods(bindingAttr);

                foreach (MethodInfo mi in realMethods)
                {
                    if (mi.Name == "get_Item")
                    {
                        getItemMethodInfo = mi;
                        break;
                    }
                }

                if (getItemMethodInfo != null)
                {
                    ProxyMethodInfo pmi = new ProxyMethodInfo(type, aliasName, getItemMethodInfo);
                    resultMethodsList.Add(pmi);
                }
			}

			if (type.BaseType != null && type.BaseType != typeof(object))
				FillParentMethods(ref resultMethodsList, type.BaseType, bindingAttr);

			cachedMethodInfos = resultMethodsList.ToArray(typeof(MethodInfo)) as MethodInfo[];
			return cachedMethodInfos;
		}


		/// <summary>
		/// Mirrors FillParentProperties for methods. A name already in the list is skipped, and
		/// every overload of a base method matching the real name gets its own proxy.
		/// </summary>
		private void FillParentMethods(ref ArrayList methods, Type pType, BindingFlags bindingAttr)
		{
			MethodInfo[] parentMethods = pType.GetMethods(bindingAttr);
			Hashtable parentAliases = ReflectionAliases.GetMethodsTable(pType);

			foreach(string name in parentAliases.Keys)
			{
				bool exists = false;
				foreach(MethodInfo method in methods)
				{
					if (method.Name == name)
					{
						exists = true;
						break;
					}
				}

				if (exists)
					continue;
				
				string realName = parentAliases[name] as string;
				// Recording the base alias lets GetMethod, GetMember, InvokeMember and FindMethod
				// resolve it later.
				methodAliases[name] = realName;
				for(int i = 0; i < parentMethods.Length; i++)
				{
					if (parentMethods[i].Name != realName)
						continue;

					ProxyMethodInfo pmi = new ProxyMethodInfo(type, name, parentMethods[i]);
					methods.Add(pmi);
				}
			}

			if (pType.BaseType != null && pType.BaseType != typeof(object))
				FillParentMethods(ref methods, pType.BaseType, bindingAttr);
		}

		/// <summary>
		/// Collects the aliased method, the aliased property and every member named exactly name,
		/// so a name that is both an alias and a real member returns all of them. When an alias
		/// resolves to no member, the null returned by GetMethod or GetProperty goes into the
		/// array.
		/// </summary>
		public MemberInfo[] GetMember(string name, BindingFlags bindingAttr)
		{
			ArrayList memberList = new ArrayList();
			string realName;

			if (methodAliases.ContainsKey(name))
			{
				realName = methodAliases[name] as string;
				memberList.Add(type.GetMethod(realName, bindingAttr));
			}

			if (propertyAliases.ContainsKey(name))
			{
				realName = propertyAliases[name] as string;
				memberList.Add(type.GetProperty(realName, bindingAttr));
			}

			memberList.AddRange(type.GetMember(name, bindingAttr));

			return memberList.ToArray(typeof(MemberInfo)) as MemberInfo[];
		}

		public Type UnderlyingSystemType
		{
			get
			{
				return type;
			}
		}

		#endregion
		#region ILanguageExtender


		/// <summary>
		/// Reports the wrapped type's ProgId. A leading "addin" prefix in any case is cut off and
		/// surrounding dots are trimmed, so "AddIn.Store" becomes "Store". Without a ProgId, the
		/// assembly-qualified name is used.
		/// </summary>
		public void RegisterExtensionAs(ref string bstrExtensionName)
		{
			object[] customAttributes = type.GetCustomAttributes(
				typeof(ProgIdAttribute), false);

			if (customAttributes != null && customAttributes.Length > 0)
			{
				ProgIdAttribute progIdAttr = customAttributes[0] as ProgIdAttribute;
				string progId = progIdAttr.Value;
				if (progId.ToLower().StartsWith("addin"))
				{
					progId = progId.Substring(5);
					progId = progId.Trim(new char[] { '.' });
				}
				bstrExtensionName = progId;
			}
			else
				bstrExtensionName = type.AssemblyQualifiedName;
		}

		/// <summary>
		/// The count includes alias proxies and base-type aliases, since all of them are in the
		/// property cache.
		/// </summary>
		public void GetNProps(ref int plProps)
		{
			plProps = cachedPropertyInfos.Length;
		}

		/// <summary>
		/// Case-insensitive linear search of the property cache. It returns the first matching
		/// index or -1. An alias and its real property are separate entries, so either name finds
		/// an index.
		/// </summary>
		public void FindProp(string bstrPropName, ref int plPropNum)
		{
			for (int i = 0; i < cachedPropertyInfos.Length; i++)
			{
				if(String.Compare(cachedPropertyInfos[i].Name, bstrPropName, true) == 0)
				{
					plPropNum = i;
					return;
				}
			}
			plPropNum = -1;
		}

		/// <summary>
		/// An index at or beyond the cache length yields an empty name; lPropAlias is not used.
		/// </summary>
		public void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName)
		{
			if (lPropNum < cachedPropertyInfos.Length)
				pbstrPropName = cachedPropertyInfos[lPropNum].Name;
			else
				pbstrPropName = "";
		}

		/// <summary>
		/// Overloads without a target always throw; the target-taking overloads below do the work.
		/// </summary>
		public void GetPropVal(int lPropNum, ref object pvarPropVal)
		{
			throw new Exception("Нереализовано.");
		}

		/// <summary>
		/// Reads through the cached PropertyInfo with no index arguments, so an alias proxy
		/// forwards to its real property.
		/// </summary>
		public void GetPropVal(object target, int lPropNum, ref object pvarPropVal)
		{
			if (lPropNum < cachedPropertyInfos.Length)
			{
				PropertyInfo pi = cachedPropertyInfos[lPropNum];
				pvarPropVal = pi.GetValue(target, null);
			}
			else
				throw new Exception(String.Format("Неверный номер свойства {0}", lPropNum));
		}

		public void SetPropVal(int lPropNum, ref object varPropVal)
		{
			throw new Exception("Нереализовано.");
		}

		public void SetPropVal(object target, int lPropNum, ref object varPropVal)
		{
			if (lPropNum < cachedPropertyInfos.Length)
			{
				PropertyInfo pi = cachedPropertyInfos[lPropNum];
				pi.SetValue(target, varPropVal, null);
			}
			else
				throw new Exception(String.Format("Неверный номер свойства {0}", lPropNum));
		}

		/// <summary>
		/// A number beyond the cache reports false rather than throwing; IsPropWritable behaves the
		/// same.
		/// </summary>
		public void IsPropReadable(int lPropNum, ref bool pboolPropRead)
		{
			if (lPropNum < cachedPropertyInfos.Length)
				pboolPropRead = cachedPropertyInfos[lPropNum].CanRead;
			else
				pboolPropRead = false;
		}

		public void IsPropWritable(int lPropNum, ref bool pboolPropWrite)
		{
			if (lPropNum < cachedPropertyInfos.Length)
				pboolPropWrite = cachedPropertyInfos[lPropNum].CanWrite;
			else
				pboolPropWrite = false;
		}

		public void GetNMethods(ref int plMethods)
		{
			plMethods = cachedMethodInfos.Length;
		}

		/// <summary>
		/// Case-insensitive linear search of the method cache; it returns the first matching index
		/// or -1.
		/// </summary>
		private int GetMethdNumFromCache(string bstrMethodName)
		{
			for (int i = 0; i < cachedMethodInfos.Length; i++)
			{
				if (String.Compare(cachedMethodInfos[i].Name, bstrMethodName, true) == 0)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// If the name itself is not cached, its real name from methodAliases is tried. The
		/// Hashtable indexer returns null for an unknown key, which leaves -1.
		/// </summary>
		public void FindMethod(string bstrMethodName, ref int plMethodNum)
		{
			plMethodNum = GetMethdNumFromCache(bstrMethodName);
			if (plMethodNum == -1)
			{
				string realMethodName = methodAliases[bstrMethodName] as string;
				if (realMethodName != null)
					plMethodNum = GetMethdNumFromCache(realMethodName);
			}
		}

		public void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName)
		{
			if (lMethodNum < cachedMethodInfos.Length)
				pbstrMethodName = cachedMethodInfos[lMethodNum].Name;
			else
				pbstrMethodName = "";
		}

		/// <summary>
		/// -1 signals a method number beyond the cache.
		/// </summary>
		public void GetNParams(int lMethodNum, ref int plParams)
		{
			if (lMethodNum < cachedMethodInfos.Length)
				plParams = cachedMethodInfos[lMethodNum].GetParameters().Length;
			else
				plParams = -1;
		}

		/// <summary>
		/// A parameter number out of range throws, while a method number beyond the cache yields
		/// null.
		/// </summary>
		public void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue)
		{
			if (lMethodNum < cachedMethodInfos.Length)
			{
				ParameterInfo[] parameters = cachedMethodInfos[lMethodNum].GetParameters();
				if (lParamNum >= 0 && lParamNum < parameters.Length)
					pvarParamDefValue = parameters[lParamNum].DefaultValue;
				else
					throw new Exception(String.Format("Неверный номер параметра {0}", lParamNum));
			}
			else
				pvarParamDefValue = null;
		}

		public void HasRetVal(int lMethodNum, ref bool pboolRetValue)
		{
			if (lMethodNum < cachedMethodInfos.Length)
			{
				if(cachedMethodInfos[lMethodNum].ReturnType != null)
					pboolRetValue = true;
				else
					pboolRetValue = false;
			}
			else
				throw new Exception(String.Format("Неверный номер метода {0}", lMethodNum));
		}

		public void CallAsProc(int lMethodNum, ref Array paParams)
		{
			throw new Exception("Нереализовано.");
		}

		/// <summary>
		/// The array is passed to Invoke through an as cast to object[], and any return value is
		/// dropped.
		/// </summary>
		public void CallAsProc(object target, int lMethodNum, ref Array paParams)
		{
			if (lMethodNum < cachedMethodInfos.Length)
			{
				MethodInfo mi = cachedMethodInfos[lMethodNum];

				mi.Invoke(target, paParams as object[]);
			}
			else
				throw new Exception(String.Format("Неверный номер метода {0}", lMethodNum));
		}

		public void CallAsFunc(int lMethodNum, ref object pvarRetValue, ref Array paParam)
		{
			throw new Exception("Нереализовано.");
		}

		/// <summary>
		/// Before the call, each argument for a primitive-typed parameter is converted to that
		/// parameter's type, and null is taken as 0. For example, a double 5.0 given for an int
		/// parameter becomes 5 through Convert.ChangeType. objParams and paParam refer to the same
		/// array, so the converted values reach Invoke. A failed conversion is caught, logged and
		/// rethrown.
		/// </summary>
		public void CallAsFunc(object target, int lMethodNum, ref object pvarRetValue, ref Array paParam)
		{
			if (lMethodNum < cachedMethodInfos.Length)
			{
				MethodInfo mi = cachedMethodInfos[lMethodNum];

				try
				{

					object[] objParams = paParam as object[];
					
					ParameterInfo[] parameters = mi.GetParameters();
					
					for ( int i = 0 ; i < parameters.Length; i++ )
					{
						ParameterInfo parameter = parameters[i];
						if ( parameter.ParameterType.IsPrimitive )
						{
							object value = objParams[i];
							if ( value == null ) value = 0;
							if ( value.GetType() != parameter.ParameterType )
								objParams[i] = Convert.ChangeType(value, parameter.ParameterType);
						}
					}
					
					pvarRetValue = mi.Invoke(target, paParam as object[]);
				}
				catch(Exception e)
				{
					// The inner exception is logged, and the bare throw rethrows the original
					// TargetInvocationException.
					if (e is TargetInvocationException)
					{
						TargetInvocationException te = (e as TargetInvocationException);
						e = te.InnerException;
					}
					Log.Write(e);
					throw;
				}
			}
			else
			{
				throw new Exception(String.Format("Неверный номер метода {0}", lMethodNum));
			}
		}
		#endregion
	}
}
