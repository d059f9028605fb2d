/*
 * Exposes the add-in object to COM as a dual class interface and as ILanguageExtender, whose
 * methods address properties and methods by number, and implements IReflect for late-bound
 * callers. Apart from the constructor and UnderlyingSystemType, every member gets a
 * ReflectionAliases for the object's runtime type from ReflectionAliases.GetProxyType and forwards
 * the call, sometimes adding BindingFlags.NonPublic. The lookup uses GetType() rather than this
 * class, so a derived class is described by its own type. Calls that read, write or invoke pass
 * this, so that work happens on this particular object.
 */
using System;
using System.Runtime.InteropServices;
using _1C;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;


namespace _1C
{
    /// <summary>
    /// AutoDual publishes a dual class interface built from the public members, and the fixed Guid
    /// keeps the COM class identity the same across builds.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true), Guid("9F9E3A56-364D-4531-989F-FD3AA26B7B56")]
    public class ComponentObject : ILanguageExtender, System.Reflection.IReflect
    {
        public ComponentObject()
        {
        }

        #region IReflect Members

        /// <summary>
        /// This overload and the field, method and member-list lookups forward bindingAttr
        /// unchanged. IReflect.GetProperty(name, flags), GetProperties, GetMember and InvokeMember
        /// add BindingFlags.NonPublic.
        /// </summary>
        public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
        }
        
        /// <summary>
        /// Explicit implementations are not public members, so this overload stays off the AutoDual
        /// class interface and is reachable only through IReflect.
        /// </summary>
        PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ((IReflect)ra).GetProperty(name, bindingAttr | BindingFlags.NonPublic);
        }

        public FieldInfo[] GetFields(BindingFlags bindingAttr)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.GetFields(bindingAttr);
        }

        public FieldInfo GetField(string name, BindingFlags bindingAttr)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.GetField(name, bindingAttr);
        }

        public MemberInfo[] GetMembers(BindingFlags bindingAttr)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.GetMembers(bindingAttr);
        }

        /// <summary>
        /// Passes through the caller's target rather than this, and adds NonPublic to the binding
        /// flags.
        /// </summary>
        public object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.InvokeMember(name, invokeAttr | BindingFlags.NonPublic, binder, target, args, modifiers, culture, namedParameters);
        }

        public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.GetProperties(bindingAttr | BindingFlags.NonPublic);
        }

        public MethodInfo GetMethod(string name, BindingFlags bindingAttr)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.GetMethod(name, bindingAttr);
        }

        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ((IReflect)ra).GetMethod(name, bindingAttr, binder, types, modifiers);
        }

        public MethodInfo[] GetMethods(BindingFlags bindingAttr)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.GetMethods(bindingAttr);
        }

        public MemberInfo[] GetMember(string name, BindingFlags bindingAttr)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            return ra.GetMember(name, bindingAttr | BindingFlags.NonPublic);
        }

        /// <summary>
        /// Browsable(false) hides the property from designers and property grids; the value is the
        /// object's runtime type.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Type UnderlyingSystemType
        {
            get { return GetType(); }
        }

        #endregion

        /// <summary>
        /// Virtual so a derived class can replace how the extension name is produced; the base
        /// version lets ReflectionAliases fill bstrExtensionName.
        /// </summary>
        protected virtual void RegisterExtensionInternal(ref string bstrExtensionName)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.RegisterExtensionAs(ref bstrExtensionName);
        }

        #region Члены ILanguageExtender

        public void RegisterExtensionAs(ref string bstrExtensionName)
        {
            RegisterExtensionInternal(ref bstrExtensionName);
        }

        /// <summary>
        /// Counting, lookup and name queries pass no instance to ReflectionAliases, only the
        /// runtime type used to fetch it.
        /// </summary>
        public void GetNProps(ref int plProps)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.GetNProps(ref plProps);
        }

        public void FindProp(string bstrPropName, ref int plPropNum)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.FindProp(bstrPropName, ref plPropNum);
        }

        public void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.GetPropName(lPropNum, lPropAlias, ref pbstrPropName);
        }

        /// <summary>
        /// Property access passes this, so the value is read from or written to this object through
        /// the ref argument.
        /// </summary>
        public void GetPropVal(int lPropNum, ref object pvarPropVal)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.GetPropVal(this, lPropNum, ref pvarPropVal);
        }

        public void SetPropVal(int lPropNum, ref object varPropVal)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.SetPropVal(this, lPropNum, ref varPropVal);
        }

        public void IsPropReadable(int lPropNum, ref bool pboolPropRead)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.IsPropReadable(lPropNum, ref pboolPropRead);
        }

        public void IsPropWritable(int lPropNum, ref bool pboolPropWrite)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.IsPropWritable(lPropNum, ref pboolPropWrite);
        }

        public void GetNMethods(ref int plMethods)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.GetNMethods(ref plMethods);
        }

        public void FindMethod(string bstrMethodName, ref int plMethodNum)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.FindMethod(bstrMethodName, ref plMethodNum);
        }

        public void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.GetMethodName(lMethodNum, lMethodAlias, ref pbstrMethodName);
        }

        public void GetNParams(int lMethodNum, ref int plParams)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.GetNParams(lMethodNum, ref plParams);
        }

        public void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.GetParamDefValue(lMethodNum, lParamNum, ref pvarParamDefValue);
        }

        public void HasRetVal(int lMethodNum, ref bool pboolRetValue)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.HasRetVal(lMethodNum, ref pboolRetValue);
        }

        /// <summary>
        /// Passes this and the parameter array by ref, so the caller's array variable can be
        /// replaced or updated by the call.
        /// </summary>
        public void CallAsProc(int lMethodNum, ref Array paParams)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.CallAsProc(this, lMethodNum, ref paParams);
        }

        /// <summary>
        /// Same as CallAsProc, with the return value also written into pvarRetValue.
        /// </summary>
        public void CallAsFunc(int lMethodNum, ref object pvarRetValue, ref Array paParam)
        {
            ReflectionAliases ra = ReflectionAliases.GetProxyType(this.GetType());
            ra.CallAsFunc(this, lMethodNum, ref pvarRetValue, ref paParam);
        }

        #endregion
    }
}
