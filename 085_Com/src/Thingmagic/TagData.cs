// ReSharper disable InconsistentNaming
using Android.Runtime;

namespace Com.Thingmagic
{
    /// <summary>
    /// Implements ITagFilter, whose matches(TagData) this class binds below; the tag's data lives
    /// in the Java object, and each call here goes through JNI.
    /// </summary>
    [global::Android.Runtime.Register("com/thingmagic/TagData", DoNotGenerateAcw=true)]
    public class TagData : global::Java.Lang.Object, global::Com.Thingmagic.ITagFilter
    {
        /// <summary>
        /// Each delegate is built by its Get…Handler method on the first request and reused
        /// afterward; they let Java calls to these methods reach the n_ callbacks.
        /// </summary>
        static global::System.Delegate cb_getProtocol;
        static global::System.Delegate cb_crcBytes;
        static global::System.Delegate cb_epcBytes;
        static global::System.Delegate cb_epcString;
        static global::System.Delegate cb_matches_Lcom_thingmagic_TagData_;

        /// <summary>
        /// Member table for com/thingmagic/TagData, used by every constructor and method here.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/thingmagic/TagData", typeof (TagData));

        internal static global::System.IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java TagData; transfer tells the base class whether it takes over
        /// javaReference.
        /// </summary>
        protected TagData (global::System.IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "([B)V", "")]
        public unsafe TagData (byte[] epc) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Each public constructor picks the Java constructor whose JNI signature matches its
            // __id; ([B)V takes one byte[] and returns void.
            const string __id = "([B)V";

            // A nonzero Handle means this object is already bound to a Java instance, so the
            // constructor creates none and also skips the array conversion below.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // NewArray copies epc into a new Java byte array, and its local reference is the
            // constructor's only argument.
            global::System.IntPtr native_epc = global::Android.Runtime.JNIEnv.NewArray (epc);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_epc);
                // As in the other constructors, SetHandle binds this object to the new Java
                // instance between StartCreateInstance and FinishCreateInstance.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                // After construction CopyArray writes the Java array back into epc, so any change
                // the Java constructor made to its argument reaches the caller's array, and then
                // the local reference is deleted; with a null epc both steps are skipped.
                if (epc != null) {
                    global::Android.Runtime.JNIEnv.CopyArray (native_epc, epc);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epc);
                }
                global::System.GC.KeepAlive (epc);
            }
        }

        [global::Android.Runtime.Register(".ctor", "([B[B)V", "")]
        public unsafe TagData (byte[] epc, byte[] crc) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "([B[B)V";

            if (Handle != global::System.IntPtr.Zero)
                return;

            // Both Java arrays are made before the try; in finally each is copied back and
            // released under its own null check, so a null crc does not stop epc from being
            // handled.
            global::System.IntPtr native_epc = global::Android.Runtime.JNIEnv.NewArray (epc);
            global::System.IntPtr native_crc = global::Android.Runtime.JNIEnv.NewArray (crc);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_epc);
                __args [1] = new global::Java.Interop.JniArgumentValue (native_crc);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                if (epc != null) {
                    global::Android.Runtime.JNIEnv.CopyArray (native_epc, epc);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epc);
                }
                if (crc != null) {
                    global::Android.Runtime.JNIEnv.CopyArray (native_crc, crc);
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_crc);
                }
                global::System.GC.KeepAlive (epc);
                global::System.GC.KeepAlive (crc);
            }
        }

        [global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe TagData (string epc) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Ljava/lang/String;)V";

            if (Handle != global::System.IntPtr.Zero)
                return;

            // Strings are immutable in Java, so unlike the array constructors nothing is copied
            // back; the local reference is only deleted.
            global::System.IntPtr native_epc = global::Android.Runtime.JNIEnv.NewString (epc);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_epc);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epc);
            }
        }

        [global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        public unsafe TagData (string epc, string crc) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Ljava/lang/String;Ljava/lang/String;)V";

            if (Handle != global::System.IntPtr.Zero)
                return;

            global::System.IntPtr native_epc = global::Android.Runtime.JNIEnv.NewString (epc);
            // Two string local references, both released in finally after the Java constructor
            // taking two strings has run.
            global::System.IntPtr native_crc = global::Android.Runtime.JNIEnv.NewString (crc);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new global::Java.Interop.JniArgumentValue (native_epc);
                __args [1] = new global::Java.Interop.JniArgumentValue (native_crc);
                var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epc);
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_crc);
            }
        }

        /// <summary>
        /// Connector named by the Register attribute on Protocol's getter; it returns the cached
        /// delegate for n_GetProtocol.
        /// </summary>
        static global::System.Delegate GetGetProtocolHandler ()
        {
            if (cb_getProtocol == null)
                cb_getProtocol = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetProtocol));
            return cb_getProtocol;
        }

        static global::System.IntPtr n_GetProtocol (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            // Java calls land here: the managed peer for native__this is found with DoNotTransfer
            // since the reference belongs to the caller, and the virtual Protocol getter runs, so
            // a managed override is used.
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle returns the TagProtocol to Java as a new local reference, which the
            // JNI caller then owns.
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Protocol);
        }

        public virtual unsafe global::Com.Thingmagic.TagProtocol Protocol
        {
            // The Register attribute sits on the getter because Java exposes this value through
            // the method getProtocol.
            [global::Android.Runtime.Register("getProtocol", "()Lcom/thingmagic/TagProtocol;", "GetGetProtocolHandler")]
            get
            {
                const string __id = "getProtocol.()Lcom/thingmagic/TagProtocol;";
                // Virtual Java call with no arguments; GetObject takes ownership of the returned
                // local reference as it wraps it as a TagProtocol.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static global::System.Delegate GetCrcBytesHandler ()
        {
            if (cb_crcBytes == null)
                cb_crcBytes = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_CrcBytes));
            return cb_crcBytes;
        }

        static global::System.IntPtr n_CrcBytes (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // NewArray copies the managed byte[] from CrcBytes into a new Java array and hands its
            // local reference back to the Java caller.
            return global::Android.Runtime.JNIEnv.NewArray (__this.CrcBytes ());
        }

        /// <summary>
        /// crcBytes is called virtually; a managed subclass that overrides CrcBytes is reached from
        /// Java through n_CrcBytes.
        /// </summary>
        [global::Android.Runtime.Register("crcBytes", "()[B", "GetCrcBytesHandler")]
        public virtual unsafe byte[] CrcBytes ()
        {
            const string __id = "crcBytes.()[B";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // GetArray builds a managed byte[] from the Java array returned by crcBytes() and
            // takes ownership of its local reference.
            return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
        }

        static global::System.Delegate GetEpcBytesHandler ()
        {
            if (cb_epcBytes == null)
                cb_epcBytes = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_EpcBytes));
            return cb_epcBytes;
        }

        static global::System.IntPtr n_EpcBytes (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Same as n_CrcBytes, for the EPC bytes.
            return global::Android.Runtime.JNIEnv.NewArray (__this.EpcBytes ());
        }

        [global::Android.Runtime.Register("epcBytes", "()[B", "GetEpcBytesHandler")]
        public virtual unsafe byte[] EpcBytes ()
        {
            const string __id = "epcBytes.()[B";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Same conversion as CrcBytes: the Java byte[] from epcBytes() becomes a managed
            // byte[].
            return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
        }

        static global::System.Delegate GetEpcStringHandler ()
        {
            if (cb_epcString == null)
                cb_epcString = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_EpcString));
            return cb_epcString;
        }

        static global::System.IntPtr n_EpcString (global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // NewString converts the managed result of EpcString into a Java string local
            // reference for the caller.
            return global::Android.Runtime.JNIEnv.NewString (__this.EpcString ());
        }

        [global::Android.Runtime.Register("epcString", "()Ljava/lang/String;", "GetEpcStringHandler")]
        public virtual unsafe string EpcString ()
        {
            const string __id = "epcString.()Ljava/lang/String;";
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // GetString reads the returned Java string into a managed string and takes ownership
            // of its local reference.
            return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// _JniMarshal_PPL_Z fits matches: JNI environment, this, one object argument and a boolean
        /// result.
        /// </summary>
        static global::System.Delegate GetMatches_Lcom_thingmagic_TagData_Handler ()
        {
            if (cb_matches_Lcom_thingmagic_TagData_ == null)
                cb_matches_Lcom_thingmagic_TagData_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_Matches_Lcom_thingmagic_TagData_));
            return cb_matches_Lcom_thingmagic_TagData_;
        }

        static bool n_Matches_Lcom_thingmagic_TagData_ (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_t)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument t is looked up with DoNotTransfer as well, since Java, not this method,
            // owns native_t.
            var t = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (native_t, JniHandleOwnership.DoNotTransfer);
            return __this.Matches (t);
        }

        [global::Android.Runtime.Register("matches", "(Lcom/thingmagic/TagData;)Z", "GetMatches_Lcom_thingmagic_TagData_Handler")]
        public virtual unsafe bool Matches (global::Com.Thingmagic.TagData t)
        {
            const string __id = "matches.(Lcom/thingmagic/TagData;)Z";
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                // A null t is passed as IntPtr.Zero, a Java null; how matches treats it is up to
                // the Java side.
                __args [0] = new global::Java.Interop.JniArgumentValue ((t == null) ? global::System.IntPtr.Zero : t.Handle);
                return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
            } finally {
                // Keeps t reachable until the Java call returns, since after its Handle was read
                // nothing else here refers to it.
                global::System.GC.KeepAlive (t);
            }
        }
    }
}
