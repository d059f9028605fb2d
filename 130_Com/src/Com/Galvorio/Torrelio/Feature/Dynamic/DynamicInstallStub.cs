/*
 * Binds the Java class IDynamicInstall$Stub and its nested Proxy, so that managed code can
 * implement the interface as an Android Binder or reach a remote one through a proxy object.
 * DynamicInstallStub derives from Binder and leaves Install abstract. Java callbacks for install,
 * onTransact and asBinder arrive through static n_ methods and reach the C# overrides. Its static
 * members AsInterface, DefaultImpl and SetDefaultImpl call the matching Java statics through
 * _members.StaticMethods. Proxy is a plain Java.Lang.Object that forwards its constructor, methods
 * and fields to Java through its own _members table, so lookups in one class never resolve against
 * the other's Java class.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Com.Galvorio.Torrelio.Feature.Dynamic;

namespace Com.Galvorio.Torrelio.Feature.Dynamic
{
    [global::Android.Runtime.Register("com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Stub", DoNotGenerateAcw = true)]
    public abstract class DynamicInstallStub : global::Android.OS.Binder,
        global::Android.OS.IInterface,
        global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall
    {

        /// <summary>
        /// Mirrors the Java constant a, which holds the fully qualified interface name. As a C#
        /// const, its value is copied into calling assemblies at build time, so it must be kept
        /// equal to the Java value by hand.
        /// </summary>
        [global::Android.Runtime.Register("a")]
        public const string A = "com.galvorio.torrelio.feature.dynamic.IDynamicInstall";

        /// <summary>
        /// Mirrors the Java constant b under the same const rule; the value is used as it stands.
        /// </summary>
        [global::Android.Runtime.Register("b")]
        public const int B = 1;

        /// <summary>
        /// Hides the Binder class_ref with the handle of IDynamicInstall$Stub from _members.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// This table belongs only to IDynamicInstall$Stub; Proxy and DynamicInstallStubInvoker
        /// each build their own.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Stub", typeof (DynamicInstallStub));

        /// <summary>
        /// Points base-class member lookups at the Stub table instead of Binder's.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Marks IDynamicInstall$Stub as the Java class this binding declares, for the runtime's
        /// dispatch choice.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Reports typeof(DynamicInstallStub), the managed type passed to _members.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps an existing Java Stub without creating one; DynamicInstallStubInvoker chains to
        /// this constructor.
        /// </summary>
        protected DynamicInstallStub(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe DynamicInstallStub() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when the Java side already built the object and is only attaching this
            // peer.
            if (Handle != IntPtr.Zero)
                return;

            try
            {
                // The concrete subclass from GetType() decides which Java class gets instantiated,
                // which matters because this type is abstract. The handle is set before
                // FinishCreateInstance runs the Java ()V constructor on it.
                var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Caches the asBinder callback delegate after first use.
        /// </summary>
        static Delegate? cb_asBinder;
#pragma warning disable 0169
        static Delegate GetAsBinderHandler()
        {
            if (cb_asBinder == null)
                cb_asBinder = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_AsBinder);
            return cb_asBinder;
        }

        /// <summary>
        /// Wraps the caller's handle without owning it and returns a new local reference, or a Java
        /// null, for the result.
        /// </summary>
        static IntPtr n_AsBinder(IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle(__this.AsBinder());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall']/method[@name='asBinder' and count(parameter)=0]"
        [global::Android.Runtime.Register("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
        public virtual unsafe global::Android.OS.IBinder? AsBinder()
        {
            const string __id = "asBinder.()Landroid/os/IBinder;";

            try
            {
                // Dispatches through Java, so the Binder's Java asBinder implementation produces
                // the result.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Each read calls the Java static getDefaultImpl again; nothing is cached on the managed
        /// side, and a Java null comes back as null.
        /// </summary>
        public static unsafe global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall? DefaultImpl
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub']/method[@name='getDefaultImpl' and count(parameter)=0]"
            [global::Android.Runtime.Register("getDefaultImpl", "()Lcom/galvorio/torrelio/feature/dynamic/IDynamicInstall;", "")]
            get
            {
                const string __id = "getDefaultImpl.()Lcom/galvorio/torrelio/feature/dynamic/IDynamicInstall;";
                try
                {
                    // Static call, so there is no instance and no argument array.
                    var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                    return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub']/method[@name='asInterface' and count(parameter)=1 and parameter[1][@type='android.os.IBinder']]"
        [global::Android.Runtime.Register("asInterface", "(Landroid/os/IBinder;)Lcom/galvorio/torrelio/feature/dynamic/IDynamicInstall;", "")]
        public static unsafe global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall? AsInterface(global::Android.OS.IBinder? p0)
        {
            // Hands the binder to the Java static asInterface, and the Java code alone decides
            // which implementation comes back. A null binder is sent as a Java null, and the
            // result is wrapped as IDynamicInstall after taking over its local reference.
            const string __id = "asInterface.(Landroid/os/IBinder;)Lcom/galvorio/torrelio/feature/dynamic/IDynamicInstall;";
            try
            {
                var __p0 = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = __p0;
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the binder wrapper alive until Java has finished with its handle.
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Caches the onTransact callback delegate, which is built by the handler named in
        /// OnTransact's Register attribute.
        /// </summary>
        static Delegate? cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
        static Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler()
        {
            if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I == null)
                cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPILLI_Z)n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
            return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
        }

        /// <summary>
        /// Java calls this when a transaction reaches the Binder. The two ints arrive by value, the
        /// parcels are wrapped without ownership, and the bool goes back unchanged with no handle
        /// conversion.
        /// </summary>
        static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I(IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, int p3)
        {
            global::Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            global::Android.OS.Parcel? p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel>(native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            global::Android.OS.Parcel? p2 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel>(native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            bool __ret = __this.OnTransact(p0, p1, p2, p3);
            return __ret;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub']/method[@name='onTransact' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='android.os.Parcel'] and parameter[3][@type='android.os.Parcel'] and parameter[4][@type='int']]"
        [global::Android.Runtime.Register("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
        public virtual unsafe bool OnTransact(int p0, global::Android.OS.Parcel? p1, global::Android.OS.Parcel? p2, int p3)
        {
            // Forwards onTransact to Java with the transaction code, the two parcels and the final
            // int, in the order the signature (ILandroid/os/Parcel;Landroid/os/Parcel;I)Z
            // requires.
            const string __id = "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z";

            try
            {
                // Ints go into JniArgumentValue directly; only the parcels need a null check.
                var __p0 = new JniArgumentValue(p0);
                var __p1 = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                var __p2 = new JniArgumentValue((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p2).Handle);
                var __p3 = new JniArgumentValue(p3);
                var __args = stackalloc JniArgumentValue[4];
                __args[0] = __p0;
                __args[1] = __p1;
                __args[2] = __p2;
                __args[3] = __p3;
                // The boolean result is returned as it is, so there is no handle to take over or
                // free.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
            }
            finally
            {
                // Only the Parcel arguments hold handles that have to stay valid; the int
                // arguments are plain values.
                GC.KeepAlive(p1);
                GC.KeepAlive(p2);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub']/method[@name='setDefaultImpl' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IDynamicInstall']]"
        [global::Android.Runtime.Register("setDefaultImpl", "(Lcom/galvorio/torrelio/feature/dynamic/IDynamicInstall;)Z", "")]
        public static unsafe bool SetDefaultImpl(global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall? p0)
        {
            // Passes the implementation to the Java static setDefaultImpl, a null one as a Java
            // null, and returns the Java boolean unchanged.
            const string __id = "setDefaultImpl.(Lcom/galvorio/torrelio/feature/dynamic/IDynamicInstall;)Z";
            try
            {
                var __p0 = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = __p0;
                var __rm = _members.StaticMethods.InvokeBooleanMethod(__id, __args);
                return __rm;
            }
            finally
            {
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Caches the install callback delegate for this class.
        /// </summary>
        static Delegate? cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_;
#pragma warning disable 0169
        static Delegate GetInstall_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_Handler()
        {
            if (cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_ == null)
                cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L)n_Install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_);
            return cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_;
        }

        /// <summary>
        /// Because Install is abstract here, this callback always lands in a subclass override: a
        /// managed implementation or DynamicInstallStubInvoker.
        /// </summary>
        static IntPtr n_Install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            global::Android.OS.Bundle? p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle>(native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            global::Android.OS.Bundle? __ret = __this.Install(p0, p1);
            return JNIEnv.ToLocalJniHandle(__ret);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall']/method[@name='install' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper'] and parameter[2][@type='android.os.Bundle']]"
        [global::Android.Runtime.Register("install", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Landroid/os/Bundle;)Landroid/os/Bundle;", "GetInstall_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_Handler")]
        public abstract global::Android.OS.Bundle? Install(global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0, global::Android.OS.Bundle? p1);

        /// <summary>
        /// Registered as IDynamicInstall$Stub$Proxy. It derives from Java.Lang.Object rather than
        /// Binder and holds the remote binder in the Java field a.
        /// </summary>
        [global::Android.Runtime.Register("com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Stub$Proxy", DoNotGenerateAcw = true)]
        public class Proxy : global::Java.Lang.Object,
        global::Android.OS.IInterface,
        global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall
        {
            /// <summary>
            /// Virtual, and tied through its Register attribute to
            /// GetGetInterfaceDescriptorHandler, so an override can answer getInterfaceDescriptor
            /// calls from Java.
            /// </summary>
            public virtual unsafe string? InterfaceDescriptor
            {
                // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub']/method[@name='getInterfaceDescriptor' and count(parameter)=0]"
                [global::Android.Runtime.Register("getInterfaceDescriptor", "()Ljava/lang/String;", "GetGetInterfaceDescriptorHandler")]
                get
                {
                    const string __id = "getInterfaceDescriptor.()Ljava/lang/String;";

                    try
                    {
                        var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                        // JNIEnv.GetString copies the Java string into a managed string and, with
                        // TransferLocalRef, releases the local reference.
                        return global::Android.Runtime.JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                    }
                    finally
                    {
                    }
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub.Proxy']/field[@name='sDefaultImpl' and @type='com.galvorio.torrelio.feature.dynamic.IDynamicInstall']"
            [global::Android.Runtime.Register("sDefaultImpl")]
            public static global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall? SDefaultImpl
            {
                get
                {
                    // Field key in the form "name.typeSignature"; get and set must use the same
                    // string.
                    const string __id = "sDefaultImpl.Lcom/galvorio/torrelio/feature/dynamic/IDynamicInstall;";

                    // The Java static field is read on every access and is never cached here.
                    var __v = _members.StaticFields.GetObjectValue(__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall>(__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    const string __id = "sDefaultImpl.Lcom/galvorio/torrelio/feature/dynamic/IDynamicInstall;";

                    // The setter makes a local reference only to pass the value across. The
                    // finally deletes it even if SetValue throws, while the Java field keeps its
                    // own reference to the object.
                    var __v = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.StaticFields.SetValue(__id, new JniObjectReference(__v));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(__v);
                    }
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub.Proxy']/field[@name='a' and @type='android.os.IBinder']"
            [global::Android.Runtime.Register("a")]
            public global::Android.OS.IBinder? A
            {
                get
                {
                    const string __id = "a.Landroid/os/IBinder;";

                    // Reads the instance field a of this proxy's Java object each time.
                    var __v = _members.InstanceFields.GetObjectValue(__id, this);
                    return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder>(__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    const string __id = "a.Landroid/os/IBinder;";

                    // Same pattern as the static setter: a temporary local reference, released in
                    // finally.
                    var __v = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue(__id, this, new JniObjectReference(__v));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(__v);
                    }
                }
            }

            /// <summary>
            /// Proxy's own table, keyed to IDynamicInstall$Stub$Proxy, so its members never resolve
            /// against the Stub class.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Stub$Proxy", typeof(Proxy));

            /// <summary>
            /// Class handle of IDynamicInstall$Stub$Proxy; ThresholdClass returns the same value.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get
                {
                    return _members;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType
            {
                get
                {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Wraps an existing Java Proxy without creating a new one.
            /// </summary>
            protected Proxy(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub.Proxy']/constructor[@name='IDynamicInstall.Stub.Proxy' and count(parameter)=1 and parameter[1][@type='android.os.IBinder']]"
            [global::Android.Runtime.Register(".ctor", "(Landroid/os/IBinder;)V", "")]
            public unsafe Proxy(global::Android.OS.IBinder? p0) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The handle is already set when Java created the object first, so nothing more is
                // built.
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    // A null binder is sent as a Java null.
                    var __p0 = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                    var __args = stackalloc JniArgumentValue[1];
                    __args[0] = __p0;
                    // The same argument array goes to both steps: StartCreateInstance picks the
                    // class from GetType(), and FinishCreateInstance runs the
                    // (Landroid/os/IBinder;)V constructor with the binder.
                    var __r = _members.InstanceMethods.StartCreateInstance("(Landroid/os/IBinder;)V", GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(Landroid/os/IBinder;)V", this, __args);
                }
                finally
                {
                    // Keeps the binder wrapper alive until the Java constructor has returned.
                    GC.KeepAlive(p0);
                }
            }

            static Delegate? cb_getInterfaceDescriptor;
#pragma warning disable 0169
            static Delegate GetGetInterfaceDescriptorHandler()
            {
                if (cb_getInterfaceDescriptor == null)
                    cb_getInterfaceDescriptor = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetInterfaceDescriptor);
                return cb_getInterfaceDescriptor;
            }

            /// <summary>
            /// NewString builds a new Java string from the managed getter's result for Java to
            /// receive.
            /// </summary>
            static IntPtr n_GetInterfaceDescriptor(IntPtr jnienv, IntPtr native__this)
            {
                var __this = global::Java.Lang.Object.GetObject<DynamicInstallStub.Proxy>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.NewString(__this.InterfaceDescriptor);
            }
#pragma warning restore 0169

            static Delegate? cb_asBinder;
#pragma warning disable 0169
            static Delegate GetAsBinderHandler()
            {
                if (cb_asBinder == null)
                    cb_asBinder = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_AsBinder);
                return cb_asBinder;
            }

            /// <summary>
            /// Lets a managed override of AsBinder answer Java calls.
            /// </summary>
            static IntPtr n_AsBinder(IntPtr jnienv, IntPtr native__this)
            {
                global::Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub.Proxy __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub.Proxy>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                return JNIEnv.ToLocalJniHandle(__this.AsBinder());
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub.Proxy']/method[@name='asBinder' and count(parameter)=0]"
            [global::Android.Runtime.Register("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
            public virtual unsafe global::Android.OS.IBinder? AsBinder()
            {
                const string __id = "asBinder.()Landroid/os/IBinder;";

                try
                {
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            static Delegate? cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_;
#pragma warning disable 0169
            static Delegate GetInstall_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_Handler()
            {
                if (cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_ == null)
                    cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLL_L)n_Install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_);
                return cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_;
            }

            static IntPtr n_Install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
            {
                // Wraps the this-handle and both arguments without taking ownership, then hands
                // Java a new local reference to the result.
                global::Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub.Proxy __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallStub.Proxy>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper>(native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                global::Android.OS.Bundle? p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle>(native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
                global::Android.OS.Bundle? __ret = __this.Install(p0, p1);
                return JNIEnv.ToLocalJniHandle(__ret);
            }
#pragma warning restore 0169

            // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall.Stub.Proxy']/method[@name='install' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper'] and parameter[2][@type='android.os.Bundle']]"
            [global::Android.Runtime.Register("install", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Landroid/os/Bundle;)Landroid/os/Bundle;", "GetInstall_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_Handler")]
            public virtual unsafe global::Android.OS.Bundle? Install(global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0, global::Android.OS.Bundle? p1)
            {
                // Forwards install to the Java Proxy implementation with the wrapper and the
                // bundle, in signature order.
                const string __id = "install.(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Landroid/os/Bundle;)Landroid/os/Bundle;";

                try
                {
                    var __p0 = new JniArgumentValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
                    var __p1 = new JniArgumentValue((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object)p1).Handle);
                    var __args = stackalloc JniArgumentValue[2];
                    __args[0] = __p0;
                    __args[1] = __p1;
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Both arguments stay reachable until the Java call returns, so their handles
                    // in __args remain valid.
                    GC.KeepAlive (p0);
                    GC.KeepAlive (p1);
                }
            }

        }
    }
}
