/*
 * Base class whose IReflect implementation answers each member lookup and InvokeMember call by
 * forwarding to the object ReflectionAliases.GetProxy returns for the runtime type, so late-bound
 * callers going through IReflect see that object's members instead of the class's own. Only
 * UnderlyingSystemType answers directly, from GetType(). A public GetProperty(string,
 * BindingFlags) offers the same lookup without casting to IReflect.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Alnotor.Reflect
{
    public abstract class ReflectBase : IReflect
    {
        public ReflectBase()
        {
        }

        [ComVisible(false)]
        public PropertyInfo GetProperty(String name, BindingFlags bindingAttr)
        {
            // Same path as the explicit IReflect.GetProperty below, usable without a cast; the
            // proxy is fetched for GetType(), the most derived runtime type, not for ReflectBase.
            return ((IReflect)ReflectionAliases.GetProxy(GetType())).GetProperty(name, bindingAttr);
        }

        PropertyInfo IReflect.GetProperty(String name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
        {
            return ReflectionAliases.GetProxy(GetType()).GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
        }

        PropertyInfo IReflect.GetProperty(String name, BindingFlags bindingAttr)
        {
            return ((IReflect)ReflectionAliases.GetProxy(GetType())).GetProperty(name, bindingAttr);
        }

        FieldInfo[] IReflect.GetFields(BindingFlags bindingAttr)
        {
            return ReflectionAliases.GetProxy(GetType()).GetFields(bindingAttr);
        }

        FieldInfo IReflect.GetField(string name, BindingFlags bindingAttr)
        {
            return ReflectionAliases.GetProxy(GetType()).GetField(name, bindingAttr);
        }

        MemberInfo[] IReflect.GetMembers(BindingFlags bindingAttr)
        {
            return ReflectionAliases.GetProxy(GetType()).GetMembers(bindingAttr);
        }

        object IReflect.InvokeMember(String name, BindingFlags invokeAttr, Binder binder, Object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, String[] namedParameters)
        {
            // The target argument is handed on unchanged: binding uses the proxy's members, but
            // the call goes to the caller's target.
            return ReflectionAliases.GetProxy(GetType()).InvokeMember(name, invokeAttr, binder, target, args, modifiers, culture, namedParameters);
        }

        PropertyInfo[] IReflect.GetProperties(BindingFlags bindingAttr)
        {
            return ReflectionAliases.GetProxy(GetType()).GetProperties(bindingAttr);
        }

        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr)
        {
            return ReflectionAliases.GetProxy(GetType()).GetMethod(name, bindingAttr);
        }

        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
        {
            return ((IReflect)ReflectionAliases.GetProxy(GetType())).GetMethod(name, bindingAttr, binder, types, modifiers);
        }

        MethodInfo[] IReflect.GetMethods(BindingFlags bindingAttr)
        {
            return ReflectionAliases.GetProxy(GetType()).GetMethods(bindingAttr);
        }

        MemberInfo[] IReflect.GetMember(string name, BindingFlags bindingAttr)
        {
            return ReflectionAliases.GetProxy(GetType()).GetMember(name, bindingAttr);
        }

        [Browsable(false)]
        [ComVisible(false)]
        Type IReflect.UnderlyingSystemType
        {
            // Reports the concrete runtime type rather than the proxy, so code asking for the
            // underlying type still sees the real class.
            get { return GetType(); }
        }

    }
}
