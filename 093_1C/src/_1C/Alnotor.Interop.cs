/*
 * Bridges .NET objects to a COM host that calls them through IDispatch or ILanguageExtender. Pack
 * turns outgoing values into forms COM can take, wrapping plain objects in Proxy, and Unpack
 * reverses this for incoming values. Proxy answers IReflect and ILanguageExtender calls by
 * forwarding them to the ProxyTypeInfo that ReflectionAliases gives for the wrapped object's
 * runtime type. Its custom QueryInterface decides whether Proxy itself, the runtime's default
 * handling or an InternalProxy transparent proxy serves each interface request. ProxyMethodInfo
 * and ProxyPropertyInfo are renamed reflection views that unpack targets and arguments, call the
 * real member and pack the result, and ProxyEnumVariant exposes an IEnumerable as IEnumVARIANT.
 */
using AddIn;
using System;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting;

using _1C;
using IDispatch = Alnotor.Connectivity.IDispatch;

namespace _1C
{
    /// <summary>
    /// Conversions for values crossing the COM boundary; the usingIDispatch flag switches enums to
    /// their names and non-primitive objects to Proxy wrappers.
    /// </summary>
    static class Proxy_ExtensionMethods
    {
        /// <summary>
        /// Checks run in order, so null and strings leave before the enum, primitive, DateTime,
        /// Decimal and array tests, and anything still unmatched is treated as an object to wrap.
        /// </summary>
        public static object PackEx(this object obj, bool usingIDispatch)
        {
            if (obj == null || obj is string)
                return obj;
			
			if (obj.GetType().IsEnum)
            {
                // In IDispatch mode an enum becomes its name, e.g. DayOfWeek.Monday goes out as
                // "Monday"; otherwise the boxed enum goes out unchanged.
                if(!usingIDispatch)
                    return obj;
                else return obj.ToString();
            }

            // Primitives and DateTime map directly onto VARIANT types, so they pass as they are.
            if (obj.GetType().IsPrimitive)
                return obj;

            if (obj.GetType() == typeof(DateTime))
                return obj;

            // Decimal is passed as Double, which keeps an amount's significant digits.
            if (obj is Decimal)
                return System.Convert.ToDouble((Decimal)obj);

            // A non-empty array is rebuilt as object[] with each element packed recursively, so
            // int[] {1, 2} becomes object[] {1, 2} and a nested array is packed in turn; an empty
            // array keeps its original type.
            if (obj is Array)
            {
                var objs = obj as Array;
                if (objs.Length == 0)
                    return objs;

                var objs2 = new object[objs.Length];                                                
                for (int i = 0; i < objs.Length; i++)                    
                    objs2.SetValue(objs.GetValue(i).PackEx(usingIDispatch), i);
                    
                return objs2;
            }

            // In IDispatch mode the Proxy itself is returned, and COM then reaches the object
            // through Proxy's members.
            var proxy = new Proxy(obj);
            if (usingIDispatch)
                return proxy;

            // A Proxy made just above has no InternalProxy yet, so GetTransparentObject gives null
            // here and the original object is returned unwrapped.
            var transparentObject = proxy.GetTransparentObject();

            if (transparentObject != null)
                return transparentObject;

            return obj;
        }
        /// <summary>
        /// PackEx in IDispatch mode, the form ProxyMethodInfo and ProxyPropertyInfo use for
        /// results.
        /// </summary>
        public static object Pack(this object obj)
        {
            return PackEx(obj, true);
        }


        /// <summary>
        /// Strips a Proxy, resolves a transparent proxy back to the object behind it, unpacks
        /// arrays element by element and maps DBNull to null; other values pass unchanged.
        /// </summary>
        public static object UnpackEx(this object obj, bool usingIDispatch)
        {
            if (obj is Proxy)
                return (obj as Proxy).Object;

            // A transparent proxy backed by InternalProxy yields the wrapped object; with any
            // other RealProxy the RealProxy object itself is returned.
            if (RemotingServices.IsTransparentProxy(obj))
            {
                var intProxy = RemotingServices.GetRealProxy(obj);
                if (intProxy is InternalProxy)
                    return (intProxy as InternalProxy).IntObject;
                else
                    return intProxy;
            }

            if (obj is Array)
            {
                var objs = obj as Array;
                // The new array keeps the source element type, so an object[] of Proxy wrappers
                // becomes an object[] of the wrapped objects; each element goes through Unpack,
                // the IDispatch-mode form.
                var objs2 = Array.CreateInstance(objs.GetType().GetElementType(), objs.Length);
                for (int i = 0; i < objs.Length; i++)                    
                    objs2.SetValue(objs.GetValue(i).Unpack(), i);

                return objs2;
            }

            // A VT_NULL VARIANT reaches .NET as DBNull.Value; it is handed on as null.
            if (obj is System.DBNull)
                return null;

            return obj;
        }
        public static object Unpack(this object obj)
        {
            return UnpackEx(obj, true);
        }

        /// <summary>
        /// These overloads route through the object versions and cast back with as, so a null input
        /// gives null and a result that is not an object[] also comes back as null.
        /// </summary>
        public static object[] PackEx(this object[] objs, bool usingIDispatch)
        {                        
            return PackEx((object)objs, usingIDispatch) as object[];
        }
        public static object[] Pack(this object[] objs)
        {
            return Pack((object)objs) as object[];
        }

        public static object[] UnpackEx(this object[] objs, bool usingIDispatch)
        {
            return UnpackEx((object)objs, usingIDispatch) as object[];
        }
        public static object[] Unpack(this object[] objs)
        {
            return Unpack((object)objs) as object[];
        }
    }

    /// <summary>
    /// RealProxy over the wrapped object's runtime type that routes every call made on its
    /// transparent proxy into the owning Proxy's InvokeMemberEx; Proxy creates it only when a COM
    /// interface must come from the wrapped object itself.
    /// </summary>
    class InternalProxy : RealProxy
    {
        Proxy _proxy;
        object _transparentObject;

        /// <summary>
        /// One flag set covers methods, fields, properties and COM property puts, and IgnoreCase
        /// makes name matching case-insensitive, so a single dispatch call resolves whichever kind
        /// of member carries the name.
        /// </summary>
        const BindingFlags InvokeBindingFlags = BindingFlags.IgnoreCase | BindingFlags.Instance
            | BindingFlags.Public |
            //standard
            BindingFlags.InvokeMethod | BindingFlags.GetField | BindingFlags.SetField
            | BindingFlags.GetProperty | BindingFlags.SetProperty
            //specific
            | BindingFlags.PutDispProperty | BindingFlags.PutRefDispProperty;

        /// <summary>
        /// The base constructor takes the wrapped object's runtime type; RealProxy makes
        /// transparent proxies only for MarshalByRefObject types or interfaces, which is why Proxy
        /// sends only such objects here.
        /// </summary>
        public InternalProxy(Proxy proxyObj) : base(proxyObj.Object.GetType())
        {            
            _proxy = proxyObj;
        }

        public object IntObject { get { return _proxy.Object; } }

        /// <summary>
        /// Created on first use and cached, so every caller, including Invoke as the call target,
        /// gets the same transparent object.
        /// </summary>
        public override object GetTransparentProxy()
        {
            if (_transparentObject == null)
                _transparentObject = base.GetTransparentProxy();
            return _transparentObject;
        }


        /// <summary>
        /// Turns the intercepted call into InvokeMemberEx on the owning Proxy with usingIDispatch
        /// false and the transparent proxy as target. The same Args array is passed in and returned
        /// as the ReturnMessage's out arguments, so values written into it during the call are what
        /// the caller sees for by-reference parameters.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            var msg2 = new MethodCallMessageWrapper((IMethodCallMessage)msg);
            var methodInfo = (MethodInfo)msg2.MethodBase;

            if (AlnotorInteropStatics.Instance.DetailedLog)
                Log.Write("InternalProxy.Invoke: " + msg2.MethodName);

            return new ReturnMessage(_proxy.InvokeMemberEx(false, msg2.MethodName,
                 InvokeBindingFlags,
                 null,
                 GetTransparentProxy(),
                 msg2.Args,
                 null, null, null), msg2.Args, msg2.Args.Length, msg2.LogicalCallContext, (IMethodCallMessage)msg2);
        }
        
        /// <summary>
        /// Only adds logging around the base answer on whether this proxy supports the interface.
        /// </summary>
        public override IntPtr SupportsInterface(ref Guid iid)
        {
            IntPtr res = base.SupportsInterface(ref iid);

            if (AlnotorInteropStatics.Instance.DetailedLog)
                Log.Write("InternalProxy.SupportsInterface: " + iid.ToString() + " = " + res.ToString());
            return res;            
        }
        /// <summary>
        /// Returns a COM pointer for iid obtained through this proxy's IUnknown; both failure paths
        /// throw, and Proxy.GetInterface turns the exception into NotHandled.
        /// </summary>
        public IntPtr QueryInterfaceEx(ref Guid iid)
        {                        
            IntPtr val = IntPtr.Zero;
            IntPtr pUnk = GetCOMIUnknown(false);

            if (pUnk == IntPtr.Zero)
                throw new Exception("Невозможно получить IUnknown у объекта.");

            SetCOMIUnknown(pUnk);
            // Marshal.QueryInterface returns an HRESULT, so any non-zero value is treated as
            // failure; on success val holds an AddRef'd pointer that the caller owns.
            if (Marshal.QueryInterface(pUnk, ref iid, out val) != 0)
                throw new Exception("Интерфейс не поддерживется.");

            return val;
        }
    }

    /// <summary>
    /// COM-visible wrapper around one .NET object. Reflection and ILanguageExtender calls go to the
    /// type info for the wrapped object's runtime type, and ICustomQueryInterface steers which
    /// interfaces the wrapper answers itself.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]    
    [Guid("0DC709A7-C8D0-41CC-9E7E-F402A2DDF7DB")]
    public class Proxy : ILanguageExtender, IReflect, ICustomQueryInterface
    {
        /// <summary>
        /// Created by the first GetInterface call that must query the wrapped object's own
        /// interfaces, then reused for later ones.
        /// </summary>
        InternalProxy intProxyObject;

        /// <summary>
        /// The constructor rejects null; the protected setter lets a subclass replace the wrapped
        /// object.
        /// </summary>
        object obj;

        public Proxy(object obj)
        {
            if(obj == null)
                throw new ArgumentNullException("obj");

            this.obj = obj;
        }
        public object Object { get { return obj; } protected set { obj = value; } }


        /// <summary>
        /// Hides object.GetType with new, so only calls through a Proxy-typed reference get the
        /// wrapped object's type; GetProxyType and UnderlyingSystemType depend on this, while a
        /// call through an object reference still returns Proxy.
        /// </summary>
        public new Type GetType()
        {
            return obj.GetType();
        }

        ProxyTypeInfo GetProxyType() 
        {
            return ReflectionAliases.GetProxyType(GetType());
        }

        /// <summary>
        /// Null until GetInterface has created the InternalProxy.
        /// </summary>
        public object GetTransparentObject()
        {
            if (intProxyObject == null)
                return null;

            return intProxyObject.GetTransparentProxy();
        }

        /// <summary>
        /// IInitDone and ILanguageExtender come from this Proxy; IDispatch, and every other id when
        /// the wrapped object cannot be proxied, is left to the runtime; remaining ids are queried
        /// on the wrapped object through an InternalProxy.
        /// </summary>
        [System.Security.SecurityCritical]
        public CustomQueryInterfaceResult GetInterface(ref Guid iid, out IntPtr ppv)
        {
            ppv = IntPtr.Zero;
            try
            {
                if (AlnotorInteropStatics.Instance.DetailedLog)
                    Log.Write("Proxy.GetInterface: " + iid);

                if (iid.CompareTo(typeof(IInitDone).GUID) == 0)
                {
                    // CustomQueryInterfaceMode.Ignore stops the runtime from calling GetInterface
                    // again for this request, which would otherwise recurse.
                    ppv = Marshal.GetComInterfaceForObject(this, typeof(IInitDone), CustomQueryInterfaceMode.Ignore);
                    return CustomQueryInterfaceResult.Handled;
                }                
                else if (iid.CompareTo(typeof(ILanguageExtender).GUID) == 0)
                {
                    ppv = Marshal.GetComInterfaceForObject(this, typeof(ILanguageExtender), CustomQueryInterfaceMode.Ignore);
                    return CustomQueryInterfaceResult.Handled;
                }
                else if (IsUsingIDispatchProxy(ref iid))
                {                    
                    // NotHandled lets the runtime answer from Proxy's own COM-callable wrapper.
                    return CustomQueryInterfaceResult.NotHandled;
                }                
                else
                {
                    // Any failure here, including the throws in QueryInterfaceEx, ends in the
                    // catch below and yields NotHandled with ppv still zero.
                    if (intProxyObject == null)
                        intProxyObject = new InternalProxy(this);

                    ppv = intProxyObject.QueryInterfaceEx(ref iid);
                    if (ppv == IntPtr.Zero)
                        return CustomQueryInterfaceResult.NotHandled;
                    else
                        return CustomQueryInterfaceResult.Handled;
                }
            }
            catch (Exception)
            {                
                return CustomQueryInterfaceResult.NotHandled;
            }
        }

        /// <summary>
        /// Returns false only for a non-IDispatch id on a MarshalByRefObject or interface-typed
        /// object, the cases InternalProxy can serve; a List&lt;int&gt; wrapped here gets true for
        /// every id.
        /// </summary>
        bool IsUsingIDispatchProxy(ref Guid iid)
        {
            if (iid.CompareTo(typeof(IDispatch).GUID) == 0)
                return true;            

            if (obj is MarshalByRefObject || obj.GetType().IsInterface)
                return false;
            return true;
        }

       

        #region IReflect Members
        

        /// <summary>
        /// The IReflect members below all forward to the wrapped type's ProxyTypeInfo. Name-based
        /// property and member lookups, property listing and invocation add BindingFlags.NonPublic;
        /// field and method lookups use the flags as given.
        /// </summary>
        public PropertyInfo GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers)
        {
            return GetProxyType().GetProperty(name, bindingAttr, binder, returnType, types, modifiers);
        }
        PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr)
        {
            return ((IReflect)GetProxyType()).GetProperty(name, bindingAttr | BindingFlags.NonPublic);
        }


        public FieldInfo[] GetFields(BindingFlags bindingAttr)
        {            
            return GetProxyType().GetFields(bindingAttr);
        }



        public FieldInfo GetField(string name, BindingFlags bindingAttr)
        {
            return GetProxyType().GetField(name, bindingAttr);
        }



        public MemberInfo[] GetMembers(BindingFlags bindingAttr)
        {
            return GetProxyType().GetMembers(bindingAttr);
        }



        /// <summary>
        /// usingIDispatch is passed through unchanged; InternalProxy calls with false and its
        /// transparent proxy as target.
        /// </summary>
        public virtual object InvokeMemberEx(bool usingIDispatch, string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] namedParameters)
        {
            return GetProxyType().InvokeMemberEx(usingIDispatch, name, invokeAttr | BindingFlags.NonPublic, binder, target, args, modifiers, culture, namedParameters);
        }

        /// <summary>
        /// Same as InvokeMemberEx without the mode flag, with NonPublic also added.
        /// </summary>
        public virtual object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] namedParameters)
        {
            return GetProxyType().InvokeMember(name, invokeAttr | BindingFlags.NonPublic, binder, target, args, modifiers, culture, namedParameters);
        }

        public PropertyInfo[] GetProperties(BindingFlags bindingAttr)
        {
            return GetProxyType().GetProperties(bindingAttr | BindingFlags.NonPublic);
        }

        public MethodInfo GetMethod(string name, BindingFlags bindingAttr)
        {
            return GetProxyType().GetMethod(name, bindingAttr);
        }
        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers)
        {
            return ((IReflect)GetProxyType()).GetMethod(name, bindingAttr, binder, types, modifiers);
        }

        public MethodInfo[] GetMethods(BindingFlags bindingAttr)
        {
            return GetProxyType().GetMethods(bindingAttr);
        }



        public MemberInfo[] GetMember(string name, BindingFlags bindingAttr)
        {
            return GetProxyType().GetMember(name, bindingAttr | BindingFlags.NonPublic);
        }

        #endregion

        #region ILanguageExtender Members

        /// <summary>
        /// Returns the wrapped object's type through the hiding GetType; Browsable(false) keeps it
        /// out of property browsers.
        /// </summary>
        [Browsable(false)]
        public Type UnderlyingSystemType
        {
            get 
            { 
                return GetType(); 
            }
        }

        /// <summary>
        /// RegisterExtensionAs goes through this virtual, so a subclass can register under a
        /// different name than the one the type info supplies.
        /// </summary>
        protected virtual void RegisterExtensionInternal(ref string bstrExtensionName)
        {
            GetProxyType().RegisterExtensionAs(ref bstrExtensionName);
        }

        public void RegisterExtensionAs(ref string bstrExtensionName)
        {
            RegisterExtensionInternal(ref bstrExtensionName);
        }

        /// <summary>
        /// The ILanguageExtender members below forward by property or method number to the type
        /// info; those that read, write or call also pass this Proxy as the instance.
        /// </summary>
        public void GetNProps(ref int plProps)
        {
            GetProxyType().GetNProps(ref plProps);
        }

        public void FindProp(string bstrPropName, ref int plPropNum)
        {
            GetProxyType().FindProp(bstrPropName, ref plPropNum);
        }

        public void GetPropName(int lPropNum, int lPropAlias, ref string pbstrPropName)
        {
            GetProxyType().GetPropName(lPropNum, lPropAlias, ref pbstrPropName);
        }

        public void GetPropVal(int lPropNum, ref object pvarPropVal)
        {                        
            GetProxyType().GetPropVal(this, lPropNum, ref pvarPropVal);
        }

        public void SetPropVal(int lPropNum, ref object varPropVal)
        {                        
            GetProxyType().SetPropVal(this, lPropNum, ref varPropVal);
        }

        public void IsPropReadable(int lPropNum, ref bool pboolPropRead)
        {
            GetProxyType().IsPropReadable(lPropNum, ref pboolPropRead);
        }

        public void IsPropWritable(int lPropNum, ref bool pboolPropWrite)
        {
            GetProxyType().IsPropWritable(lPropNum, ref pboolPropWrite);
        }

        public void GetNMethods(ref int plMethods)
        {
            GetProxyType().GetNMethods(ref plMethods);
        }

        public void FindMethod(string bstrMethodName, ref int plMethodNum)
        {
            GetProxyType().FindMethod(bstrMethodName, ref plMethodNum);
        }

        public void GetMethodName(int lMethodNum, int lMethodAlias, ref string pbstrMethodName)
        {
            GetProxyType().GetMethodName(lMethodNum, lMethodAlias, ref pbstrMethodName);
        }

        public void GetNParams(int lMethodNum, ref int plParams)
        {
            GetProxyType().GetNParams(lMethodNum, ref plParams);
        }

        public void GetParamDefValue(int lMethodNum, int lParamNum, ref object pvarParamDefValue)
        {
            GetProxyType().GetParamDefValue(lMethodNum, lParamNum, ref pvarParamDefValue);
        }

        public void HasRetVal(int lMethodNum, ref bool pboolRetValue)
        {
            GetProxyType().HasRetVal(lMethodNum, ref pboolRetValue);
        }

        /// <summary>
        /// paParams is passed by reference, so the type info can write by-reference results into
        /// the array or replace it.
        /// </summary>
        public void CallAsProc(int lMethodNum, ref Array paParams)
        {
            GetProxyType().CallAsProc(this, lMethodNum, ref paParams);
        }

        public void CallAsFunc(int lMethodNum, ref object pvarRetValue, ref Array paParam)
        {
            GetProxyType().CallAsFunc(this, lMethodNum, ref pvarRetValue, ref paParam);
        }

        #endregion
    }

    /// <summary>
    /// IEnumVARIANT over any IEnumerable, giving COM for-each access to a .NET collection; the
    /// source is kept so Clone can start a fresh enumeration.
    /// </summary>
    class ProxyEnumVariant:IEnumVARIANT
    {
        const int S_OK = 0;
        const int S_FALSE = 1;

        System.Collections.IEnumerable enumerable;
        System.Collections.IEnumerator enumerator;

        public ProxyEnumVariant(System.Collections.IEnumerable enumerable)
        {
            this.enumerable = enumerable;
            enumerator = enumerable.GetEnumerator();
        }

        /// <summary>
        /// The clone starts at the beginning of the sequence; the current position is not copied.
        /// </summary>
        public IEnumVARIANT Clone()
        {
            return new ProxyEnumVariant(enumerable);
        }

        /// <summary>
        /// Delegates to the enumerator's Reset and reports S_OK whenever that call returns.
        /// </summary>
        public int Reset()
        {
            enumerator.Reset();
            return S_OK;
        }

        /// <summary>
        /// Returns S_FALSE as soon as the sequence ends early, e.g. Skip(5) with three items left,
        /// and S_OK for a celt of zero or less.
        /// </summary>
        public int Skip(int celt)
        {
            for(;celt > 0;celt--)
            {
                if (!enumerator.MoveNext())
                    return S_FALSE;
            }
            return S_OK;
        }

        /// <summary>
        /// Only celt 1 yields an item, stored in rgVar[0] as the enumerator gives it; any other
        /// celt, or an exhausted sequence, returns S_FALSE without touching pceltFetched.
        /// </summary>
        public int Next(int celt, object[] rgVar, IntPtr pceltFetched)
        {
            if (celt == 1 && enumerator.MoveNext())
            {
                rgVar[0] = enumerator.Current;
                // The caller may pass a null pointer when it does not want the count, so the count
                // is written only when a pointer is given.
                if (pceltFetched != IntPtr.Zero)
                    Marshal.WriteInt32(pceltFetched, 1);
                return S_OK;
            }
            return S_FALSE;
        }
    }

    /// <summary>
    /// MethodInfo that shows a real method under another name and declaring type; signature, return
    /// type and attributes come from the real method, while Invoke converts values across the COM
    /// boundary.
    /// </summary>
    [ComVisible(false)]
    class ProxyMethodInfo:MethodInfo
    {
        MethodInfo realMethod;
        Type declaringType;
        string name;

        public ProxyMethodInfo(Type declaringType, string name, MethodInfo realMethod)
        {
            this.name = name;
            this.realMethod = realMethod;
            this.declaringType = declaringType;
        }
       
        public override Type DeclaringType
        {
            get { return declaringType; }
        }

        public override Type ReflectedType
        {
            get { return declaringType; }
        }

        public override MethodInfo GetBaseDefinition()
        {
            return null;
        }

        public override Type ReturnType
        {
            get { return realMethod.ReturnType; }
        }

        /// <summary>
        /// For an int method shown as Sum this gives "System.Int32 Sum(...)"; a void method reports
        /// typeof(void), so "System.Void" appears and the second branch runs only for a null return
        /// type.
        /// </summary>
        public override string ToString()
        {
            if (ReturnType != null)
                return ReturnType.ToString() + " " + Name + "(...)";
            else
                return "void " + Name + "(...)";
        }

        public override ICustomAttributeProvider ReturnTypeCustomAttributes
        {
            get { return realMethod.ReturnTypeCustomAttributes; }
        }

        public override ParameterInfo[] GetParameters()
        {
            return realMethod.GetParameters();
        }

        public override MethodAttributes Attributes
        {
            get { return realMethod.Attributes; }
        }

        public override CallingConventions CallingConvention
        {
            get { return realMethod.CallingConvention; }
        }

        public override string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Target and arguments are unpacked before the real call and the result is packed in
        /// IDispatch mode; because parameters.Unpack() builds a new array, values the real method
        /// writes to ref or out parameters stay in that copy.
        /// </summary>
        public override object Invoke(object obj, BindingFlags invokeAttr, Binder binder, object[] parameters, System.Globalization.CultureInfo culture)
        {
            return realMethod.Invoke(obj.Unpack(), invokeAttr, binder, parameters.Unpack(), culture).Pack();            
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            return realMethod.GetCustomAttributes(inherit);
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return realMethod.GetCustomAttributes(attributeType, inherit);
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            return realMethod.IsDefined(attributeType, inherit);
        }

        /// <summary>
        /// Reports CodeTypeMask rather than the real method's implementation flags.
        /// </summary>
        public override MethodImplAttributes GetMethodImplementationFlags()
        {
            return MethodImplAttributes.CodeTypeMask;
        }

        /// <summary>
        /// A default handle is returned, not the real method's handle.
        /// </summary>
        public override RuntimeMethodHandle MethodHandle
        {
            get { return new RuntimeMethodHandle(); }
        }
    }

    /// <summary>
    /// PropertyInfo counterpart of ProxyMethodInfo: a renamed view whose getters pack the value and
    /// whose setters unpack the target and value, with index arguments passed unchanged.
    /// </summary>
    [ComVisible(false)]
    class ProxyPropertyInfo:PropertyInfo
    {
        PropertyInfo realProperty;
        Type declaringType;
        string name;

        public ProxyPropertyInfo(Type declaringType, string name, PropertyInfo realProperty)
        {
            this.name = name;
            this.realProperty = realProperty;
            this.declaringType = declaringType;
        }

        public override Type DeclaringType
        {
            get { return declaringType; }
        }

        public override Type ReflectedType
        {
            get { return declaringType; }
        }

        public override string Name
        {
            get { return name; }
        }

        public override object[] GetCustomAttributes(bool inherit)
        {
            return realProperty.GetCustomAttributes(inherit);
        }

        public override object[] GetCustomAttributes(Type attributeType, bool inherit)
        {
            return realProperty.GetCustomAttributes(attributeType, inherit);
        }

        public override bool IsDefined(Type attributeType, bool inherit)
        {
            return realProperty.IsDefined(attributeType, inherit);
        }

        public override PropertyAttributes Attributes
        {
            get { return realProperty.Attributes; }
        }

        public override Type PropertyType
        {
            get { return realProperty.PropertyType; }
        }

        public override bool CanRead
        {
            get { return realProperty.CanRead; }
        }

        public override bool CanWrite
        {
            get { return realProperty.CanWrite; }
        }

        public override MethodInfo[] GetAccessors(bool nonPublic)
        {
            return realProperty.GetAccessors(nonPublic);
        }

        public override MethodInfo GetGetMethod(bool nonPublic)
        {
            return realProperty.GetGetMethod(nonPublic);
        }

        public override MethodInfo GetSetMethod(bool nonPublic)
        {
            return realProperty.GetSetMethod(nonPublic);
        }

        public override ParameterInfo[] GetIndexParameters()
        {
            return realProperty.GetIndexParameters();
        }

        public override object GetValue(object obj, object[] index)
        {
            // The target is unpacked so a Proxy can stand in for the object, and the value read is
            // packed, e.g. a decimal becomes a double and a plain object becomes a Proxy.
            return realProperty.GetValue(obj.Unpack(), index).Pack();
        }

        public override object GetValue(object obj, BindingFlags invokeAttr,Binder binder, object[] index, System.Globalization.CultureInfo culture)
        {
            return realProperty.GetValue(obj.Unpack(), invokeAttr, binder, index, culture).Pack();
        }

        public override MemberTypes MemberType
        {
            get { return realProperty.MemberType; }
        }

        /// <summary>
        /// The value is unpacked first, so a Proxy or an array of Proxy wrappers is replaced by the
        /// underlying objects, and DBNull becomes null, before assignment.
        /// </summary>
        public override void SetValue(object obj, object value, object[] index)
        {
            realProperty.SetValue(obj.Unpack(), value.Unpack(), index);
        }

        public override void SetValue(object obj, object value,BindingFlags invokeAttr, Binder binder, object[] index, System.Globalization.CultureInfo culture)
        {
            realProperty.SetValue(obj.Unpack(), value.Unpack(), invokeAttr, binder, index, culture);
        }
    }
}
