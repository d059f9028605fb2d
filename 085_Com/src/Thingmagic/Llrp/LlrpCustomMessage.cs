/*
 * Extends the LlrpMessage wrapper with two additions: a constructor taking two ints, a byte
 * payload, a length and an id, and a Payload property that returns a java.nio ByteBuffer. The
 * managed payload array is copied into a Java byte array for the constructor and copied back
 * afterwards, so any change Java makes to it appears in the caller's array. Like its base, it
 * reaches Java only through its own static _members table. It also provides a callback path so
 * Java can call a managed Payload override.
 */
using System;

using Android.Runtime;
using Com.Thingmagic.Llrp;
using Java.Interop;
using Java.Nio;

namespace Com.Thingmagic.Llrp
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpCustomMessage']"
    [global::Android.Runtime.Register("com/thingmagic/llrp/LlrpCustomMessage", DoNotGenerateAcw = true)]
    public class LlrpCustomMessage : global::Com.Thingmagic.Llrp.LlrpMessage
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpCustomMessage']/field[@name='headerOffset']"
        [Register ("headerOffset")]
        protected const int HeaderOffset = (int) 15;

        /// <summary>
        /// JNI handle of the Java LlrpCustomMessage class; new hides the LlrpMessage version.
        /// </summary>
        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            // Overrides the base table, so member lookups use this subclass's Java class.
            get { return _members; }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java custom message; transfer decides who owns the reference.
        /// </summary>
        protected LlrpCustomMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpCustomMessage']/constructor[@name='LlrpCustomMessage' and count(parameter)=5 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
        [Register (".ctor", "(II[BII)V", "")]
        public unsafe LlrpCustomMessage (int vendor, int subtype, byte[] payload, int length, int id) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            // Copies the managed payload into a new Java byte array; its local reference is
            // released in the finally block.
            IntPtr native_payload = JNIEnv.NewArray (payload);
            try {
                // Five arguments go in the order of the (II[BII)V signature, and the payload is
                // passed as the Java array handle, not as the managed array.
                JniArgumentValue* __args = stackalloc JniArgumentValue [5];
                __args [0] = new JniArgumentValue (vendor);
                __args [1] = new JniArgumentValue (subtype);
                __args [2] = new JniArgumentValue (native_payload);
                __args [3] = new JniArgumentValue (length);
                __args [4] = new JniArgumentValue (id);
                // Allocates the Java object for GetType(), binds the handle, then runs the
                // constructor, in that order so the peer exists first.
                var __r = _members.InstanceMethods.StartCreateInstance ("(II[BII)V", GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(II[BII)V", this, __args);
            } finally {
                // Only a non-null payload produced a Java array, so the copy-back and the deletion
                // are skipped for null.
                if (payload != null) {
                    // Copies the Java array back into the managed payload; for example, if Java
                    // changed its first byte, the caller's payload[0] shows that change.
                    JNIEnv.CopyArray (native_payload, payload);
                    JNIEnv.DeleteLocalRef (native_payload);
                }
                GC.KeepAlive (payload);
            }
        }

        static Delegate cb_getPayload;

#pragma warning disable 0169
        static Delegate GetGetPayloadHandler ()
        {
            if (cb_getPayload == null)
                cb_getPayload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPayload);
            return cb_getPayload;
        }

        static IntPtr n_GetPayload (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Thingmagic.Llrp.LlrpCustomMessage __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpCustomMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Hands the managed Payload result back to Java as a new local reference.
            return JNIEnv.ToLocalJniHandle (__this.Payload);
        }
#pragma warning restore 0169

        public virtual unsafe global::Java.Nio.ByteBuffer Payload {
            [Register ("getPayload", "()Ljava/nio/ByteBuffer;", "GetGetPayloadHandler")]
            get {
                const string __id = "getPayload.()Ljava/nio/ByteBuffer;";
                // Calls Java getPayload virtually and wraps the returned ByteBuffer, taking
                // ownership of the local reference.
                return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Member table for this subclass, separate from the one LlrpMessage uses.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/llrp/LlrpCustomMessage", typeof (LlrpCustomMessage));
    }
}
