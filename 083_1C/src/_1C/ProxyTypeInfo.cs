/*
 * Wraps a Type so that late-bound callers can reach its public members under alternative names as
 * well as real ones, and adds numbered member access for the ILanguageExtender interface. The
 * constructor loads alias tables from ReflectionAliases and immediately builds cached method and
 * property arrays, including proxy entries for aliases and for aliases declared on base types.
 * Those arrays fix the numbering used by every ILanguageExtender member. InvokeMember resolves a
 * name or dispatch id to a method, falling back to a property, converts the arguments and invokes
 * on the unpacked target. Exceptions are logged and stored in Api.Static_Exception before being
 * rethrown.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using Alnotor;
using MelleVia;


namespace _1C
{
	#region Тип для динамического доступа
	/// <summary>
	/// Динамический аггрегатор типа.
	/// Решает следующие задачи:
	///  1) предоставление доступа по псевдонимам к свойствам и методам;
	///  2) вывызов внутренних методов COM-объекта по их номерам (GetIDsOfNames);
	///  3) поддержка интерфейса ILanguageExtender.
	/// </summary>
	internal class ProxyTypeInfo : IReflect, ILanguageExtender
	{
		/// <summary>
		/// Dispatch id requested for an enumerator; InvokeMember answers it with a ProxyEnumVariant
		/// instead of looking up a name.
		/// </summary>
		private const int DISPID_NEWENUM = -4;

		private Type type;
		/// <summary>
		/// Filled once by the constructor's GetMethods call; its order defines the method numbers
		/// handed out by FindMethod and accepted by GetNParams, CallAsFunc and the rest.
		/// </summary>
		private MethodInfo[] cachedMethodInfos = null;
		/// <summary>
		/// Filled once by the constructor's GetProperties call; positions in it are the property
		/// numbers used by FindProp, GetPropVal, SetPropVal and the readability checks.
		/// </summary>
		private PropertyInfo[] cachedPropertyInfos = null;
		/// <summary>
		/// Maps an alias to the real member name; seeded from ReflectionAliases and extended while
		/// the caches are built, including aliases found on base types.
		/// </summary>
		private Hashtable methodAliasToRealName = null;
		private Hashtable propertyAliasToRealName = null;
		/// <summary>
		/// Matches names that carry a numeric dispatch id, e.g. "[DISPID=-4]" yields the group
		/// value -4; the sign is optional.
		/// </summary>
		private Regex dispNameRegex = new Regex(
			"DISPID=(?<dispid>-?[0-9]+)", 
			RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Создает новый экземпляр ProxyTypeInfo.
		/// </summary>
		/// <param name="type">Тип для аггрегации.</param>
		public ProxyTypeInfo(Type type)
		{
			if(type == null)
				throw new ArgumentNullException("type");
			this.type = type;

			// The alias tables must exist before the two cache-building calls below, which read
			// and extend them.
			methodAliasToRealName = ReflectionAliases.GetMethodsTable(type);
			propertyAliasToRealName = ReflectionAliases.GetPropertiesTable(type);

			// Called for their side effect of filling the caches; later calls return these arrays
			// whatever flags they are given.
			GetMethods(
				BindingFlags.Instance		|
				BindingFlags.Public			|
				BindingFlags.GetProperty	);
			GetProperties(
				BindingFlags.Instance	| 
                BindingFlags.Public		
						);
		}
	
		#region IReflect Members

		public PropertyInfo GetProperty(
			string name, 
			BindingFlags bindingAttr, 
			Binder binder, 
			Type returnType, 
			Type[] types, 
			ParameterModifier[] modifiers)
		{
			// An alias is swapped for the real name; any other name is passed to the wrapped type
			// unchanged.
			if(propertyAliasToRealName.ContainsKey(name))
			{
				string nm = propertyAliasToRealName[name] as string;
				return type.GetProperty(
					nm,
					bindingAttr, 
					binder, 
					returnType, 
					types, 
					modifiers);
			}
			else
			{
				return type.GetProperty(
					name,
					bindingAttr, 
					binder, 
					returnType, 
					types, 
					modifiers);
			}
		}

		PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
		{
			if(propertyAliasToRealName.ContainsKey(name))
			{
				string nm = propertyAliasToRealName[name] as string;
				return type.GetProperty(nm, bindingAttr);
			}
			else
			{
				return type.GetProperty(name, bindingAttr);
			}
		}

		public FieldInfo[] GetFields(BindingFlags bindingAttr)
		{
			return type.GetFields(bindingAttr);
		}

		public FieldInfo GetField(
			string name, 
			BindingFlags bindingAttr)
		{
			return type.GetField(name, bindingAttr);
		}

		public MemberInfo[] GetMembers(BindingFlags bindingAttr)
		{
			return type.GetMembers(bindingAttr);
		}
	
		/// <summary>
		/// Resolution order: dispatch id to name, method alias to real name, then a method whose
		/// parameter count and convertibility fit the arguments, then the get_Item fallback, and
		/// only if no method fits, a public property matched case-insensitively.
		/// </summary>
		public object InvokeMember(
			string name, 
			BindingFlags invokeAttr, 
			Binder binder, 
			object target, 
			object[] args, 
			System.Reflection.ParameterModifier[] modifiers, 
			System.Globalization.CultureInfo culture, 
			string[] namedParameters)
		{
			// Logs only calls whose flags include InvokeMethod, and only when detailed logging is
			// on.
			if(Api.DetailedLog && (invokeAttr | BindingFlags.InvokeMethod) == invokeAttr)
				Log.Write(name);
			
			// Распаковать объект вызова
			target = target.Unpack();

			#region Получить по ID имя метода или свойства
			// Если передан ID вместо имени метода или свойства,
			// необходимо определить это имя по ID.
			Match m = dispNameRegex.Match(name);
			// Match never returns null, so Success decides; the id is turned back into a member
			// name through the target's COM type information.
			if(m != null && m.Success)
			{
				IntPtr pTypeInfo = Marshal.GetITypeInfoForType(target.GetType());
				UCOMITypeInfo ti = Marshal.GetTypedObjectForIUnknown(
					pTypeInfo, 
					typeof(UCOMITypeInfo)) as UCOMITypeInfo;
				
				// For "DISPID=-4" the id is -4 and the enumerator branch below returns before
				// GetNames is called.
				int id = Int32.Parse(m.Groups["dispid"].Value);
				
				// Запрос перечислителя (DISPID_NEWENUM)
				if(DISPID_NEWENUM == id)
				{
					// A target that is not enumerable gets null rather than an error.
					if(target is IEnumerable)
						return new ProxyEnumVariant(target as IEnumerable);
					else
						return null;
				}

				string[] rgBstrNames = new string[1];
				int njs = 0;
				// Asks for one name only; njs stays 0 when the id is unknown, which leads to the
				// exception below.
				ti.GetNames(id, rgBstrNames , 1, out njs);
				Marshal.Release(pTypeInfo);
				if(njs > 0)
				{
					name = rgBstrNames[0];
				}
				else
				{
					Exception ex = new Exception(
						String.Format("Метод или свойство с номером {0} не найден.", id));
					Log.Write(ex);
					Api.Static_Exception = ex;
					throw ex;
				}
			}
			#endregion

			#region Работа 
			// Сверить имя метода или свойства с аліасом из дополнительных таблиц.
			string alias = name;
			// Only the method alias table is consulted here; the property section below derives
			// its alias again from the original name.
			if(methodAliasToRealName.ContainsKey(name))
				alias = methodAliasToRealName[name] as string;
			
			try
			{
				#region Если этот вызов - метод
				MethodInfo mi = null;
				MemberInfo[] members = type.GetMember(alias);
			
				object[] methodArgs = args.Unpack();

				
				// Takes the first overload that has exactly as many parameters as arguments and
				// for which Convertion.CanConvert accepts every argument; the order returned by
				// GetMember decides between candidates.
				foreach(MemberInfo mmb in members)
				{
					MethodInfo meth = mmb as MethodInfo;
					if(meth == null)
						continue;
					
					#region Подбор метода по имени и типам параметров
					bool methodOK = true;
					ParameterInfo[] pi = meth.GetParameters();
					if(pi.Length != methodArgs.Length)
						methodOK = false;
					else
					{
						for(int i = 0; i < methodArgs.Length; i++)
						{
							if(!Convertion.CanConvert(methodArgs[i], pi[i].ParameterType))
							{
								methodOK = false;
								break;
							}
						}
					}
					if(methodOK)
					{
						mi = meth;
						break;
					}
					#endregion
				}


				// Вызов get_Item с двумя аргументами обрабатывается через set_Item.
				if( mi == null
					&& alias == "get_Item"
					&& args.Length == 2)
				{
					// Reached when no get_Item overload accepted two arguments: the pair is
					// treated as index and value and matched to a set_Item overload by the runtime
					// types of the raw args, so a null argument throws here.
					Type[] indexParametersTypes = new Type[2];
					indexParametersTypes[0] = args[0].GetType();
					indexParametersTypes[1] = args[1].GetType();
					mi = type.GetMethod("set_Item", indexParametersTypes);
				}
		
				if(mi != null)
				{
					ParameterInfo[] parameters = mi.GetParameters();

					// Primitive parameters are always converted; other parameters are converted
					// only when the argument is non-null, not assignable to the parameter type and
					// accepted by CanConvert; anything else is passed as is.
					for(int i = 0; i < parameters.Length; i++)
					{
						if(parameters[i].ParameterType.IsPrimitive)
							methodArgs[i] = Convertion.Convert(methodArgs[i], parameters[i].ParameterType);
						else
						{
							if(methodArgs[i] != null)
							{
								if(!
									(parameters[i].ParameterType.IsAssignableFrom(methodArgs[i].GetType()) 
									|| !Convertion.CanConvert(methodArgs[i], parameters[i].ParameterType)))
								{
									methodArgs[i] = Convertion.Convert(methodArgs[i], parameters[i].ParameterType);
								}
							}
						}
					}
						
					// Uses the caller's invokeAttr, binder and culture on the unpacked target,
					// with the converted argument array.
					object retValue = mi.Invoke(target, invokeAttr, binder, methodArgs, culture);
					return retValue.Pack();
				}
				#endregion 
			}
			catch(Exception e)
			{
				// The logged and stored exception is the inner one of a TargetInvocationException,
				// while throw; rethrows the exception that was caught.
				Exception ex = e;
				if(ex is TargetInvocationException)
					ex = (ex as TargetInvocationException).InnerException;
				Log.Write(ex);
				Api.Static_Exception = ex;
				throw;
			}


			#region Если не метод, то свойство

			// Reached only when no method matched; the property alias is looked up from the name
			// as it stood before method-alias translation.
			if(propertyAliasToRealName.ContainsKey(name))
				alias = propertyAliasToRealName[name] as string;
			else
				alias = name;

			try
			{
				PropertyInfo[] props = type.GetProperties();
				PropertyInfo prop = null;
				foreach(PropertyInfo pr in props)
				{
					// Case-insensitive comparison, so "count" finds Count; the first match in
					// GetProperties order wins.
					if(String.Compare(pr.Name, alias, true) == 0)
					{
						prop = pr;
						break;
					}
				}
			
				if(prop == null)
					throw new Exception( 
						String.Format("Mетод или свойство {0}({1}) не найден.", name, alias));
		
				// Either put flag means assignment: only args[0] is used as the value and no index
				// arguments are passed.
				if((invokeAttr & BindingFlags.PutDispProperty) == BindingFlags.PutDispProperty ||
					(invokeAttr & BindingFlags.PutRefDispProperty) == BindingFlags.PutRefDispProperty)
				{
					object val = args[0].Unpack();


					// Lets a string naming an enum member set an enum property through Enum.Parse.
					if(prop.PropertyType.IsEnum && val is string)
					{
						val = Enum.Parse(prop.PropertyType, val as string);
					}

					prop.SetValue(target,
						val,
						invokeAttr,
						binder,
						null,
						culture);

					return null;
				}
				else
				{
					// Reads go through GetValue with all unpacked args as index arguments, so an
					// indexed property receives them as its indices.
					return prop.GetValue(target,
						invokeAttr,
						binder,
						args.Unpack(),
						culture).Pack();
				}
			}
			catch(Exception e)
			{
				Exception ex = e;
				if(ex is TargetInvocationException)
					ex = (ex as TargetInvocationException).InnerException;
				Log.Write(ex);
				Api.Static_Exception = ex;
				throw;
			}
			#endregion 
			#endregion
		}
	
		/// <summary>
		/// Result order: the wrapped type's properties for bindingAttr; then, for each property
		/// from the parameterless GetProperties, either one proxy under its ReflectionAliases alias
		/// or one proxy per alias-table entry pointing to it; then proxies from base types.
		/// Example: property Name with the table entry Имя→Name gives Name and a proxy Имя.
		/// </summary>
		public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
		{
			if(this.cachedPropertyInfos != null)
				return cachedPropertyInfos;

			PropertyInfo[] pis = type.GetProperties(bindingAttr);
			ArrayList properties = new ArrayList();
			for(int i = 0; i < pis.Length; i++)
				properties.Add(pis[i]);

			PropertyInfo[] allProps = type.GetProperties();
			foreach(PropertyInfo alregAllMethod in allProps)
			{
				string aliasName = ReflectionAliases.GetAlias(alregAllMethod.Name);
				if(!string.IsNullOrEmpty(aliasName))
				{
					ProxyPropertyInfo pi = new ProxyPropertyInfo(type, aliasName, alregAllMethod);
					properties.Add(pi);
					// Records the alias so that GetProperty and InvokeMember can resolve it later.
					this.propertyAliasToRealName[aliasName] = alregAllMethod.Name;
				}
				else
				{
					// Добавить только те, которые не имеют аналогов с алиасом.
					foreach(DictionaryEntry entry in this.propertyAliasToRealName)
					{
						string alias = entry.Key as string;
						string realName = entry.Value as string;
						if(alregAllMethod.Name != realName)
							continue;

						ProxyPropertyInfo pi = new ProxyPropertyInfo(type, alias, alregAllMethod);
						properties.Add(pi);
					}
				}
			}

			
			// Добавляем свойства базового класса.
			if(type.BaseType != null && type.BaseType != typeof(object))
				FillParentProperties(ref properties, type.BaseType, bindingAttr);


			this.cachedPropertyInfos = properties.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
			return this.cachedPropertyInfos;
		}
		
		/// <summary>
		/// Walks up the base chain until object. Each base type's aliases are added unless an entry
		/// with that name is already in the list, so aliases nearer the wrapped type win.
		/// </summary>
		private void FillParentProperties(ref ArrayList properties, Type pType, BindingFlags bindingAttr)
		{
			PropertyInfo[] parentProps = pType.GetProperties(bindingAttr);

			// Получить все псевдонимы
			Hashtable aliases = ReflectionAliases.GetPropertiesTable(pType);
			foreach(string alias in aliases.Keys)
			{
				// проверить, есть ли пользовательское свойство с таким псевдонимом
				bool exists = false;
				foreach(PropertyInfo overriden in properties)
				{
					if(overriden.Name == alias)
					{
						exists = true;
						break;
					}
				}
				if(exists)
					continue;


				string realPropName = aliases[alias] as string;
				// The alias is recorded even when no property of pType carries the real name; in
				// that case no proxy is added.
				this.propertyAliasToRealName[alias] = realPropName;
				// если существует свойство с таким псевдонимом 
				// добавить его

				for(int i = 0; i < parentProps.Length; i++)
				{
					if(parentProps[i].Name != realPropName)
						continue;

					// The proxy reports the wrapped type as its declaring type although the
					// property comes from pType.
					ProxyPropertyInfo ppi = new ProxyPropertyInfo(type, alias, parentProps[i]);
					properties.Add(ppi);
				}
			}

			if(pType.BaseType != null && pType.BaseType != typeof(object))
				FillParentProperties(
					ref properties, 
					pType.BaseType, 
					bindingAttr);
		}
		
		public MethodInfo GetMethod(
			string name, 
			BindingFlags bindingAttr)
		{
			if(methodAliasToRealName.ContainsKey(name))
			{
				string nm = methodAliasToRealName[name] as string;
				return type.GetMethod(nm, bindingAttr);
			}
			else
			{
				return type.GetMethod(name, bindingAttr);
			}
		}

		MethodInfo IReflect.GetMethod(
			string name, 
			BindingFlags bindingAttr, 
			Binder binder, 
			Type[] types, 
			ParameterModifier[] modifiers)
		{
			if(methodAliasToRealName.ContainsKey(name))
			{
				string nm = methodAliasToRealName[name] as string;
				return type.GetMethod(
					nm,
					bindingAttr, 
					binder, 
					types, 
					modifiers);
			}
			else
			{
				return type.GetMethod(
					name,
					bindingAttr, 
					binder, 
					types, 
					modifiers);
			}
		}
		
		/// <summary>
		/// Built once and cached with the same layout as GetProperties: real methods, then alias
		/// proxies for them, then base-type alias proxies. An overloaded method with an alias gets
		/// one proxy per overload, all sharing that alias.
		/// </summary>
		public MethodInfo[] GetMethods(BindingFlags bindingAttr)
		{
			if(this.cachedMethodInfos != null)
				return this.cachedMethodInfos;
				
			MethodInfo[] mis = type.GetMethods(bindingAttr);
			ArrayList members = new ArrayList();
	
			for(int i = 0; i < mis.Length; i++)
				members.Add(mis[i]);
	
			// Добавить методов с aliasом
			for(int i = 0; i < mis.Length; i++)
			{
				// GetAlias receives only the member name, so every method with that name gets the
				// same alias.
				string aliasName = ReflectionAliases.GetAlias(mis[i].Name);
				if(!string.IsNullOrEmpty(aliasName))
				{
					ProxyMethodInfo pi = new ProxyMethodInfo(type, aliasName, mis[i]);
					members.Add(pi);
					methodAliasToRealName[aliasName] = mis[i].Name;
				}
				else
				{
					// Добавить только те, которые не имеют аналогов с алиасом.
					foreach(DictionaryEntry entry in methodAliasToRealName)
					{
						string realName = entry.Value as string;
						if(mis[i].Name != realName)
							continue;

						ProxyMethodInfo pi = new ProxyMethodInfo(type, entry.Key as string, mis[i]);
						members.Add(pi);
					}
				}
			}


			// Добавляем методы базового класса.
			if(type.BaseType != null && type.BaseType != typeof(object))
				FillParentMethods(ref members, type.BaseType, bindingAttr);




			this.cachedMethodInfos = members.ToArray(typeof(MethodInfo)) as MethodInfo[];
			return this.cachedMethodInfos;
		}
	

		/// <summary>
		/// Same walk as FillParentProperties, applied to methods; an alias is skipped when the list
		/// already holds a real method or proxy of that name.
		/// </summary>
		private void FillParentMethods(ref ArrayList methods, Type pType, BindingFlags bindingAttr)
		{
			MethodInfo[] parentMethods = pType.GetMethods(bindingAttr);
			
			// Получить все псевдонимы
			Hashtable aliases = ReflectionAliases.GetMethodsTable(pType);
			foreach(string alias in aliases.Keys)
			{
				// проверить, есть ли пользовательский метод с таким псевдонимом
				bool exists = false;
				foreach(MethodInfo overriden in methods)
				{
					if(overriden.Name == alias)
					{
						exists = true;
						break;
					}
				}
				if(exists)
					continue;

				
				string realName = aliases[alias] as string;
				this.methodAliasToRealName[alias] = realName;

				// если существует метод с таким псевдонимом 
				// добавить его
				for(int i = 0; i < parentMethods.Length; i++)
				{
					if(parentMethods[i].Name != realName)
						continue;

					ProxyMethodInfo ppi = new ProxyMethodInfo(type, alias, parentMethods[i]);
					methods.Add(ppi);
				}
			}

			// Повторить для следующего класса по иерархии
			if(pType.BaseType != null && pType.BaseType != typeof(object))
				FillParentMethods(
					ref methods,
					pType.BaseType, 
					bindingAttr);
		}



		/// <summary>
		/// Can return several entries for one name: the method behind a method alias, the property
		/// behind a property alias, and whatever the wrapped type itself has under the given name.
		/// An alias whose target is not found becomes a null element.
		/// </summary>
		public MemberInfo[] GetMember(
			string name, 
			BindingFlags bindingAttr)
		{
			ArrayList ar = new ArrayList();
			
			if(methodAliasToRealName.ContainsKey(name))
			{
				string nm = methodAliasToRealName[name] as string;
				ar.Add(type.GetMethod(
					nm,
					bindingAttr));
			}

			if(propertyAliasToRealName.ContainsKey(name))
			{
				string nm = propertyAliasToRealName[name] as string;
				ar.Add(type.GetProperty(
					nm,
					bindingAttr));
			}

			ar.AddRange(type.GetMember(name, bindingAttr));
			
			return ar.ToArray(typeof(MemberInfo)) as MemberInfo[];
		}

		public Type UnderlyingSystemType
		{
			get
			{
				return this.type;
			}
		}

		#endregion 

		#region ILanguageExtender Members
		
		/// <summary>
		/// Example: the ProgId "AddIn.Calc" starts with "addin" when compared in lower case, loses
		/// its first five characters to become ".Calc", and its dots are trimmed to give "Calc".
		/// Without a ProgId attribute the assembly-qualified name is used.
		/// </summary>
		public void RegisterExtensionAs(ref string bstrExtensionName)
		{
			object[] attributes = type.GetCustomAttributes(
				typeof(System.Runtime.InteropServices.ProgIdAttribute), false);
			if(attributes != null && attributes.Length > 0)
			{
				System.Runtime.InteropServices.ProgIdAttribute progIdAttribute = attributes[0] as System.Runtime.InteropServices.ProgIdAttribute;
				string progId = progIdAttribute.Value;
				if(progId.ToLower().StartsWith("addin"))
				{
					progId = progId.Substring(5);
					progId = progId.Trim(new char[] {'.'});
				}
				bstrExtensionName = progId;
			}
			else
				bstrExtensionName = type.AssemblyQualifiedName;
		}

		/// <summary>
		/// The count includes alias proxies and base-type proxies, since the numbers are positions
		/// in the cached array.
		/// </summary>
		public void GetNProps(ref int plProps)
		{
			plProps = this.cachedPropertyInfos.Length;
		}

		/// <summary>
		/// Case-insensitive scan of the cached array; the first match gives the number, and -1
		/// means not found.
		/// </summary>
		public void FindProp(string bstrPropName, ref int plPropNum)
		{
			for(int i = 0; i < cachedPropertyInfos.Length; i++)
			{
				if(String.Compare(cachedPropertyInfos[i].Name, bstrPropName, true) == 0)
				{
					plPropNum = i;
					return;
				}
			}
			plPropNum = -1;
		}

		public void GetPropName(
			int lPropNum, 
			int lPropAlias, 
			ref string pbstrPropName)
		{
			// Numbers at or past the array length give an empty name; lPropAlias is not consulted.
			if(lPropNum < cachedPropertyInfos.Length)
				pbstrPropName = cachedPropertyInfos[lPropNum].Name;
			else
				pbstrPropName = "";
		}

		public void GetPropVal(int lPropNum, ref object pvarPropVal)
		{
			throw new Exception("Нереализовано.");
		}
		/// <summary>
		/// Overload that takes the target object; it reads the property at the cached position,
		/// unpacking the target and packing the value.
		/// </summary>
		public void GetPropVal(object target, int lPropNum, ref object pvarPropVal)
		{
			if(lPropNum < cachedPropertyInfos.Length)
			{
				PropertyInfo pi = cachedPropertyInfos[lPropNum];
				pvarPropVal = pi.GetValue(target.Unpack(), null).Pack();
			}
			else
				throw new Exception(String.Format("Неверный номер свойства {0}", lPropNum));
		}

		public void SetPropVal(int lPropNum, ref object varPropVal)
		{
			throw new Exception("Нереализовано.");
		}

		/// <summary>
		/// Assigns the unpacked value with no index arguments; a number past the end throws.
		/// </summary>
		public void SetPropVal(object target, int lPropNum, ref object varPropVal)
		{
			if(lPropNum < cachedPropertyInfos.Length)
			{
				PropertyInfo pi = cachedPropertyInfos[lPropNum];
				pi.SetValue(target.Unpack(), varPropVal.Unpack(), null);
			}
			else
				throw new Exception(String.Format("Неверный номер свойства {0}", lPropNum));
		}

		public void IsPropReadable(int lPropNum, ref bool pboolPropRead)
		{
			if(lPropNum < cachedPropertyInfos.Length)
				pboolPropRead = cachedPropertyInfos[lPropNum].CanRead;
			else
				pboolPropRead = false;
		}

		public void IsPropWritable(int lPropNum, ref bool pboolPropWrite)
		{
			if(lPropNum < cachedPropertyInfos.Length)
				pboolPropWrite = cachedPropertyInfos[lPropNum].CanWrite;
			else
				pboolPropWrite = false;
		}

		public void GetNMethods(ref int plMethods)
		{
			plMethods = this.cachedMethodInfos.Length;
		}

		private int GetMethdNumFromCache(string bstrMethodName)
		{
			for(int i = 0; i < cachedMethodInfos.Length; i++)
			{
				if(String.Compare(cachedMethodInfos[i].Name, bstrMethodName, true) == 0)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Falls back to the alias table when the name itself is not in the cache; the Hashtable
		/// indexer returns null for a missing key, which leaves -1.
		/// </summary>
		public void FindMethod(string bstrMethodName, ref int plMethodNum)
		{
			plMethodNum = GetMethdNumFromCache(bstrMethodName);

			if(plMethodNum == -1)
			{
				string p_nm = methodAliasToRealName[bstrMethodName] as string;
				if(p_nm != null)
				{
					plMethodNum = GetMethdNumFromCache(p_nm);
				}
			}
		}

		public void GetMethodName(
			int lMethodNum, 
			int lMethodAlias,
			ref string pbstrMethodName)
		{
			if(lMethodNum < cachedMethodInfos.Length)
				pbstrMethodName = cachedMethodInfos[lMethodNum].Name;
			else
				pbstrMethodName = "";
		}

		/// <summary>
		/// Reports -1 for an unknown method number.
		/// </summary>
		public void GetNParams(int lMethodNum, ref int plParams)
		{
			if(lMethodNum < cachedMethodInfos.Length)
				plParams = (cachedMethodInfos[lMethodNum].GetParameters()).Length;
			else
				plParams = -1;
		}

		/// <summary>
		/// An unknown method number gives null, while a bad parameter number for a known method
		/// throws.
		/// </summary>
		public void GetParamDefValue(
			int lMethodNum, 
			int lParamNum, 
			ref object pvarParamDefValue)
		{
			if(lMethodNum < cachedMethodInfos.Length)
			{
				ParameterInfo[] parameters = cachedMethodInfos[lMethodNum].GetParameters();
				if(lParamNum >= 0 && lParamNum < parameters.Length)
					pvarParamDefValue = parameters[lParamNum].DefaultValue;
				else
					throw new Exception(String.Format("Неверный номер параметра {0}", lParamNum));
			}
			else
				pvarParamDefValue = null;
		}

		public void HasRetVal(int lMethodNum, ref bool pboolRetValue)
		{
			if(lMethodNum < cachedMethodInfos.Length)
			{
				if(cachedMethodInfos[lMethodNum].ReturnType != null)
					pboolRetValue = true;
				else
					pboolRetValue = false;
			}
			else
				throw new Exception(String.Format("Неверный номер метода {0}", lMethodNum));
		}

		public void CallAsProc(
			int lMethodNum, 
			ref Array paParams)
		{
			throw new Exception("Нереализовано.");
		}

		/// <summary>
		/// Unpack's result is cast to object[] and used as the argument list; the method's return
		/// value is discarded.
		/// </summary>
		public void CallAsProc(object target, 
			int lMethodNum, 
			ref Array paParams)
		{
			if(lMethodNum < cachedMethodInfos.Length)
			{
				MethodInfo mi = cachedMethodInfos[lMethodNum];
				
				mi.Invoke(target.Unpack(), paParams.Unpack() as object[]);
			}
			else
				throw new Exception(String.Format("Неверный номер метода {0}", lMethodNum));
		}

		public void CallAsFunc(
			int lMethodNum, 
			ref object pvarRetValue,
			ref Array paParam)
		{
			throw new Exception("Нереализовано.");
		}

		/// <summary>
		/// Converts the arguments in place in the caller's array. A null for a primitive parameter
		/// is treated as int 0 and converted when the parameter is not int. A primitive of another
		/// type goes through Convert.ChangeType, e.g. 2.0 for an int parameter becomes 2. Other
		/// arguments are unpacked.
		/// </summary>
		public void CallAsFunc(
			object target, 
			int lMethodNum, 
			ref object pvarRetValue,
			ref Array paParam)
		{
			if(lMethodNum < cachedMethodInfos.Length)
			{
				MethodInfo mi = cachedMethodInfos[lMethodNum];
				try
				{
					object[] parameters = paParam as object[];

					ParameterInfo[] pmis = mi.GetParameters();
					for(int i = 0; i < pmis.Length; i++)
					{
						ParameterInfo pif = pmis[i];
						if(pif.ParameterType.IsPrimitive)
						{
							object p = parameters[i];
							if(p == null)
								p = 0;
							if(p.GetType() != pif.ParameterType)
							parameters[i] = Convert.ChangeType(p.Unpack(), pif.ParameterType);
						}
						else
							parameters[i] = parameters[i].Unpack();
					}

					// The result is packed before it is handed back through pvarRetValue.
					pvarRetValue = mi.Invoke(target.Unpack(), parameters).Pack();
				}
				catch(Exception e)
				{
					if(e is TargetInvocationException)
					{
						TargetInvocationException te = e as TargetInvocationException;
						e = te.InnerException;
					}
						
					throw;
				}
			}
			else
				throw new Exception(String.Format("Неверный номер метода {0}", lMethodNum));
		}



		#endregion
	}
	#endregion 
}
