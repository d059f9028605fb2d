/*
 * Wraps the Java class IDynamicInstall$Default as a managed peer, so that C# code can create and
 * call it and Java can call managed overrides of its two methods. Each outgoing call looks up the
 * Java method by a "name.signature" string in the shared static _members table, then turns the
 * returned JNI handle back into a managed object. Each incoming call starts at a static n_
 * callback, whose delegate is built on first use by the Get...Handler named in the method's
 * Register attribute. The callback then reaches the virtual C# method, so an override in a
 * subclass runs.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Com.Galvorio.Torrelio.Feature.Dynamic;

namespace Com.Galvorio.Torrelio.Feature.Dynamic
{
    [global::Android.Runtime.Register("com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Default", DoNotGenerateAcw = true)]
    public class DynamicInstallDefault :
        global::Java.Lang.Object,
        global::Android.OS.IInterface,
        global::Com.Galvorio.Torrelio.Feature.Dynamic.IDynamicInstall
    {
        /// <summary>
        /// Hides the base class_ref and returns the JNI class handle held by _members, which is the
        /// same handle ThresholdClass returns.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the Java.Lang.Object base this type's member table, so base-class lookups resolve
        /// against IDynamicInstall$Default instead of java.lang.Object.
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
        /// With ThresholdType, names the Java class and the managed type this binding declares; the
        /// runtime compares these with the real instance type when it chooses how to dispatch.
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
        /// ManagedPeerType is typeof(DynamicInstallDefault), as passed when _members is built.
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
        /// Wraps a Java object that already exists; transfer says whether the new peer takes over
        /// javaReference or leaves it with the caller.
        /// </summary>
        protected DynamicInstallDefault(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// A single table shared by every instance, keyed by JNI class name; it resolves and caches
        /// the method IDs that the __id strings below look up.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Default", typeof (DynamicInstallDefault));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall']/constructor[@name='IDynamicInstall.Default' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe DynamicInstallDefault () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If the handle is already set, the Java side built this object first and is only
            // attaching the managed peer; creating a second Java object here would leave one
            // without a peer.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // GetType() rather than typeof lets a managed subclass get a Java instance of its
                // own registered class. SetHandle has to run before FinishCreateInstance, because
                // that step passes this and needs a live handle to run the Java ()V constructor
                // on.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Caches the delegate for the asBinder callback; it stays null until Java first needs it
        /// and is reused afterwards.
        /// </summary>
        static Delegate? cb_asBinder;
#pragma warning disable 0169
        /// <summary>
        /// Reached only by the name "GetAsBinderHandler" in AsBinder's Register attribute, so
        /// nothing in C# calls it directly.
        /// </summary>
        static Delegate GetAsBinderHandler ()
        {
            if (cb_asBinder == null)
                cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
            return cb_asBinder;
        }

        static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer: the this-handle belongs to the calling JNI frame, so the lookup finds
            // or wraps the peer without taking ownership.
            DynamicInstallDefault __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // ToLocalJniHandle hands Java a new local reference to the result, and a null result
            // becomes a Java null.
            return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall']/method[@name='asBinder' and count(parameter)=0]"
        [global::Android.Runtime.Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
        public virtual unsafe global::Android.OS.IBinder? AsBinder ()
        {
            const string __id = "asBinder.()Landroid/os/IBinder;";

            try {
                // No arguments, so the argument pointer is null.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                // TransferLocalRef makes the wrapper take over the returned local reference so it
                // is not leaked; a zero handle gives null.
                return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        static Delegate? cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_;
#pragma warning disable 0169
        static Delegate GetInstall_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_Handler ()
        {
            if (cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_ == null)
                cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_);
            return cb_install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_;
        }

        static IntPtr n_Install_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            DynamicInstallDefault __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.DynamicInstallDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            // The ! only quiets nullable warnings; a Java null argument still arrives here as
            // null.
            global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (native_p0, JniHandleOwnership.DoNotTransfer)!;
            global::Android.OS.Bundle? p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p1, JniHandleOwnership.DoNotTransfer)!;
            // Virtual call, so a subclass override of Install receives the Java call.
            global::Android.OS.Bundle? __ret = __this.Install (p0, p1);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall']/method[@name='install' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper'] and parameter[2][@type='android.os.Bundle']]"
        [global::Android.Runtime.Register ("install", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Landroid/os/Bundle;)Landroid/os/Bundle;", "GetInstall_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_Handler")]
        public virtual unsafe global::Android.OS.Bundle? Install (global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0, global::Android.OS.Bundle? p1)
        {
            const string __id = "install.(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Landroid/os/Bundle;)Landroid/os/Bundle;";

            try {
                // A null argument is sent as IntPtr.Zero, which Java receives as null.
                var __p0 = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                var __p1 = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // Stack storage avoids a heap allocation; the slot order must match the signature,
                // IObjectWrapper first and Bundle second.
                var __args = stackalloc JniArgumentValue [2];
                __args [0] = __p0;
                __args [1] = __p1;
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps both arguments reachable until the Java call returns, so a finalizer
                // cannot release the handles copied into __args while Java is still using them.
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
            }
        }

    }
}
