/*
 * Wraps a .NET type behind IReflect, and behind a second interface whose methods address members
 * by number, so that script and COM callers can reach its methods and properties under alias names
 * as well as under their own. The constructor loads alias tables from ReflectionAliases and
 * ReflectionAliasAttribute and adds Item and Count aliases for indexers and lists. It then caches
 * method and property lists in which each alias appears as an extra proxy entry. InvokeMember
 * turns a DISPID-style name into a member name, tries methods first with lenient argument matching
 * and conversion, including calls that leave out trailing default parameters, and otherwise reads
 * or writes a property. The numbered calls index into the two caches built by the constructor,
 * while GetIDsOfNames, AliasDict and InvokeMember use dispatch ids that are built lazily, once per
 * instance, under a lock shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime;
using System.Text.RegularExpressions;
using System.ServiceModel.Security;
using MultiLang;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Alnotor.Reflect
{
   /// <summary>
   /// Класс для проксирования объекта с сопоставлениями альясов
   /// </summary>
   public class ReflectionProxy : IReflect, _1C.ILanguageExtender
   {

      /// <summary>
      /// One lock object for every instance, so the dispatch tables of different proxies are built
      /// one at a time.
      /// </summary>
      private static object _lockAliasFillObject = new object();
      // Флаг, который говорит, что прокси уже расширен.
      private bool alreadyExtended = false;

      /// <summary>
      /// Matches names such as "DISPID=5" or "dispid=-4" (case ignored, optional minus) and
      /// captures the number in the dispid group; InvokeMember uses it to recognise calls made by
      /// dispatch id.
      /// </summary>
      private Regex dispNameRegex = new Regex("DISPID=(?<dispid>[-]?[0-9]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

      /// <summary>
      /// Method list built once by GetMethods: the type's public methods followed by alias proxy
      /// entries. Its positions are the method numbers used by FindMethod, CallAsFunc and the other
      /// numbered calls, and FillAliasDict reads it as is.
      /// </summary>
      private MethodInfo[] cachedMethodInfos;
      /// <summary>
      /// Property list built once by GetProperties; its positions are the property numbers used by
      /// FindProp, GetPropVal, SetPropVal and the readable and writable checks.
      /// </summary>
      private PropertyInfo[] cachedPropertyInfos;

      // Таблица сопоставлений методам.
      private Dictionary<string, string> methodAliases;
      // Таблица сопоставлений свойствам.
      private Dictionary<string, string> propertyAliases;

      // Таблица содержащая внутренние описания отображения DISPID и методов/свойств
      private Dictionary<int, MemberInfoInt> dispMemberMap;
      /// <summary>
      /// Reverse of dispMemberMap, name to dispatch id, compared without regard to case; built by
      /// FillNamesDispMap.
      /// </summary>
      private Dictionary<string, int> namesDispMap;
      /// <summary>
      /// Names from dispMemberMap that are not properties; InvokeMember consults this set to decide
      /// whether to try a method at all.
      /// </summary>
      private HashSet<string> methodsHames;

      /// <summary>
      /// The wrapped type; every lookup and invocation is made against it, while the object acted
      /// on is passed in separately as target.
      /// </summary>
      private Type type;

      //----------------------------------------------------------------------
      /// <summary>
      /// Конструктор, который извлекает сопоставления из указанного типа и расширяет таблицу сопоставлений методом типа.
      /// </summary>
      public ReflectionProxy(Type type)
      {
         // The type is required, because every table below is read from it.
         if (type == null)
         {
            throw new ArgumentNullException("type");
         }

         // Order matters here. The tables must exist before the two Extend steps amend them, and
         // attribute aliases are applied last so they overwrite the Item and Count defaults. Both
         // caches must be filled before the numbered calls and FillAliasDict run, since those read
         // the caches without building them. GetMethods reads propertyAliases before GetProperties
         // adds aliases found on base types.
         this.type = type;
         // Заполняем сопоставления свойств и методов для указанного типа из аттрибутов.
         methodAliases = ReflectionAliases.GetMethodsTable(type);
         propertyAliases = ReflectionAliases.GetPropertiesTable(type);

         // заполняем сопоставления методам get_Item и Count для объекта-коллекции.
         ExtendForCollectionsAndIndexers();
         // дополняем сопоставления из атрибутов.
         ExtendFromAttributes();

         // Заполняем MethodInfoы для указанного типа.
         GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
         // Заполняем PropertyInfoы для указанного типа.
         GetProperties(BindingFlags.Instance | BindingFlags.Public);
      }

      //----------------------------------------------------------------------
      /// <summary>
      /// дополняем сопоставления методам get_Item и Count для объекта-коллекции.
      /// </summary>
      private void ExtendForCollectionsAndIndexers()
      {
         // Если уже расширялись, то расширять повторно нет смысла.
         if (alreadyExtended)
         {
            return;
         }

         // Если объект является индексером или коллекцией, то добавляем соответствия методам get_Item(обход) и Count(Count)
         bool HasGetItemMethod = false;
         // type.GetMethod throws AmbiguousMatchException when get_Item is overloaded; that still
         // means the type has an indexer, so it counts as found.
         try
         {
            HasGetItemMethod = type.GetMethod("get_Item") != null;
         }
         catch (System.Reflection.AmbiguousMatchException)
         {
            HasGetItemMethod = true;
         }
         if (HasGetItemMethod)
         {
            // The general alias for Item is moved from the property table to the method table,
            // pointing at get_Item, because indexers are invoked through that accessor method; an
            // alias that names some other property is left alone.
            string itemAlias = ReflectionAliases.GetGeneralAlias("Item");
            // если метод с именем Item определен как свойство - удаляем,
            // т.к. прокси в методах системный get_Item
            if (propertyAliases.ContainsKey(itemAlias))
            {
               if (propertyAliases[itemAlias] == "Item")
               {
                  if (!methodAliases.ContainsKey(itemAlias))
                     methodAliases.Add(itemAlias, ("get_Item"));

                  propertyAliases.Remove(itemAlias);
               }
            }
            else
            {
               if (!methodAliases.ContainsKey(itemAlias))
                  methodAliases.Add(itemAlias, ("get_Item"));

            }
            // The plain name Item is mapped to get_Item as well, so a call by that name reaches
            // the indexer even without any alias.
            if (!methodAliases.ContainsKey("Item"))
               methodAliases.Add("Item", ("get_Item"));
         }

         string countAlias = ReflectionAliases.GetGeneralAlias("Count");

         // Count gets its general alias only for types that implement IList, and only when that
         // alias is not already taken.
         if (!propertyAliases.ContainsKey(countAlias) && typeof(IList).IsAssignableFrom(type))
         {
            propertyAliases.Add(countAlias, ("Count"));
         }         
      }

      private void ExtendFromAttributes()
      {
         // Если уже расширялись, то расширять повторно нет смысла.
         if (alreadyExtended)
         {
            return;
         }

         // type.GetMembers() gives the public members, inherited ones included. Each
         // ReflectionAliasAttribute with a non-empty Alias adds or overwrites an entry mapping
         // that alias to the member's own name, so one member may carry several aliases.
         foreach (MemberInfo memberInfo in type.GetMembers())
         {
            switch (memberInfo.MemberType)
            {
               case MemberTypes.Method:
                  foreach (ReflectionAliasAttribute alias in memberInfo.GetCustomAttributes(typeof(ReflectionAliasAttribute), true))
                  {
                     if (!string.IsNullOrEmpty(alias.Alias))
                     {
                        methodAliases[alias.Alias] = memberInfo.Name;
                     }
                  }
                  break;
               case MemberTypes.Property:
                  foreach (ReflectionAliasAttribute alias in memberInfo.GetCustomAttributes(typeof(ReflectionAliasAttribute), true))
                  {
                     if (!string.IsNullOrEmpty(alias.Alias))
                     {
                        propertyAliases[alias.Alias] = memberInfo.Name;
                     }
                  }
                  break;
            }
         }

         // Отмечаем, что расширение уже выполнено.
         alreadyExtended = true;
      }

      /// <summary>
      /// The name is first looked up as an alias key; the mapped name, or the literal one, is then
      /// searched on the wrapped type with IgnoreCase added to the caller's flags.
      /// </summary>
      public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
      {
         if (propertyAliases.ContainsKey(name))
         {
            string aliasName = propertyAliases[name];
            return type.GetProperty(aliasName, bindingAttr | BindingFlags.IgnoreCase, binder, returnType, types, modifiers);
         }
         return type.GetProperty(name, bindingAttr | BindingFlags.IgnoreCase, binder, returnType, types, modifiers);

      }
      /// <summary>
      /// Same resolution as the overload above, without binder or signature.
      /// </summary>
      public PropertyInfo GetProperty(string name, BindingFlags bindingAttr)
      {
         if (propertyAliases.ContainsKey(name))
         {
            string aliasName = propertyAliases[name];
            return type.GetProperty(aliasName, bindingAttr | BindingFlags.IgnoreCase);
         }
         return type.GetProperty(name, bindingAttr | BindingFlags.IgnoreCase);
      }

      /// <summary>
      /// Fields get no aliases; only IgnoreCase is added.
      /// </summary>
      public FieldInfo[] GetFields(BindingFlags bindingAttr)
      {
         return type.GetFields(bindingAttr | BindingFlags.IgnoreCase);
      }

      public FieldInfo GetField(string name, BindingFlags bindingAttr)
      {
         return type.GetField(name, bindingAttr | BindingFlags.IgnoreCase);
      }

      /// <summary>
      /// Unlike the other lookups, this passes the flags through unchanged and knows nothing of
      /// aliases.
      /// </summary>
      public MemberInfo[] GetMembers(BindingFlags bindingAttr)
      {
         return type.GetMembers(bindingAttr);
      }

      //----------------------------------------------------------------------
      private bool CheckParam(object arg, ParameterInfo pi)
      {
         // Decides whether one argument can be passed to one parameter. Null fits any class
         // parameter. A non-null value fits when its runtime type is assignable to the parameter
         // or to the element type of a ref parameter. A double, int or short holding exactly 0 or
         // 1 fits a bool parameter. Example: 1.0 for a bool passes, 2.0 does not.
         if (arg == null)
         {
            if (pi.ParameterType.IsClass || pi.ParameterType == typeof(string))
               return true;
         }
         else if (pi.ParameterType.IsAssignableFrom(arg.GetType()) || (
                    pi.ParameterType.IsByRef && (pi.ParameterType.GetElementType() != null)
                    && pi.ParameterType.GetElementType().IsAssignableFrom(arg.GetType())) ||
                    (
                    pi.ParameterType == typeof(bool) &&
                    arg is double &&
                    ((double)arg == 0.0 || (double)arg == 1.0)
                    ||
                    pi.ParameterType == typeof(bool) &&
                    arg is int &&
                    ((int)arg == 0 || (int)arg == 1)

                    //hack because of jscript
                    ||
                    pi.ParameterType == typeof(bool) &&
                    arg is short &&
                    ((short)arg == 0 || (short)arg == 1)
                    ))
            return true;

         return false;
      }

      //----------------------------------------------------------------------
      // Поиск нужного метода по типам параметров и их количеству
      private MethodInfo FindMethodInfo(string name, BindingFlags invokeAttr, object[] args)
      {
         // Returns the first public method, in the order GetMethods gives them, that meets three
         // conditions: its name matches without regard to case, its parameter count equals the
         // argument count, and every parameter accepts its argument by the same rules as
         // CheckParam. Returns null when none does, which lets InvokeMember try its fallbacks.
         foreach (MethodInfo method in type.GetMethods())
         {
            if (string.Compare(method.Name, name, true) == 0 && method.GetParameters().Length == args.Length)
            {
               bool valid = true;
               foreach (ParameterInfo param in method.GetParameters())
               {
                  // Counts are equal at this point, so indexing args by parameter position stays
                  // in range.
                  var arg = args[param.Position];

                  if (arg == null)
                  {
                     if (param.ParameterType.IsClass || param.ParameterType == typeof(string))
                        continue;
                     valid = false;
                     break;
                  }

                  if (!param.ParameterType.IsAssignableFrom(arg.GetType()) &&
                     !(
                        param.ParameterType.IsByRef && (param.ParameterType.GetElementType() != null)
                        && param.ParameterType.GetElementType().IsAssignableFrom(arg.GetType())
                     ) &&
                     !(
                        // Источник данных java передает в double, приведение типа усекает итоговое значение!
                        (param.ParameterType == typeof(bool) &&
                        arg is double &&
                        ((double)arg == 0.0 || (double)arg == 1.0)
                        ) ||
                        (
                        param.ParameterType == typeof(bool) &&
                        arg is int &&
                        ((int)arg == 0 || (int)arg == 1)
                        ) ||
                        (
                        param.ParameterType == typeof(bool) &&
                        arg is short &&
                        ((short)arg == 0 || (short)arg == 1)
                        )
                     ))
                  {
                     valid = false;
                     break;
                  }
               }

               if (valid)
               {
                  return method;
               }
            }
         }

         return null;
      }

      private string GetParamsTypes(object[] args)
      {
         // Builds the text only for the not-found error. Example: arguments {5, null} give a
         // heading line followed by '0=System.Int32 <assembly path>' and '1=null'.
         if (args == null || args.Length == 0)
         {
            return MultiLang.TR.Translate("AZAyvg-160", "Without parameters");
         }

         StringBuilder sb = new StringBuilder();
         sb.AppendLine().AppendLine(MultiLang.TR.Translate("AZAyxA-161", "Types of parameters"));
         for (int i = 0; i < args.Length; i++)
         {
            object param = args[i];
            string paramType = param == null ? "null" : param.GetType().FullName + " " + param.GetType().Assembly.Location;
            string s = string.Format("{0}={1}", i, paramType);
            sb.AppendLine(s);
         }
         return sb.ToString();
      }

      // Заполнить по значениям параметры для коммуникатора       
      private void SetOrigArgs(object[] origArgs, object[] args)
      {
         // Copies converted or by-ref values back into the caller's array so the caller sees them;
         // when both are the same array there is nothing to do. Only origArgs.Length slots are
         // copied, so trailing slots such as filled-in defaults stay behind.
         if (origArgs == args)
            return;

         for (int i = 0; i < origArgs.Length; i++)
            origArgs[i] = args[i];
      }

      //----------------------------------------------------------------------
      /// <summary>
      /// Попытка вызвать метод с его описанными значениями параметров по умолчанию и совпадением начальных параметров
      /// </summary>
      /// <param name="target"></param>
      /// <param name="name"></param>
      /// <param name="invokeAttr"></param>
      /// <param name="binder"></param>
      /// <param name="args"></param>
      /// <param name="culture"></param>
      /// <returns></returns>
      private bool CheckCallMethodWithDefaultParameters(object target, string name, BindingFlags invokeAttr, Binder binder,
                                                         object[] args, CultureInfo culture, out object result)
      {
         // в отличие от выхова с параметрами VS, значения по умолчанию можно не указывать, 
         // т.е. есть метод с сигнатурой FindDataByName(string pState, string pUiTag, string pNameField, bool pLoadData)
         // мы можем вызвать его с тремя первыми параметрами и полагать что последний будет false

         // найдем все методы с таким именем, у которых количество параметров больше чем у доступных
         result = null;

         // Candidates are the public methods whose name matches without regard to case; with none,
         // InvokeMember goes on to its property lookup.
         var methodIfo = type.GetTypeInfo();
         MethodInfo[] meths = methodIfo.GetMethods().Where(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).ToArray();
         if (meths.Length <= 0)
            return false;

         // Index of the first parameter that declares a default value, or -1 when none does.
         int CheckDefaultParam(MethodInfo minfo)
         {
            ParameterInfo[] newPrms = minfo.GetParameters();
            for (int i = 0; i < newPrms.Length; i++)
            {
               if (newPrms[i].HasDefaultValue)
               {
                  return i;
               };
            }
            return -1;
         }

         // Checks only the supplied arguments against the leading parameters; callers reach it
         // only with more parameters than arguments, so prms[j] stays in range.
         bool CheckParamables(ParameterInfo[] prms)
         {
            for (int j = 0; j < args.Length; j++)
            {
               if (!CheckParam(args[j], prms[j]))
               {
                  return false;
               }
            }
            return true;
         }

         // Builds a full argument array. Supplied values are copied and converted with
         // Convert.ChangeType when not already assignable, which throws if no conversion exists.
         // Every missing slot gets the parameter's RawDefaultValue.
         object InvokeMethdod(MethodInfo minfo, ParameterInfo[] prms)
         {
            var arguments = new object[prms.Length];
            Array.Copy(args, arguments, args.Length);
            // Преобразование типов первых аргументов
            for (int j = 0; j < args.Length; j++)
            {
               ParameterInfo pi = prms[j];
               if (args[j] != null && (args[j].GetType() != pi.ParameterType) && (!(pi.ParameterType.IsAssignableFrom(args[j].GetType()))))
               {
                  arguments[j] = Convert.ChangeType(args[j], pi.ParameterType);
               }
            }

            // Заполняем значениями по умолчанию другие аргументы
            for (int j = args.Length; j < prms.Length; j++)
            {
               arguments[j] = prms[j].RawDefaultValue;
            }

            // Converted values are copied back into args afterwards so by-ref results reach the
            // caller.
            var res = minfo.Invoke(target, arguments);
            // Возвращаем вычисленные данные в args
            SetOrigArgs(args, arguments);
            return res;
         };

         foreach (var method in meths)
         {
            ParameterInfo[] prms = method.GetParameters();
            // Only overloads that need more parameters than were given are candidates; exact-count
            // calls are handled by FindMethodInfo.
            if (prms.Length <= args.Length) continue;

            // Example: FindDataByName(string, string, string, bool pLoadData = false) called with
            // three strings. Four parameters exceed three arguments, the first default is at index
            // 3, 3 >= 3 holds, and the strings pass CheckParamables. The call then runs with
            // pLoadData set to false. The first overload that qualifies wins.
            int i = CheckDefaultParam(method);

            // первые аргументы должны тоже иметь значение по умолчанию, тогда можно вызывать 
            // до первого дефолтного не указывая дальше
            if (i != -1 && args.Length >= i && CheckParamables(prms))
            {
               result = InvokeMethdod(method, prms);
               return true;
            }
         }

         return false;
      }

      public object InvokeMember(
                                    string name,
                                    BindingFlags invokeAttr,
                                    Binder binder,
                                    object target,
                                    object[] args,
                                    ParameterModifier[] modifiers,
                                    CultureInfo culture,
                                    string[] namedParameters)
      {
         // A name in DISPID form means the caller addressed the member by dispatch id; it is
         // replaced by a real member name before any alias lookup.
         Match match = dispNameRegex.Match(name);
         if (match != null && match.Success)
         {
            // The name for the id is read from the COM type information of the target object.
            System.Runtime.InteropServices.ComTypes.ITypeInfo typeInfo = Alnotor.Compact.Common.Reflection.ComTypeInfoHelper.GetITypeInfoFromComObject(target);
            int id = int.Parse(match.Groups["dispid"].Value);

            // -4 asks for an enumerator and is routed to the name GetEnumeratorForCom, which is
            // then resolved below like any other name.
            if (id == (-4 /*DISPID_NEWENUM*/))
            {
               // Преобразование данных для совместимости с NET
               name = "GetEnumeratorForCom";
            }
            else
            {
               string[] methodNames = new string[1];
               int n;
               // GetNames is asked for at most one name; n reports how many came back, and zero
               // means the id is unknown, which is raised as an error.
               typeInfo.GetNames(id, methodNames, 1, out n);
               if (n > 0)
               {
                  name = methodNames[0];
               }
               else
               {
                  throw new Exception(string.Format(MultiLang.TR.Translate("AZAyxg-162", "A method or property with the number {0} was not found for an object of type {1}."), id, target.GetType().Name));
               }
            }

         }

         // name can starts with DISPID=-4, etc.. (in jscript while foreach with enumerarable object)
         String realName = name;

         // Methods are tried only when the name is a known method name. Otherwise the call goes
         // straight to property lookup below.
         // The method names are filled with the DISPID tables; a host that calls by name (IReflect) has not asked
         // GetIDsOfNames first.
         CheckFillAliasDict();
         if (methodsHames.Contains(name))
         {
            // The alias table maps the called name to the method's own name, for example an Item
            // alias to get_Item.
            if (methodAliases.ContainsKey(name))
            {
               realName = methodAliases[name];
            }

            // Finding no method is not an error here. When FindMethodInfo, the get_Item fallbacks
            // and the default-parameter search all give nothing, control falls through to the
            // property lookup below.
            try
            {
               /*
                * Начинаем проход по всем методам на тип данных и найдем наиболее подходящий метод (Дополнительная информации)
                * https://github.com/dotnet/corefx/issues/31439
                * https://github.com/dotnet/corefx/issues/31296
                */
               MethodInfo methodInfo = this.FindMethodInfo(realName, invokeAttr, args);

               // When no overload matched an indexer call, one argument falls back to get_Item
               // found by name. Two arguments are treated as an indexed assignment, searching
               // set_Item by the runtime types of index and value. Example: Item(3, "x") looks for
               // set_Item(Int32, String).
               if (methodInfo == null && realName == "get_Item" && args.Length == 1)
               {
                  methodInfo = type.GetMethod(realName);
               }
               else if (methodInfo == null && realName == "get_Item" && args.Length == 2)
               {
                  Type[] types = new Type[2];
                  types[0] = args[0].GetType();
                  types[1] = args[1].GetType();
                  methodInfo = type.GetMethod("set_Item", types);
               }

               if (methodInfo != null)
               {
                  //Преобразование для совместимости
                  ParameterInfo[] @params = methodInfo.GetParameters();
                  // The argument array takes the method's parameter count, and slots beyond the
                  // supplied arguments stay null. A supplied value that is neither of the
                  // parameter type nor assignable to it is converted with Convert.ChangeType; if
                  // that conversion fails, the original value is kept and Invoke decides.
                  var arguments = new object[@params.Length];
                  for (int i = 0; i < @params.Length; i++)
                  {
                     ParameterInfo pi = @params[i];
                     if (i < args.Length)
                     {
                        arguments[i] = args[i];
                        try
                        {
                           if (args[i] != null && (args[i].GetType() != pi.ParameterType) && (!(pi.ParameterType.IsAssignableFrom(args[i].GetType()))))
                           {
                              arguments[i] = Convert.ChangeType(args[i], pi.ParameterType);
                           }
                        }
                        catch
                        {
                           arguments[i] = args[i];
                        }
                     }
                  }

                  object methodResult = methodInfo.Invoke(target, invokeAttr, binder, arguments, culture);

                  // Values changed by the call, such as by-ref parameters, are copied back into
                  // the caller's args.
                  SetOrigArgs(args, arguments);
                  return methodResult;
               }
               else if (CheckCallMethodWithDefaultParameters(target, realName, invokeAttr, binder, args, culture, out var result))
                  return result;

            }
            catch (Exception e)
            {
               // The inner exception is unwrapped only for logging; throw; rethrows the exception
               // that was caught, wrapper included.
               if (e is TargetInvocationException)
               {
                  e = ((TargetInvocationException)e).InnerException;
               }
               Log.Write(e);
               throw;
            }
         }

         // Property aliases are looked up with the name as called, not with a method alias
         // resolved above.
         if (propertyAliases.ContainsKey(name))
         {
            realName = propertyAliases[name];
         }
         else
         {
            realName = name;
         }

         try
         {
            // Searches the public properties by name without regard to case and uses the first
            // match.
            PropertyInfo[] pInfos = type.GetProperties();

            PropertyInfo pInfo = null;
            foreach (PropertyInfo item in pInfos)
            {
               if (string.Compare(item.Name, realName, true) == 0)
               {
                  pInfo = item;
                  break;
               }
            }

            if (pInfo is null)
            {
               //fix 56032: из-за того, что сборка Alnotor.Compact.WMSStandard.Agent до сих пор 
               //представлена как COM-библиотека, доступ к свойствам и методам со скриптов себя
               //иногда ведет нелогично на уровне FCalls и этих ошибок невозможно избежать
               //в нативном коде. Это замечено при обращении к свойству Agent.Configurator
               //сначала идет обращение к свойству, в котором он отсутствует, но данный метод
               //должен вернуть false, а IDispatch сам обращается к методу и получает Configurator
               //но если отбросить обращенее в COMException, то пользователю будет показана ошибка
               //в следующем сообщении
               System.Reflection.MethodInfo[] methodsToCheck = type.GetMethods().Where(mi => mi.Name == realName).ToArray();
               // A method with exactly this name, compared with case, exists but took no part
               // above, so the error lists the argument types.
               if (methodsToCheck != null && methodsToCheck.Length > 0)
               {
                  Type targetT = target.GetType();
                  string message = string.Format(MultiLang.TR.Translate("AZAyzA-163", "The method was found, but the parameters '{0}'('{1}') were not found for an object of type '{2}{3}'."),
                     name, realName, targetT.FullName + " " + targetT.Assembly.Location, GetParamsTypes(args));
                  throw new System.Runtime.InteropServices.COMException(message);
               }

               // Both not-found cases throw COMException inside the try, so the catch below logs
               // them before they propagate.
               string errorMessage = string.Format(MultiLang.TR.Translate("AZAy0g-164", "The method or property '{0}' ('{1}') was not found for an object of type '{2}' assembly {3}."),
                  name, realName, target.GetType().Name, target.GetType().AssemblyQualifiedName);
               throw new System.Runtime.InteropServices.COMException(errorMessage);
            }

            // A put or put-by-reference request writes the property; any other request reads it.
            if ((invokeAttr & BindingFlags.PutDispProperty) == BindingFlags.PutDispProperty ||
                (invokeAttr & BindingFlags.PutRefDispProperty) == BindingFlags.PutRefDispProperty)
            {
               //Преобразование типов данных
               object value = args[0];
               // The value is converted to the property type when its type differs; if conversion
               // fails, SetValue gets the raw value.
               try
               {
                  if (value != null && (value.GetType() != pInfo.PropertyType))
                  {
                     value = Convert.ChangeType(value, pInfo.PropertyType);
                  }
               }
               catch
               {
                  value = args[0];
               }

               // Only args[0] is written, with a null index list, and a write returns null.
               pInfo.SetValue(target, value, invokeAttr, binder, null, culture);
               return null;
            }
            // For a read, args is passed as the index list, so a plain property is read with no
            // arguments.
            return pInfo.GetValue(target, invokeAttr, binder, args, culture);
         }
         catch (Exception ex)
         {
            if (ex is TargetInvocationException)
               ex = ((TargetInvocationException)ex).InnerException;
            Log.Write(string.Format("Member '{0}' for type '{1}'", name, target.GetType().Name), ex);
            throw;
         }
      }

      //----------------------------------------------------------------------
      /// <summary>
      /// Получение свойств и добавление свойств сопоставлений
      /// </summary>
      public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
      {
         // The cache is filled on the first call, made by the constructor, and returned afterwards
         // whatever flags are passed.
         if (cachedPropertyInfos != null)
         {
            return cachedPropertyInfos;
         }

         // Инициализация кеша свойств
         PropertyInfo[] pInfos = type.GetProperties(bindingAttr);

         ArrayList p = new ArrayList();
         List<string> alreadyProcessed = new List<string>();
         for (int i = 0; i < pInfos.Length; i++)
         {
            p.Add(pInfos[i]);
         }

         // UnderlyingSystemType is marked as processed in advance, so FillPropertiesForType adds
         // no property or alias under that name.
         alreadyProcessed.Add("UnderlyingSystemType");

         // The root pass, which re-examines the type's own properties, is requested only for
         // generic types and IList implementations; otherwise only alias entries and base types
         // are processed.
         FillPropertiesForType(ref p, type, bindingAttr, alreadyProcessed, type.IsGenericType || typeof(System.Collections.IList).IsAssignableFrom(type));

         cachedPropertyInfos = p.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
         return cachedPropertyInfos;
      }

      //----------------------------------------------------------------------
      /// <summary>
      /// Рекурсивное добавление свойств с учетом аттрибутов команд
      /// </summary>
      private void FillPropertiesForType(ref ArrayList properties, Type pType, BindingFlags bindingAttr, List<string> alreadyProcessed, bool root)
      {
         // alreadyProcessed holds names already handled, checked without regard to case. It is
         // shared down the recursion, so a name handled on a derived type is not handled again on
         // its base.
         PropertyInfo[] pInfos = pType.GetProperties(bindingAttr);

         // In a root pass each property not yet processed is added unless ComVisible(false) hides
         // it. Hidden names are still recorded, so the same name is not considered again.
         if (root)
         {
            foreach (PropertyInfo pInfo in pInfos)
            {
               if (alreadyProcessed.ContainsCaseInsensitive(pInfo.Name))
               {
                  // если у базового класса есть метод/свойство с таким же названием, то добавляем только псевдонимы, 
                  // базовое имя уже добавлено в метод вызывающего типа
                  continue;
               }

               // Проверяем на доступность перед добавлением свойства
               object[] attributes = pInfo.GetCustomAttributes(typeof(System.Runtime.InteropServices.ComVisibleAttribute), true);
               if (attributes != null && attributes.Length > 0 && (!(attributes[0] as System.Runtime.InteropServices.ComVisibleAttribute).Value))
               {
                  alreadyProcessed.Add(pInfo.Name);
                  continue;
               }

               properties.Add(pInfo);
               alreadyProcessed.Add(pInfo.Name);
            }
         }

         // Each alias key of this level is handled at most once. It is copied into
         // propertyAliases, unless that is the same dictionary, so InvokeMember and FillAliasDict
         // also see aliases declared on base types. A ProxyPropertyInfo under the alias name is
         // added when a property with the target name exists, compared without regard to case. A
         // target hidden by ComVisible(false) records the alias but adds nothing.
         Dictionary<string, string> aliases = ReflectionAliases.GetPropertiesTable(pType);
         foreach (KeyValuePair<string, string> alias in aliases)
         {
            if (alreadyProcessed.ContainsCaseInsensitive(alias.Key))
            {
               // этот псевдоним уже добавлен (вероятно другим методом)
               continue;
            }

            string aliasName = alias.Value;

            // В случае добавления из корневого типа - добавляем в аттрибуты класса для использования в дочерних объектах 
            if ((object)propertyAliases != (object)aliases)
            {
               propertyAliases[alias.Key] = aliasName;
            }


            foreach (PropertyInfo pInfo in pInfos)
            {
               if (string.Equals(pInfo.Name, aliasName, StringComparison.OrdinalIgnoreCase))
               {
                  object[] attributes = pInfo.GetCustomAttributes(typeof(System.Runtime.InteropServices.ComVisibleAttribute), true);
                  if (attributes != null && attributes.Length > 0 && (!(attributes[0] as System.Runtime.InteropServices.ComVisibleAttribute).Value))
                  {
                     alreadyProcessed.Add(alias.Key);
                     alreadyProcessed.Add(pInfo.Name);
                     break;
                  }

                  var newProp = new ProxyPropertyInfo(type, alias.Key, pInfo);
                  properties.Add(newProp);
                  alreadyProcessed.Add(alias.Key);
                  break;
               }
            }
         }

         // Recursion walks base types up to, but not including, object; a base gets a root pass
         // only when it is generic.
         if (pType.BaseType != null && pType.BaseType != typeof(object))
         {
            FillPropertiesForType(ref properties, pType.BaseType, bindingAttr, alreadyProcessed, pType.BaseType.IsGenericType);
         }
      }

      /// <summary>
      /// Alias first, then the literal name, with IgnoreCase added; Type.GetMethod by name alone
      /// throws AmbiguousMatchException when more than one overload matches.
      /// </summary>
      public MethodInfo GetMethod(string name, BindingFlags bindingAttr)
      {
         if (methodAliases.ContainsKey(name))
         {
            string aliasName = methodAliases[name];
            return type.GetMethod(aliasName, bindingAttr | BindingFlags.IgnoreCase);
         }
         return type.GetMethod(name, bindingAttr | BindingFlags.IgnoreCase);
      }
      /// <summary>
      /// Explicit IReflect form that also passes binder and signature, so overloads can be told
      /// apart by parameter types.
      /// </summary>
      MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
      {
         if (methodAliases.ContainsKey(name))
         {
            string aliasName = methodAliases[name];
            return type.GetMethod(aliasName, bindingAttr | BindingFlags.IgnoreCase, binder, types, modifiers);
         }
         return type.GetMethod(name, bindingAttr | BindingFlags.IgnoreCase, binder, types, modifiers);
      }

      /// <summary>
      /// Получение методов и добавление методов сопоставлений
      /// </summary>
      public MethodInfo[] GetMethods(BindingFlags bindingAttr)
      {
         // Built once, by the constructor; later calls get the same array whatever flags they
         // pass.
         if (cachedMethodInfos != null)
         {
            return cachedMethodInfos;
         }

         // методы объекта, которые отображаются на себя же
         MethodInfo[] mInfos = type.GetMethods(bindingAttr);

         // Пополняем новыми методами псевдонимов
         ArrayList m = new ArrayList();
         for (int n = 0; n < mInfos.Length; n++)
         {
            m.Add(mInfos[n]);
         }

         // Обработка псевдонимов
         foreach (string key in methodAliases.Keys)
         {
            // Each alias adds one ProxyMethodInfo per method whose name equals the target exactly,
            // so an alias of a method with two overloads adds two entries.
            string value = methodAliases[key];
            for (int i = 0; i < mInfos.Length; i++)
            {
               if (mInfos[i].Name != value)
               {
                  continue;
               }

               ProxyMethodInfo mProxyInfo = new ProxyMethodInfo(type, key, mInfos[i]);
               m.Add(mProxyInfo);
            }
         }

         // у IList есть индексированная 2-я сигнатура свойства Item, которая не видна при вызове GetMethods,
         // добавим в стандартные методы обращения к нему т.к. иначе object без get_Item не видны через EnumMethods #10205
         foreach (string prop in propertyAliases.Keys)
         {
            // A property alias that targets Item also gets a method entry over the first get_Item
            // taking one int, so the indexer is reachable by number as a method.
            if (propertyAliases[prop] == "Item")
            {
               // прочитаем индексированный проп для токена get_Item и set_Item (aliases - методам не пробрасывают автоматом)
               MethodInfo propIndexedGet = null;
               var dpropMethods = type.GetMethods(bindingAttr);
               foreach (var p in dpropMethods)
               {
                  // найдем get_(int)
                  if (p.Name == "get_Item" && p.GetParameters().Length == 1 && p.GetParameters()[0].ParameterType == typeof(int))
                  {
                     propIndexedGet = p;
                     break;
                  }
               }

               if (propIndexedGet != null)
               {
                  ProxyMethodInfo mProxyInfo = new ProxyMethodInfo(type, prop, propIndexedGet);
                  m.Add(mProxyInfo);
               }
            }
         }

         // Aliases declared on base types are added through FillParentMethods; inherited public
         // methods themselves are already in the list from type.GetMethods.
         if (type.BaseType != null && type.BaseType != typeof(object))
         {
            FillParentMethods(ref m, type.BaseType, bindingAttr);
         }

         cachedMethodInfos = m.ToArray(typeof(MethodInfo)) as MethodInfo[];
         return cachedMethodInfos;
      }

      /// <summary>
      /// Учет методов из родительских объектов (в том числе интерфейсов)
      /// </summary>
      private void FillParentMethods(ref ArrayList methods, Type pType, BindingFlags bindingAttr)
      {
         // A base alias is skipped when a collected entry already has that Name, compared with
         // case. Otherwise it is written into methodAliases, overwriting any earlier mapping, and
         // one ProxyMethodInfo is added per base method whose name equals the target.
         MethodInfo[] mInfos = pType.GetMethods(bindingAttr);
         Dictionary<string, string> aliases = ReflectionAliases.GetMethodsTable(pType);
         foreach (string key in aliases.Keys)
         {
            bool foundSameName = false;
            foreach (object method in methods) // у наших методов коллизий быть не может, т.к. они уже добавлены
            {
               if ((method as MethodInfo).Name == key)
               {
                  foundSameName = true;
                  break;
               }
            }

            if (!foundSameName)
            {

               string value = aliases[key];
               methodAliases[key] = value;
               for (int i = 0; i < mInfos.Length; i++)
               {
                  if (mInfos[i].Name != value)
                  {
                     continue;
                  }

                  ProxyMethodInfo mProxyInfo = new ProxyMethodInfo(type, key, mInfos[i]);
                  methods.Add(mProxyInfo);
               }
            }
         }

         // Recursion continues up the base chain and stops before object.
         if (pType.BaseType != null && pType.BaseType != typeof(object))
         {
            FillParentMethods(ref methods, pType.BaseType, bindingAttr);
         }
      }

      //----------------------------------------------------------------------
      public MemberInfo[] GetMember(string name, BindingFlags bindingAttr)
      {
         // Results come in order: the method an alias maps to, then the property an alias maps to,
         // then the members found under the literal name, all with IgnoreCase.
         ArrayList info = new ArrayList();
         if (methodAliases.ContainsKey(name))
         {
            string aliasName = methodAliases[name];
            info.Add(type.GetMethod(aliasName, bindingAttr | BindingFlags.IgnoreCase));
         }
         if (propertyAliases.ContainsKey(name))
         {
            string aliasName = propertyAliases[name];
            info.Add(type.GetProperty(aliasName, bindingAttr | BindingFlags.IgnoreCase));
         }
         info.AddRange(type.GetMember(name, bindingAttr | BindingFlags.IgnoreCase));
         return info.ToArray(typeof(MemberInfo)) as MemberInfo[];
      }

      public Type UnderlyingSystemType
      {
         get
         {
            return type;
         }
      }

      public void RegisterExtensionAs(ref string bstrExtensionName)
      {
         // The extension name comes from a ProgIdAttribute declared on the type itself, not
         // inherited. Example: "AddIn.ValidateForm" starts with addin when case is ignored, loses
         // its first five characters to give ".ValidateForm", and the dot trim then gives
         // "ValidateForm".
         object[] extendAttributes = type.GetCustomAttributes(typeof(ProgIdAttribute), false);
         if (extendAttributes != null && extendAttributes.Length > 0)
         {
            string progId = (extendAttributes[0] as ProgIdAttribute).Value;
            if (progId.ToLower().StartsWith("addin"))
            {
               progId = progId.Substring(5);

               // Убираем . у первого символа (т.к. они требуются для регистрации) - должно быть ValidateForm, а не .ValidateForm
               progId = progId.Trim('.');
            }
            bstrExtensionName = progId;
         }
         else
         {
            // Without a ProgId the assembly-qualified type name is used.
            bstrExtensionName = type.AssemblyQualifiedName;
         }
      }

      public void GetNProps(ref int plProps)
      {
         // Property numbers are positions in cachedPropertyInfos, which the constructor has
         // already filled.
         plProps = cachedPropertyInfos.Length;
      }

      public void FindProp(string bstrPropName, ref int plPropNum)
      {
         // First cached property whose name matches without regard to case; -1 when none does.
         for (int i = 0; i < cachedPropertyInfos.Length; i++)
         {
            if (string.Compare(cachedPropertyInfos[i].Name, bstrPropName, true) == 0)
            {
               plPropNum = i;
               return;
            }
         }
         plPropNum = -1;
      }

      public void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName)
      {
         // A number at or past the end gives an empty name instead of an error.
         if (lPropNum < cachedPropertyInfos.Length)
         {
            pbstrPropName = cachedPropertyInfos[lPropNum].Name;
         }
         else
         {
            pbstrPropName = "";
         }
      }

      public void GetPropVal(int lPropNum, ref object pvarPropVal)
      {
         throw new Exception(MultiLang.TR.Translate("AZAy4A-166", "Unrealized."));
      }

      public void GetPropVal(object target, int lPropNum, ref object pvarPropVal)
      {
         // Reads through the cached PropertyInfo with no index; a number at or past the end
         // throws.
         if (lPropNum < cachedPropertyInfos.Length)
         {
            PropertyInfo pInfo = cachedPropertyInfos[lPropNum];
            pvarPropVal = pInfo.GetValue(target, null);
         }
         else
         {
            throw new Exception(string.Format(MultiLang.TR.Translate("AZAy4g-167", "Invalid {0} property number "), lPropNum));
         }
      }

      public void SetPropVal(int lPropNum, ref object varPropVal)
      {
         throw new Exception(MultiLang.TR.Translate("AZAy4A-166", "Unrealized."));
      }

      public void SetPropVal(object target, int lPropNum, ref object varPropVal)
      {
         // Writes without any conversion, unlike InvokeMember, so the value must already fit the
         // property type.
         if (lPropNum < cachedPropertyInfos.Length)
         {
            cachedPropertyInfos[lPropNum].SetValue(target, varPropVal, null);
         }
         else
         {
            throw new Exception(string.Format(MultiLang.TR.Translate("AZAy4g-167", "Invalid {0} property number "), lPropNum));
         }
      }

      public void IsPropReadable(int lPropNum, ref bool pboolPropRead)
      {
         // A number at or past the end answers false rather than throwing; IsPropWritable below
         // follows the same rule.
         if (lPropNum < cachedPropertyInfos.Length)
         {
            pboolPropRead = cachedPropertyInfos[lPropNum].CanRead;
         }
         else
         {
            pboolPropRead = false;
         }
      }

      public void IsPropWritable(int lPropNum, ref bool pboolPropWrite)
      {
         if (lPropNum < cachedPropertyInfos.Length)
         {
            pboolPropWrite = cachedPropertyInfos[lPropNum].CanWrite;
         }
         else
         {
            pboolPropWrite = false;
         }
      }

      public void GetNMethods(ref int plMethods)
      {
         // Method numbers are positions in cachedMethodInfos, so each alias proxy and each
         // overload has its own number.
         plMethods = cachedMethodInfos.Length;
      }

      private int GetMethdNumFromCache(string bstrMethodName)
      {
         // First cached method whose name matches without regard to case, or -1.
         for (int i = 0; i < cachedMethodInfos.Length; i++)
         {
            if (string.Compare(cachedMethodInfos[i].Name, bstrMethodName, true) == 0)
            {
               return i;
            }
         }
         return -1;
      }

      public void FindMethod(string bstrMethodName, ref int plMethodNum)
      {
         // The name is searched in the cache first; if it is not there, the method it is an alias
         // of is searched instead, giving that method's first cached position.
         plMethodNum = GetMethdNumFromCache(bstrMethodName);
         if (plMethodNum == -1)
         {
            string realName;
            if (bstrMethodName != null && methodAliases.TryGetValue(bstrMethodName, out realName) && realName != null)
            {
               plMethodNum = GetMethdNumFromCache(realName);
            }
         }
      }

      public void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName)
      {
         if (lMethodNum < cachedMethodInfos.Length)
         {
            pbstrMethodName = cachedMethodInfos[lMethodNum].Name;
         }
         else
         {
            pbstrMethodName = "";
         }
      }

      public void GetNParams(int lMethodNum, ref int plParams)
      {
         if (lMethodNum < cachedMethodInfos.Length)
         {
            // -1 marks a method number out of range.
            plParams = cachedMethodInfos[lMethodNum].GetParameters().Length;
         }
         else
         {
            plParams = -1;
         }
      }

      public void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue)
      {
         // An out-of-range method gives null, but an out-of-range parameter on a valid method
         // throws. DefaultValue is reported here, while CheckCallMethodWithDefaultParameters fills
         // calls with RawDefaultValue.
         if (lMethodNum < cachedMethodInfos.Length)
         {
            ParameterInfo[] @params = cachedMethodInfos[lMethodNum].GetParameters();
            if (lParamNum >= 0 && lParamNum < @params.Length)
            {
               pvarParamDefValue = @params[lParamNum].DefaultValue;
            }
            else
            {
               throw new Exception(string.Format(MultiLang.TR.Translate("AZAy5w-168", "Invalid {0} parameter number "), lParamNum));
            }
         }
         else
         {
            pvarParamDefValue = null;
         }
      }

      public void HasRetVal(int lMethodNum, ref bool pboolRetValue)
      {
         if (lMethodNum < cachedMethodInfos.Length)
         {
            // Any return type other than void counts as a return value; an out-of-range number
            // throws here rather than answering false.
            if (cachedMethodInfos[lMethodNum].ReturnType != null && cachedMethodInfos[lMethodNum].ReturnType != typeof(void))
            {
               pboolRetValue = true;
            }
            else
            {
               pboolRetValue = false;
            }
         }
         else
         {
            throw new Exception(string.Format(MultiLang.TR.Translate("AZAy6A-169", "Invalid {0} method number "), lMethodNum));
         }
      }
      public void CallAsProc(int lMethodNum, ref Array paParams)
      {
         throw new Exception(MultiLang.TR.Translate("AZAy4A-166", "Unrealized."));
      }

      public void CallAsProc(object target, int lMethodNum, ref Array paParams)
      {
         if (lMethodNum < cachedMethodInfos.Length)
         {
            // Arguments are passed as given, with no conversion.
            cachedMethodInfos[lMethodNum].Invoke(target, paParams as object[]);
         }
         else
         {
            throw new Exception(string.Format(MultiLang.TR.Translate("AZAy6A-169", "Invalid {0} method number "), lMethodNum));
         }
      }

      public void CallAsFunc(int lMethodNum, ref object pvarRetValue, ref Array paParam)
      {
         throw new Exception(MultiLang.TR.Translate("AZAy4A-166", "Unrealized."));
      }

      public void CallAsFunc(object target, int lMethodNum, ref object pvarRetValue, ref Array paParam)
      {
         // Parameters of primitive type are converted in place in the caller's array: null becomes
         // 0 first, then a value of another type goes through Convert.ChangeType. Example: null
         // for a bool gives false, and 5 for a double gives 5.0. Non-primitive parameters, string
         // included, are passed untouched.
         if (lMethodNum < cachedMethodInfos.Length)
         {
            MethodInfo methodInfo = cachedMethodInfos[lMethodNum];
            Object[] values = paParam as object[];
            try
            {
               //Преобразование типов
               ParameterInfo[] @params = methodInfo.GetParameters();
               for (int i = 0; i < @params.Length; i++)
               {
                  ParameterInfo pi = @params[i];

                  if (pi.ParameterType.IsPrimitive)
                  {
                     object element = values[i];
                     if (element == null)
                     {
                        element = 0;
                     }

                     if (element.GetType() != pi.ParameterType)
                     {
                        values[i] = Convert.ChangeType(element, pi.ParameterType);
                     }
                  }
               }

               // The same array, now holding the converted values, is passed to Invoke.
               pvarRetValue = methodInfo.Invoke(target, paParam as object[]);
            }
            catch (Exception targetException)
            {
               if (targetException is TargetInvocationException)
               {
                  // Unwrapped for the log only; throw; rethrows the original exception.
                  targetException = ((TargetInvocationException)targetException).InnerException;
               }
               Log.Write(targetException);
               throw;
            }
         }
         else
         {
            throw new Exception(string.Format(MultiLang.TR.Translate("AZAy6A-169", "Invalid {0} method number "), lMethodNum));
         }

      }

      // DispId -> MemberInfoInt
      public Dictionary<int, MemberInfoInt> AliasDict
      {
         get
         {
            // The dispatch table is built on first access.
            CheckFillAliasDict();
            return dispMemberMap;
         }
      }

      private void CheckFillAliasDict()
      {
         // The static lock lets one proxy at a time build its table, and the null check inside it
         // keeps an instance from building twice.
         lock (_lockAliasFillObject)
         {
            if (dispMemberMap is null)
               FillAliasDict();
         }
      }

      private MemberInfoInt CreateMemberInfoInt(MemberInfo memberInfo)
      {
         // Properties carry their read and write flags; for methods those flags keep their default
         // values.
         MemberInfoInt result = new MemberInfoInt();

         if (memberInfo is PropertyInfo)
         {
            PropertyInfo propertyInfo = memberInfo as PropertyInfo;

            result.Name = propertyInfo.Name;
            result.IsProperty = true;
            result.CanRead = propertyInfo.CanRead;
            result.CanWrite = propertyInfo.CanWrite;
         }
         else
         {
            result.Name = memberInfo.Name;
            result.IsProperty = false;
         }

         return result;
      }

      private void AddToGetSetMethod(PropertyInfo property, HashSet<string> getsetMethod)
      {
         // Для индексированных свойств не добавляем get,set
         if (property.Name != "Item")
         {
            // Accessor names such as get_Name and set_Name are collected so FillAliasDict does not
            // number them as separate methods, which leaves get_Item and set_Item to be numbered
            // for indexer calls.
            if (property.GetMethod != null)
               getsetMethod.Add(property.GetMethod.Name);

            if (property.SetMethod != null)
               getsetMethod.Add(property.SetMethod.Name);
         }
      }

      /// <summary>
      /// Возвращает максимальный id среди всех свойств и методов объекта (с учетом дублирующих алиасов)
      /// </summary>
      public int MaxDispId
      {
         get
         {
            // Reading the maximum builds the table first if needed, so it never reports the value
            // from before FillAliasDict ran.
            if (dispMemberMap is null)
               CheckFillAliasDict();
            return _maxDispId;
         }
      }

      /// <summary>
      /// Set only by FillAliasDict.
      /// </summary>
      private int _maxDispId;


      private bool CheckComVisible(MemberInfo pInfo)
      {
         // Бросаем поиск если свойство/метод или объект не доступен из com
         object[] attributes = pInfo.GetCustomAttributes(typeof(ComVisibleAttribute), true);
         // Only an explicit ComVisible(false), inherited attributes included, hides a member; with
         // no attribute the member is visible, and only the first attribute found is read.
         if (attributes != null && attributes.Length > 0 && (!(attributes[0] as ComVisibleAttribute).Value))
         {
            return false;
         }
         else
            return true;
      }

      public bool GetIDsOfNames([In] string[] names, int cNames, [Out, MarshalAs(UnmanagedType.LPArray)] int[] rgDispId)
      {
         // Each name is resolved without regard to case. An unknown name gets -1 and is logged,
         // the others are still filled, and the result is false if any name failed. Example: one
         // known and one unknown name give {its id, -1} and false.
         if (namesDispMap is null)
            CheckFillAliasDict();

         bool result = true;
         for (int i = 0; i < names.Length; i++)
         {
            int dispid = 0;
            if (namesDispMap.TryGetValue(names[i], out dispid))
            {
               rgDispId[i] = dispid;
            }
            else
            {
               Log.Write("GetIDsOfNames " + names[i], Log.LogType.Error);
               rgDispId[i] = -1;
               result = false;
            }
         }
         return result;
      }

      private void FillNamesDispMap()
      {
         // Both sets compare without regard to case, matching how GetIDsOfNames and InvokeMember
         // look names up; methodsHames takes every entry that is not a property, alias or own name
         // alike.
         namesDispMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

         methodsHames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

         foreach (var item in dispMemberMap)
         {
            namesDispMap[item.Value.Name] = item.Key;

            if (!item.Value.IsProperty)
               methodsHames.Add(item.Value.Name);
         }
      }

      /// <summary>
      /// Assigns dispatch ids to alias names, starting at 1 and counting up with no gaps,
      /// properties first and then methods, then to the members that have no alias. Example: two property
      /// aliases and three method aliases give ids 1 to 5. An alias name that has already been numbered,
      /// compared without regard to case, is skipped, so it keeps the first id it was given.
      /// </summary>
      private void FillAliasDict()
      {
         // Алиасы которые использовались
         HashSet<string> usingAliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);


         dispMemberMap = new Dictionary<int, MemberInfoInt>();

         int id = 1; // 1 - первый id

         // Members numbered under their own names are gathered here, keyed without regard to case,
         // and numbered only after all aliases. A later member with the same name replaces an
         // earlier one, so all overloads of a method share one id and a method replaces a property
         // of the same name.
         Dictionary<string, MemberInfoInt> specialFromCache = new Dictionary<string, MemberInfoInt>(StringComparer.OrdinalIgnoreCase);

         // create HashSet from method info's and property SetMethod/GetMethod for future lookup outer method by internal
         HashSet<string> getSetAccessors = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

         // Свойства
         foreach (PropertyInfo item in cachedPropertyInfos)
         {
            // Accessor names are gathered while walking the properties, so they are complete
            // before the method loop excludes them.
            AddToGetSetMethod(item, getSetAccessors);

            // A property goes on the own-name list when its name is not itself an alias key and it
            // is COM-visible.
            if (!propertyAliases.ContainsKey(item.Name))
            {
               if (CheckComVisible(item))
               {
                  MemberInfoInt mInfo = CreateMemberInfoInt(item);
                  specialFromCache[mInfo.Name] = mInfo;
               }
            }

            // Each alias that targets this property by exact name is numbered, unless an alias of
            // that name already has an id.
            foreach (KeyValuePair<string, string> alias in propertyAliases)
            {
               // Добавляем только недобавленные псевдонимы
               if (alias.Value != item.Name)
                  continue;

               if (!usingAliases.Contains(alias.Key))
               {
                  MemberInfoInt memberInfo = new MemberInfoInt();
                  memberInfo.Name = alias.Key;
                  memberInfo.IsProperty = true;
                  memberInfo.CanRead = item.CanRead;
                  memberInfo.CanWrite = item.CanWrite;

                  // An empty alias key is never numbered.
                  if (!string.IsNullOrEmpty(alias.Key))
                  {
                     dispMemberMap.Add(id++, memberInfo);
                     usingAliases.Add(alias.Key);
                  }
               }
            }
         }


         // Методы
         foreach (MethodInfo item in cachedMethodInfos)
         {
            // A method goes on the own-name list when its name is not itself an alias key, it is
            // COM-visible, and it is not a property accessor collected above.
            if ((!string.IsNullOrEmpty(item.Name)) && (!methodAliases.ContainsKey(item.Name)))
            {
               if (CheckComVisible(item))
               {
                  if (!getSetAccessors.Contains(item.Name))
                  {
                     MemberInfoInt mInfo = CreateMemberInfoInt(item);
                     specialFromCache[mInfo.Name] = mInfo;
                  }
               }
            }

            // Method aliases are numbered after all property aliases because this loop runs
            // second; a name already used by an alias is skipped.
            foreach (KeyValuePair<string, string> alias in methodAliases)
            {
               if (alias.Value != item.Name)
                  continue;

               if (!usingAliases.Contains(alias.Key))
               {
                  MemberInfoInt memberInfo = new MemberInfoInt();
                  memberInfo.Name = alias.Key;
                  memberInfo.IsProperty = false;

                  if (!string.IsNullOrEmpty(alias.Key))
                  {
                     dispMemberMap.Add(id++, memberInfo);
                     usingAliases.Add(alias.Key);
                  }
               }
            }
         }

         // COM-visible members without an alias answer under their own names, numbered after the aliases.
         foreach (MemberInfoInt mInfo in specialFromCache.Values)
         {
            // An own name equal to an alias already numbered is skipped, so that name resolves to
            // the alias entry and its id.
            if (!usingAliases.Contains(mInfo.Name))
               dispMemberMap.Add(id++, mInfo);
         }

         // The reverse lookups are built last, from the finished table.
         FillNamesDispMap();

         // The id was incremented after the last assignment, so the highest id in use is one less
         // than it. When no member is numbered, the result is 0.
         _maxDispId = id - 1;
      }
   }
}
