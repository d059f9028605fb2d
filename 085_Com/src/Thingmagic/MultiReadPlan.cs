/*
 * Wraps the Java class com.thingmagic.MultiReadPlan as a managed ReadPlan built from an array of
 * other read plans, optionally with an integer weight. Both constructors follow the same steps.
 * They turn the managed array into a Java array and create the Java object through the shared
 * peer-member table with the matching constructor signature. Then they copy the Java array back
 * into the managed array and release the local reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic
{
    [global::Android.Runtime.Register ("com/thingmagic/MultiReadPlan", DoNotGenerateAcw=true)]
    public class MultiReadPlan : global::Com.Thingmagic.ReadPlan {

        /// <summary>
        /// JNI class handle for com/thingmagic/MultiReadPlan, taken from the peer-member table.
        /// </summary>
        internal new static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        
        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        
        [System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }
        /// <summary>
        /// Binds to an existing Java reference; transfer decides whether this peer owns the handle.
        /// </summary>
        protected MultiReadPlan(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
        }

        /// <summary>
        /// Lookup table of JNI class and constructor IDs that the properties and both constructors
        /// here rely on.
        /// </summary>
        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/MultiReadPlan", typeof (MultiReadPlan));

        [Register (".ctor", "([Lcom/thingmagic/ReadPlan;)V", "")]
        public unsafe 
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='MultiReadPlan']/constructor[@name='MultiReadPlan' and count(parameter)=1 and parameter[1][@type='com.thingmagic.ReadPlan[]']]"
		MultiReadPlan (global::Com.Thingmagic.ReadPlan[]? plans) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
            // With a handle already set, the Java object is in place, so the constructor does
            // nothing more.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_plans = JNIEnv.NewArray (plans);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_plans);
                // Creation is split in two: the Java object is made for this runtime type, its
                // local reference is handed to this peer, and only then does the constructor call
                // finish with the same signature and arguments.
                var __Value = _members.InstanceMethods.StartCreateInstance ("([Lcom/thingmagic/ReadPlan;)V", this.GetType (), __args);
                SetHandle (__Value.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("([Lcom/thingmagic/ReadPlan;)V", this, __args);
            } finally {
                // Elements the Java side may have changed are copied back into plans before the
                // local reference is freed; a null plans array skips both steps.
                if (plans != null) {
                    JNIEnv.CopyArray (native_plans, plans);
                    JNIEnv.DeleteLocalRef (native_plans);
                }

                global::System.GC.KeepAlive (plans);
            }
        }

        /// <summary>
        /// Same steps as the one-argument constructor, but the signature ends in I, so Java
        /// receives weight as an int next to the array.
        /// </summary>
        [Register (".ctor", "([Lcom/thingmagic/ReadPlan;I)V", "")]
        public unsafe 
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='MultiReadPlan']/constructor[@name='MultiReadPlan' and count(parameter)=2 and parameter[1][@type='com.thingmagic.ReadPlan[]'] and parameter[2][@type='int']]"
		MultiReadPlan (global::Com.Thingmagic.ReadPlan[]? plans, int weight) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_plans = JNIEnv.NewArray (plans);
            try {
                // Two argument slots, with the Java array first and the weight second, matching
                // the order in the signature string.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_plans);
                __args [1] = new JniArgumentValue (weight);
                var __Value = _members.InstanceMethods.StartCreateInstance ("([Lcom/thingmagic/ReadPlan;I)V", this.GetType (), __args);
                SetHandle (__Value.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("([Lcom/thingmagic/ReadPlan;I)V", this, __args);
            } finally {
                if (plans != null) {
                    JNIEnv.CopyArray (native_plans, plans);
                    JNIEnv.DeleteLocalRef (native_plans);
                }

                // Keeps plans reachable until the native calls are finished with it.
                global::System.GC.KeepAlive (plans);
            }
        }
    }
}
