using System;
using System.Globalization;
using System.Reflection;

namespace _1C
{
  [System.Runtime.InteropServices.Guid("0DC709A7-C8D0-41CC-9E7E-F402A2DDF7DB")]
  [System.Runtime.InteropServices.ComVisible(true)]
  [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
  public class Proxy : ILanguageExtender, IReflect
  {
    private object obj;

    /// <summary>
    /// A Proxy always wraps a non-null object; the type lookup below depends on it.
    /// </summary>
    public Proxy(object obj)
    {
      if (obj == null)
        throw new ArgumentNullException("obj");

      this.obj = obj;
    }

    #region Properties

    public object Object
    {
      get { return this.obj; }
    }

    /// <summary>
    /// Hides object.GetType so the type info used for binding is that of the wrapped object, not
    /// Proxy.
    /// </summary>
    public new Type GetType()
    {
      return this.obj.GetType();
    }

    /// <summary>
    /// Type info is resolved from the wrapped object's type, so one Proxy class serves any wrapped
    /// type.
    /// </summary>
    private ProxyTypeInfo GetProxyType()
    {
      return ReflectionAliases.GetProxyType(this.GetType());
    }

    #endregion

    #region IReflect Members

    public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
    {
      return this.GetProxyType().GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
    }

    PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
    {
      // NonPublic is added so non-public members the proxy type info exposes are found by name.
      return ((IReflect)this.GetProxyType()).GetProperty(name, bindingAttr | BindingFlags.NonPublic);
    }

    public FieldInfo[] GetFields(BindingFlags bindingAttr)
    {
      return this.GetProxyType().GetFields(bindingAttr);
    }

    public FieldInfo GetField(string name, BindingFlags bindingAttr)
    {
      return this.GetProxyType().GetField(name, bindingAttr);
    }

    public MemberInfo[] GetMembers(BindingFlags bindingAttr)
    {
        return GetProxyType().GetMembers(bindingAttr);
    }

    /// <summary>
    /// Virtual so a derived wrapper can intercept late-bound calls; NonPublic is always added to
    /// the caller's flags.
    /// </summary>
    public virtual object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
    {
      return this.GetProxyType().InvokeMember(name, invokeAttr | BindingFlags.NonPublic, binder, target, args, modifiers, culture, namedParameters);
    }

    public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
    {
      // Widened with NonPublic to match GetProperty and InvokeMember.
      return this.GetProxyType().GetProperties(bindingAttr | BindingFlags.NonPublic);
    }

    public MethodInfo GetMethod(string name, BindingFlags bindingAttr)
    {
      return this.GetProxyType().GetMethod(name, bindingAttr);
    }

    MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
    {
      return ((IReflect)this.GetProxyType()).GetMethod(name, bindingAttr, binder, types, modifiers);
    }

    public MethodInfo[] GetMethods(BindingFlags bindingAttr)
    {
      return this.GetProxyType().GetMethods(bindingAttr);
    }

    public MemberInfo[] GetMember(string name, BindingFlags bindingAttr)
    {
        // Widened with NonPublic so a member found by name can also be invoked.
        return this.GetProxyType().GetMember(name, bindingAttr | BindingFlags.NonPublic);
    }

    [System.ComponentModel.Browsable(false)]
    public Type UnderlyingSystemType
    {
      // Reports the wrapped object's type through the hiding GetType.
      get { return GetType(); }
    }

    #endregion

    #region ILanguageExtender

    /// <summary>
    /// Virtual so a derived wrapper can pick its own extension name.
    /// </summary>
    protected virtual void RegisterExtensionInternal(ref string bstrExtensionName)
    {
      GetProxyType().RegisterExtensionAs(ref bstrExtensionName);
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
      GetProxyType().GetNProps(ref plProps);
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
      GetProxyType().FindProp(bstrPropName, ref plPropNum);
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
      GetProxyType().GetPropName(lPropNum, lPropAlias, ref pbstrPropName);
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
      // Passes the Proxy itself; reading the wrapped object's value is left to the type info.
      GetProxyType().GetPropVal(this, lPropNum, ref pvarPropVal);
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
      // The number must come from FindProp for the same wrapped type, since numbering is per type.
      GetProxyType().SetPropVal(this, lPropNum, ref varPropVal);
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
      GetProxyType().IsPropReadable(lPropNum, ref pboolPropRead);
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
      GetProxyType().IsPropWritable(lPropNum, ref pboolPropWrite);
    }

    /// <summary>
    /// Получает кол-во (общее) методов и свойств объекта COM
    /// </summary>
    /// <param name="plMethods">
    /// Количество общих методов и свойств объекта
    /// </param>
    public void GetNMethods(ref int plMethods)
    {
      GetProxyType().GetNMethods(ref plMethods);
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
      GetProxyType().FindMethod(bstrMethodName, ref plMethodNum);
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
      GetProxyType().GetMethodName(lMethodNum, lMethodAlias, ref pbstrMethodName);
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
      GetProxyType().GetNParams(lMethodNum, ref plParams);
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
      GetProxyType().GetParamDefValue(lMethodNum, lParamNum, ref pvarParamDefValue);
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
      GetProxyType().HasRetVal(lMethodNum, ref pboolRetValue);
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
      // Parameters are passed by reference so changed values can be written back.
      GetProxyType().CallAsProc(this, lMethodNum, ref paParams);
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
      // The result is written into pvarRetValue, and the parameter array may be updated in place.
      GetProxyType().CallAsFunc(this, lMethodNum, ref pvarRetValue, ref paParam);
    }

    #endregion
  }
}
