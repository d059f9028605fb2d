#pragma warning disable 1591

using System;
using System.Globalization;
using System.Reflection;

namespace _1C
{
	/// <summary>
	/// Конструктор компоненты
	/// </summary>
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.Guid("9F9E3A56-364D-4531-989F-FD3AA26B7B56")]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class ComponentObject : ILanguageExtender, IReflect
  {
    /// <summary>
    /// Public parameterless constructor so the class can be created through COM; all member lookups
    /// go through the proxy type info built for the runtime type.
    /// </summary>
    public ComponentObject()
    {
    }

    #region IReflect

    /// <summary>
    /// Every IReflect member forwards to the cached ProxyTypeInfo of the runtime type, so
    /// late-bound callers see the members that type info exposes rather than this class's own
    /// reflection data.
    /// </summary>
    public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
    {
      return ReflectionAliases.GetProxyType(this.GetType()).GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
    }

    PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
    {
      // NonPublic is added so late-bound property lookups also find non-public members the proxy
      // type info exposes; dropping it would hide them from scripts.
      return ((IReflect)ReflectionAliases.GetProxyType(this.GetType())).GetProperty(name, bindingAttr | BindingFlags.NonPublic);
    }

    public FieldInfo[] GetFields(BindingFlags bindingAttr)
    {
      return ReflectionAliases.GetProxyType(this.GetType()).GetFields(bindingAttr);
    }

    public FieldInfo GetField(string name, BindingFlags bindingAttr)
    {
      return ReflectionAliases.GetProxyType(this.GetType()).GetField(name, bindingAttr);
    }

    public MemberInfo[] GetMembers(BindingFlags bindingAttr)
    {
        return ReflectionAliases.GetProxyType(this.GetType()).GetMembers(bindingAttr);
    }

    public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
    {
      // Adds NonPublic for the same reason as property lookup; the caller's flags are kept and
      // only widened.
      return ReflectionAliases.GetProxyType(this.GetType()).InvokeMember(name, invokeAttr | BindingFlags.NonPublic, binder, target, args, modifiers, culture, namedParameters);
    }

    public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
    {
      // Property enumeration is widened with NonPublic so it matches what GetProperty and
      // InvokeMember can reach.
      return ReflectionAliases.GetProxyType(this.GetType()).GetProperties(bindingAttr | BindingFlags.NonPublic);
    }

    public MethodInfo GetMethod(string name, BindingFlags bindingAttr)
    {
      return ReflectionAliases.GetProxyType(this.GetType()).GetMethod(name, bindingAttr);
    }

    MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
    {
      return ((IReflect)ReflectionAliases.GetProxyType(this.GetType())).GetMethod(name, bindingAttr, binder, types, modifiers);
    }

    public MethodInfo[] GetMethods(BindingFlags bindingAttr)
    {
      return ReflectionAliases.GetProxyType(this.GetType()).GetMethods(bindingAttr);
    }

    public MemberInfo[] GetMember(string name, BindingFlags bindingAttr)
    {
        // Widened with NonPublic to match InvokeMember, so a member found by name can also be
        // invoked.
        return ReflectionAliases.GetProxyType(this.GetType()).GetMember(name, bindingAttr | BindingFlags.NonPublic);
    }

    [System.ComponentModel.Browsable(false)]
    public Type UnderlyingSystemType
    {
      // Returns the runtime type, so a derived component reports its own type to late binding.
      get { return GetType(); }
    }

    #endregion

    #region ILanguageExtender

    /// <summary>
    /// Virtual so a derived component can choose its own extension name; the default asks the proxy
    /// type info of the runtime type.
    /// </summary>
    protected virtual void RegisterExtensionInternal(ref string bstrExtensionName)
    {
      ReflectionAliases.GetProxyType(this.GetType()).RegisterExtensionAs(ref bstrExtensionName);
    }

    #endregion

    #region ILanguageExtender Interface

    /// <summary>
    /// Установка имени расширения
    /// </summary>
    /// <param name="bstrExtensionName">
    /// Возвращаемое значение. Имя расширения для использования в скриптах
    /// </param>
    public void RegisterExtensionAs(ref string bstrExtensionName)
    {
      // Goes through the virtual hook so an override also applies to calls arriving through the
      // interface.
      RegisterExtensionInternal(ref bstrExtensionName);
    }

    /// <summary>
    /// Получает кол-во (общее) методов и свойств объекта COM
    /// </summary>
    /// <param name="plProps">
    /// Возвращаемое значение. Количество общих свойств и методов
    /// </param>
    public void GetNProps(ref int plProps)
    {
      ReflectionAliases.GetProxyType(this.GetType()).GetNProps(ref plProps);
    }

    /// <summary>
    /// Ищет имя свойства в таблице имен для получения его порядкового номера
    /// </summary>
    /// <param name="bstrPropName">
    /// Имя свойства / события / дополнительной функции
    /// </param>
    /// <param name="plPropNum">
    /// Возвращаемое значение. Присвоенный номер свойства
    /// </param>
    public void FindProp(string bstrPropName, ref int plPropNum)
    {
      ReflectionAliases.GetProxyType(this.GetType()).FindProp(bstrPropName, ref plPropNum);
    }

    /// <summary>
    /// Получает имя свойства по его номеру
    /// </summary>
    /// <param name="lPropNum">
    /// Номер свойства
    /// </param>
    /// <param name="lPropAlias">
    /// Для какой локали нужно локализованное имя
    /// </param>
    /// <param name="pbstrPropName">
    /// Возвращаемое значение. Имя опрашиваемого свойства для соответствующей локали
    /// </param>
    public void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName)
    {
      ReflectionAliases.GetProxyType(this.GetType()).GetPropName(lPropNum, lPropAlias, ref pbstrPropName);
    }

    /// <summary>
    /// Считывает значение свойства объекта
    /// </summary>
    /// <param name="lPropNum">
    /// Номер считываемого свойства
    /// </param>
    /// <param name="pvarPropVal">
    /// Возвращаемое значение. Значение считанного свойства
    /// </param>
    public void GetPropVal(int lPropNum, ref object pvarPropVal)
    {
      // Passes this instance so the type info reads the value from this object; the number must
      // come from FindProp on the same type.
      ReflectionAliases.GetProxyType(this.GetType()).GetPropVal(this, lPropNum, ref pvarPropVal);
    }

    /// <summary>
    /// Изменяет значение свойства объекта
    /// </summary>
    /// <param name="lPropNum">
    /// Номер устанавливаемого свойства
    /// </param>
    /// <param name="varPropVal">
    /// Новое значение измененного свойства
    /// </param>
    public void SetPropVal(int lPropNum, ref object varPropVal)
    {
      // The type info writes into this instance; the property number is only meaningful for this
      // runtime type.
      ReflectionAliases.GetProxyType(this.GetType()).SetPropVal(this, lPropNum, ref varPropVal);
    }

    /// <summary>
    /// Определяет доступность для чтения свойства объекта
    /// </summary>
    /// <param name="lPropNum">
    /// Номер проверяемого свойства
    /// </param>
    /// <param name="pboolPropRead">
    /// Возвращаемое значение. Поддерживается ли чтение значения?
    /// </param>
    public void IsPropReadable(int lPropNum, ref bool pboolPropRead)
    {
      ReflectionAliases.GetProxyType(this.GetType()).IsPropReadable(lPropNum, ref pboolPropRead);
    }

    /// <summary>
    /// Определяет доступность для записи свойства объекта
    /// </summary>
    /// <param name="lPropNum">
    /// Номер проверяемого свойства
    /// </param>
    /// <param name="pboolPropWrite">
    /// Возвращаемое значение. Поддерживается ли запись значения?
    /// </param>
    public void IsPropWritable(int lPropNum, ref bool pboolPropWrite)
    {
      ReflectionAliases.GetProxyType(this.GetType()).IsPropWritable(lPropNum, ref pboolPropWrite);
    }

    /// <summary>
    /// Получает кол-во (общее) методов и свойств объекта COM
    /// </summary>
    /// <param name="plMethods">
    /// Количество общих методов и свойств объекта
    /// </param>
    public void GetNMethods(ref int plMethods)
    {
      ReflectionAliases.GetProxyType(this.GetType()).GetNMethods(ref plMethods);
    }

    /// <summary>
    /// Ищет имя метода в таблице имен для получения его порядкового номера
    /// </summary>
    /// <param name="bstrMethodName">
    /// Имя искомого метода
    /// </param>
    /// <param name="plMethodNum">
    /// Возвращаемое значение. Присвоенный номер метода
    /// </param>
    public void FindMethod(string bstrMethodName, ref int plMethodNum)
    {
      ReflectionAliases.GetProxyType(this.GetType()).FindMethod(bstrMethodName, ref plMethodNum);
    }

    /// <summary>
    /// Получает имя метода по его номеру
    /// </summary>
    /// <param name="lMethodNum">
    /// Номер метода
    /// </param>
    /// <param name="lMethodAlias">
    /// Для какой локали нужно локализованное имя
    /// </param>
    /// <param name="pbstrMethodName">
    /// Возвращаемое значение. Имя опрашиваемого метода для соответствующей локали
    /// </param>
    public void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName)
    {
      ReflectionAliases.GetProxyType(this.GetType()).GetMethodName(lMethodNum, lMethodAlias, ref pbstrMethodName);
    }

    /// <summary>
    /// Получает количество параметров конкретного метода
    /// </summary>
    /// <param name="lMethodNum">
    /// Порядковый номер метода
    /// </param>
    /// <param name="plParams">
    /// Возвращаемое значение. Кол-во параметров запрашиваемого метода
    /// </param>
    public void GetNParams(int lMethodNum, ref int plParams)
    {
      ReflectionAliases.GetProxyType(this.GetType()).GetNParams(lMethodNum, ref plParams);
    }

    /// <summary>
    /// Возвращает значения по умолчанию для параметров методов компоненты
    /// </summary>
    /// <param name="lMethodNum">
    /// Номер метода
    /// </param>
    /// <param name="lParamNum">
    /// Номер параметра
    /// </param>
    /// <param name="pvarParamDefValue">
    /// Возвращаемое значение. Значение параметра по умолчанию
    /// </param>
    public void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue)
    {
      ReflectionAliases.GetProxyType(this.GetType()).GetParamDefValue(lMethodNum, lParamNum, ref pvarParamDefValue);
    }

    /// <summary>
    /// Возвращает тип возвращаемого значения метода
    /// </summary>
    /// <param name="lMethodNum">
    /// Номер метода
    /// </param>
    /// <param name="pboolRetValue">
    /// Возвращаемое значение. Есть возвращаемое значение или нет?
    /// </param>
    public void HasRetVal(int lMethodNum, ref bool pboolRetValue)
    {
      ReflectionAliases.GetProxyType(this.GetType()).HasRetVal(lMethodNum, ref pboolRetValue);
    }

    /// <summary>
    /// Выполняет метод как процедуру
    /// </summary>
    /// <param name="lMethodNum">
    /// Номер вызываемого метода
    /// </param>
    /// <param name="paParams">
    /// Массив значения параметров
    /// </param>
    public void CallAsProc(int lMethodNum, ref Array paParams)
    {
      // Parameters are passed by reference so the type info can write back changed values into the
      // caller's array.
      ReflectionAliases.GetProxyType(this.GetType()).CallAsProc(this, lMethodNum, ref paParams);
    }

    /// <summary>
    /// Выполняет метод как функцию
    /// </summary>
    /// <param name="lMethodNum">
    /// Номер вызываемого метода
    /// </param>
    /// <param name="pvarRetValue">
    /// Возвращаемое значение метода
    /// </param>
    /// <param name="paParam">
    /// Массив значения параметров
    /// </param>
    public void CallAsFunc(int lMethodNum, ref object pvarRetValue, ref Array paParam)
    {
      // The result is written into pvarRetValue and the parameter array may be updated in place.
      ReflectionAliases.GetProxyType(this.GetType()).CallAsFunc(this, lMethodNum, ref pvarRetValue, ref paParam);
    }

    #endregion
  }
}
