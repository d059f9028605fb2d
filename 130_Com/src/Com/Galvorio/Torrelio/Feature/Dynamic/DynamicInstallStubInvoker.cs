/*
 * Gives Java IDynamicInstall$Stub objects that have no managed subclass a concrete managed type,
 * since DynamicInstallStub itself is abstract and cannot be instantiated; Install then calls
 * straight into the object's Java implementation.
 */
using System;
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Com.Galvorio.Torrelio.Feature.Dynamic;

namespace Com.Galvorio.Torrelio.Feature.Dynamic
{
    [global::Android.Runtime.Register ("com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Stub", DoNotGenerateAcw=true)]
    internal class DynamicInstallStubInvoker : DynamicInstallStub {
        /// <summary>
        /// The only constructor wraps an existing Java object, so this type never creates a Java
        /// instance of its own.
        /// </summary>
        public DynamicInstallStubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

        /// <summary>
        /// Keyed to the same Java class as DynamicInstallStub but typed as this class, so
        /// ManagedPeerType reports the invoker.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/feature/dynamic/IDynamicInstall$Stub", typeof (DynamicInstallStubInvoker));

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.feature.dynamic']/interface[@name='IDynamicInstall']/method[@name='install' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper'] and parameter[2][@type='android.os.Bundle']]"
        [global::Android.Runtime.Register ("install", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Landroid/os/Bundle;)Landroid/os/Bundle;", "GetInstall_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Landroid_os_Bundle_Handler")]
        public override unsafe global::Android.OS.Bundle? Install (global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0, global::Android.OS.Bundle? p1)
        {
            const string __id = "install.(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Landroid/os/Bundle;)Landroid/os/Bundle;";

            try {
                var __p0 = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                var __p1 = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                var __args = stackalloc JniArgumentValue [2];
                __args [0] = __p0;
                __args [1] = __p1;
                // Install is abstract in the managed base, with no base body to fall back on, so
                // the call always dispatches virtually and the Java object's own install runs.
                var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps both arguments alive until Java has finished reading their handles.
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
            }
        }

    }
}
