/*
 * Three public constructors each pack their arguments into a JNI argument array matching one Java
 * constructor signature. Each creates the Java object in a start step, binds its handle with
 * SetHandle, and completes it in a finish step. A string argument is first turned into a Java
 * string whose local reference is freed in the finally block, and the ERROR argument is kept
 * reachable until the calls return. The protected constructor wraps an existing Java exception
 * instead.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
    /// <summary>
    /// Managed peer of com.garveza.OpFailedException, a ReaderException subtype that carries an
    /// ERROR value and, depending on the constructor, an int code and an info string.
    /// </summary>
    [global::Android.Runtime.Register ("com/garveza/OpFailedException", DoNotGenerateAcw=true)]
    public class OpFailedException : global::Com.Garveza.ReaderException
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
        /// Used when a Java exception object already exists. transfer decides whether this wrapper
        /// takes over the given reference.
        /// </summary>
        protected OpFailedException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register (".ctor", "(Lcom/garveza/ReaderException$ERROR;I)V", "")]
        public unsafe OpFailedException (global::Com.Garveza.ReaderException.ERROR error, int incode)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle already bound by the base constructor means the Java object exists, so none
            // is created here.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null error is sent to Java as a zero handle, which Java sees as null.
                __args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
                __args [1] = new JniArgumentValue (incode);
                // The signature string picks the Java constructor that takes an ERROR object and
                // an int and returns nothing.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/ReaderException$ERROR;I)V", ((object) this).GetType (), __args);
                // SetHandle runs between the start and finish steps, so the peer holds the new
                // object's handle before construction finishes. It also takes over the returned
                // local reference.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/ReaderException$ERROR;I)V", this, __args);
            } finally {
                // Keeps error reachable so its Java handle, read as a raw pointer above, stays
                // valid until the JNI calls return.
                GC.KeepAlive (error);
            }
        }

        [global::Android.Runtime.Register (".ctor", "(Lcom/garveza/ReaderException$ERROR;ILjava/lang/String;)V", "")]
        public unsafe OpFailedException (global::Com.Garveza.ReaderException.ERROR error, int incode, string? info)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

        // The info text becomes a Java string local reference. It is created before the try so the
        // finally block can free it.
        IntPtr native_info = JNIEnv.NewString (info);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
                __args [1] = new JniArgumentValue (incode);
                // The Java string goes in the third slot, after the ERROR handle and the int code,
                // matching the ILjava/lang/String; tail of the signature.
                __args [2] = new JniArgumentValue (native_info);
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/ReaderException$ERROR;ILjava/lang/String;)V", ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/ReaderException$ERROR;ILjava/lang/String;)V", this, __args);
            } finally {
                // Freed only after FinishCreateInstance, since the Java constructor reads the
                // string through this reference.
                JNIEnv.DeleteLocalRef (native_info);
                GC.KeepAlive (error);
            }
        }

        [global::Android.Runtime.Register (".ctor", "(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", "")]
        public unsafe OpFailedException (global::Com.Garveza.ReaderException.ERROR error, string? info)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

        IntPtr native_info = JNIEnv.NewString (info);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((error == null) ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
                // Without an int code, the string takes the second slot, so this array has two
                // entries.
                __args [1] = new JniArgumentValue (native_info);
                var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", ((object) this).GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_info);
                GC.KeepAlive (error);
            }
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/OpFailedException", typeof (OpFailedException));
    }
}
