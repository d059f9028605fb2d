/*
 * Wraps a Java LLRP exception as a Java.Lang.Exception subclass and exposes the LlrpMessage it
 * carries through one read-only property. There is no public constructor, so instances come from
 * wrapping an existing Java reference or from a subclass. The property calls Java getLlrpMessage
 * through the static _members table. A cached delegate and its n_ callback let Java reach a
 * managed override.
 */
using System;

using Android.Runtime;
using Com.Thingmagic.Llrp;
using Java.Interop;

namespace Com.Thingmagic.Llrp
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpException']"
    [global::Android.Runtime.Register("com/thingmagic/llrp/LlrpException", DoNotGenerateAcw = true)]
    public class LlrpException : global::Java.Lang.Exception
    {
        /// <summary>
        /// JNI handle of the Java LlrpException class.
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
        /// The only way to build one here is to wrap an existing Java exception reference, with
        /// transfer deciding ownership.
        /// </summary>
        protected LlrpException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static Delegate cb_getLlrpMessage;

#pragma warning disable 0169
        /// <summary>
        /// Named by the Register attribute on the LlrpMessage getter; creates the delegate once.
        /// </summary>
        static Delegate GetGetLlrpMessageHandler ()
        {
            if (cb_getLlrpMessage == null)
                cb_getLlrpMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLlrpMessage);
            return cb_getLlrpMessage;
        }

        static IntPtr n_GetLlrpMessage (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Thingmagic.Llrp.LlrpException __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the managed LlrpMessage to Java as a new local reference, or as null when
            // there is none.
            return JNIEnv.ToLocalJniHandle (__this.LlrpMessage);
        }
#pragma warning restore 0169

        public virtual unsafe global::Com.Thingmagic.Llrp.LlrpMessage LlrpMessage {
            [Register ("getLlrpMessage", "()Lcom/thingmagic/llrp/LlrpMessage;", "GetGetLlrpMessageHandler")]
            get {
                const string __id = "getLlrpMessage.()Lcom/thingmagic/llrp/LlrpMessage;";
                // Wraps the Java result as an LlrpMessage and takes the local reference; a null
                // from Java becomes null.
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpMessage> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Member table that ties this type to com/thingmagic/llrp/LlrpException.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/llrp/LlrpException", typeof (LlrpException));
    }
}
