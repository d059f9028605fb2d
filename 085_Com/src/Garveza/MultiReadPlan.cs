/*
 * Managed peer of a Java read-plan class built from an array of ReadPlan objects, with an optional
 * int weight. Both public constructors convert the managed array into a Java array and create the
 * Java object in two steps, start and finish, binding the handle in between. Afterwards they copy
 * the Java array back and free it. Length and GetSRPlan call the Java methods through _members.
 * The static n_ callbacks, each named in a Register attribute through its Get…Handler method, let
 * Java reach managed overrides.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
    /// <summary>
    /// Managed peer of com.garveza.MultiReadPlan, a ReadPlan made up of several other plans.
    /// </summary>
    [global::Android.Runtime.Register ("com/garveza/MultiReadPlan", DoNotGenerateAcw=true)]
    public class MultiReadPlan : global::Com.Garveza.ReadPlan
    {
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object. transfer says whether the wrapper takes over the given
        /// reference or leaves it with the caller.
        /// </summary>
        protected MultiReadPlan (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register (".ctor", "([Lcom/garveza/ReadPlan;)V", "")]
        public unsafe MultiReadPlan (global::Com.Garveza.ReadPlan[] plans)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If the base constructor already bound a Java handle to this peer, no second Java
            // object is created.
            if (Handle != IntPtr.Zero)
                return;

            // The managed plans become a Java ReadPlan array held by a local reference, which the
            // finally block frees.
            var native_plans = global::Android.Runtime.JNIEnv.NewArray(plans);

            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_plans);
                var __r = _members.InstanceMethods.StartCreateInstance ("([Lcom/garveza/ReadPlan;)V", ((object) this).GetType (), __args);
                // SetHandle binds the new Java object to this peer before FinishCreateInstance
                // runs, taking over the local reference returned by the start step.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("([Lcom/garveza/ReadPlan;)V", this, __args);
            }
            finally {
                if (plans != null) {
                    // Copies the Java array's elements back into plans, so changes Java made to
                    // the array during construction reach the caller. The local array reference is
                    // then freed.
                    global::Android.Runtime.JNIEnv.CopyArray (native_plans, plans);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_plans);
                }
                // Keeps plans reachable until the JNI calls that used its contents have returned.
                GC.KeepAlive (plans);
            }
        }

        [global::Android.Runtime.Register (".ctor", "([Lcom/garveza/ReadPlan;I)V", "")]
        public unsafe MultiReadPlan (global::Com.Garveza.ReadPlan[] plans, int weight)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            var native_plans = global::Android.Runtime.JNIEnv.NewArray(plans);

            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_plans);
                __args [1] = new JniArgumentValue (weight);
                var __r = _members.InstanceMethods.StartCreateInstance ("([Lcom/garveza/ReadPlan;I)V", ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("([Lcom/garveza/ReadPlan;I)V", this, __args);
            }
            finally {
                if (plans != null) {
                    global::Android.Runtime.JNIEnv.CopyArray (native_plans, plans);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_plans);
                }
                GC.KeepAlive (plans);
            }
        }

        static Delegate cb_Length;
#pragma warning disable 0169
        static Delegate GetLengthHandler ()
        {
            if (cb_Length == null)
                cb_Length = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Length);
            return cb_Length;
        }

        /// <summary>
        /// Called from Java. It finds the managed peer without taking ownership of the handle and
        /// runs Length, which a managed subclass may override.
        /// </summary>
        static int n_Length (IntPtr jnienv, IntPtr native__this)
        {
            MultiReadPlan __this = global::Java.Lang.Object.GetObject<MultiReadPlan> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Length ();
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("Length", "()I", "GetLengthHandler")]
        public virtual unsafe int Length ()
        {
            // The key combines the Java method name and its signature; "()I" takes nothing and
            // returns int.
            const string __id = "Length.()I";
            return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
        }

        static Delegate cb_getSRPlan_I;
#pragma warning disable 0169
        static Delegate GetGetSRPlan_IHandler ()
        {
            if (cb_getSRPlan_I == null)
                cb_getSRPlan_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_GetSRPlan_I);
            return cb_getSRPlan_I;
        }

        static IntPtr n_GetSRPlan_I (IntPtr jnienv, IntPtr native__this, int i)
        {
            MultiReadPlan __this = global::Java.Lang.Object.GetObject<MultiReadPlan> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle gives Java a new local reference to the returned plan's object.
            return JNIEnv.ToLocalJniHandle (__this.GetSRPlan (i));
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("getSRPlan", "(I)Lcom/garveza/SimpleReadPlan;", "GetGetSRPlan_IHandler")]
        public virtual unsafe global::Com.Garveza.SimpleReadPlan GetSRPlan (int i)
        {
            // The Java method returns a SimpleReadPlan for int index i. The wrapper takes over the
            // returned local reference through TransferLocalRef.
            const string __id = "getSRPlan.(I)Lcom/garveza/SimpleReadPlan;";
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (i);
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
            return global::Java.Lang.Object.GetObject<global::Com.Garveza.SimpleReadPlan> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/MultiReadPlan", typeof (MultiReadPlan));
    }
}
