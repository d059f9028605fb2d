/*
 * Wraps a Java LLRP connection built over a java.nio byte channel, letting managed code send and
 * receive LlrpMessage objects and shut the connection down by calling into Java through the static
 * _members table. Object arguments cross JNI as handles, and a null argument is sent as a Java
 * null. Each argument wrapper is kept alive until its call returns. Results come back as new
 * managed wrappers that own the returned local reference. Each instance method also has a cached
 * delegate and an n_ callback, so Java calls can be routed into a managed override.
 */
using System;

using Android.Runtime;
using Com.Thingmagic.Llrp;
using Java.Interop;
using Java.Nio.Channels;

namespace Com.Thingmagic.Llrp
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpConnection']"
    [global::Android.Runtime.Register("com/thingmagic/llrp/LlrpConnection", DoNotGenerateAcw = true)]
    public class LlrpConnection : global::Java.Lang.Object
    {
        /// <summary>
        /// JNI handle of the Java LlrpConnection class, read from _members.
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
            // Lets base-class code resolve members against this class's table.
            get { return _members; }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // The Java class handle reported to the base runtime; it has the same value as
            // class_ref.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java connection; transfer says whether this wrapper takes over the
        /// reference.
        /// </summary>
        protected LlrpConnection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpConnection']/constructor[@name='LlrpConnection' and count(parameter)=1 and parameter[1][@type='java.nio.channels.ByteChannel']]"
        [Register (".ctor", "(Ljava/nio/channels/ByteChannel;)V", "")]
        public unsafe LlrpConnection (global::Java.Nio.Channels.IByteChannel channel) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Creation is skipped when a Java instance is already attached.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The channel is an interface, so it is cast to Java.Lang.Object to read its JNI
                // handle; a null channel is passed to Java as null.
                __args [0] = new JniArgumentValue ((channel == null) ? IntPtr.Zero : ((global::Java.Lang.Object) channel).Handle);
                // The Java object is allocated for GetType() and bound to this wrapper with
                // SetHandle. Only then does the constructor run with the channel, so the peer
                // exists before any callback made during construction.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/nio/channels/ByteChannel;)V", GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/nio/channels/ByteChannel;)V", this, __args);
            } finally {
                // Keeps the channel wrapper reachable until the JNI call finishes, so a collection
                // cannot release its handle while Java is still using it as an argument.
                GC.KeepAlive (channel);
            }
        }

        /// <summary>
        /// Cached delegate for the receiveMessage callback; it is built on first request.
        /// </summary>
        static Delegate cb_receiveMessage;

#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on ReceiveMessage; creates the delegate once and returns
        /// the cached one after that.
        /// </summary>
        static Delegate GetReceiveMessageHandler ()
        {
            if (cb_receiveMessage == null)
                cb_receiveMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ReceiveMessage);
            return cb_receiveMessage;
        }

        static IntPtr n_ReceiveMessage (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Thingmagic.Llrp.LlrpConnection __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed result becomes a new local JNI reference that Java receives as the
            // return value; a null message becomes a null reference.
            return JNIEnv.ToLocalJniHandle (__this.ReceiveMessage ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpConnection']/method[@name='receiveMessage' and count(parameter)=0]"
        [Register ("receiveMessage", "()Lcom/thingmagic/llrp/LlrpMessage;", "GetReceiveMessageHandler")]
        public virtual unsafe global::Com.Thingmagic.Llrp.LlrpMessage ReceiveMessage ()
        {
            // Calls Java receiveMessage virtually and wraps the returned reference as an
            // LlrpMessage, taking ownership of that local reference; a null from Java comes back
            // as null here.
            return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpMessage> (_members.InstanceMethods.InvokeVirtualObjectMethod ("receiveMessage.()Lcom/thingmagic/llrp/LlrpMessage;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate cb_sendMessage_Lcom_thingmagic_llrp_LlrpMessage_;

#pragma warning disable 0169
        static Delegate GetSendMessage_Lcom_thingmagic_llrp_LlrpMessage_Handler ()
        {
            if (cb_sendMessage_Lcom_thingmagic_llrp_LlrpMessage_ == null)
                cb_sendMessage_Lcom_thingmagic_llrp_LlrpMessage_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SendMessage_Lcom_thingmagic_llrp_LlrpMessage_);
            return cb_sendMessage_Lcom_thingmagic_llrp_LlrpMessage_;
        }

        /// <summary>
        /// Java-to-managed entry for sendMessage: the connection and the message are both looked up
        /// from their handles without taking ownership, then the virtual SendMessage runs.
        /// </summary>
        static void n_SendMessage_Lcom_thingmagic_llrp_LlrpMessage_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message)
        {
            global::Com.Thingmagic.Llrp.LlrpConnection __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Thingmagic.Llrp.LlrpMessage message = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpMessage> (native_message, JniHandleOwnership.DoNotTransfer);
            __this.SendMessage (message);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpConnection']/method[@name='sendMessage' and count(parameter)=1 and parameter[1][@type='com.thingmagic.llrp.LlrpMessage']]"
        [Register ("sendMessage", "(Lcom/thingmagic/llrp/LlrpMessage;)V", "GetSendMessage_Lcom_thingmagic_llrp_LlrpMessage_Handler")]
        public virtual unsafe void SendMessage (global::Com.Thingmagic.Llrp.LlrpMessage message)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null message is sent to Java as a null reference.
                __args [0] = new JniArgumentValue ((message == null) ? IntPtr.Zero : message.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("sendMessage.(Lcom/thingmagic/llrp/LlrpMessage;)V", this, __args);
            } finally {
                // Keeps the message wrapper alive until Java has finished with its handle.
                GC.KeepAlive (message);
            }
        }

        /// <summary>
        /// Cached delegate for the shutdown callback.
        /// </summary>
        static Delegate cb_shutdown;

#pragma warning disable 0169
        static Delegate GetShutdownHandler ()
        {
            if (cb_shutdown == null)
                cb_shutdown = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Shutdown);
            return cb_shutdown;
        }

        static void n_Shutdown (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Thingmagic.Llrp.LlrpConnection __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpConnection> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Runs the virtual Shutdown, so a managed override handles a call that comes from
            // Java.
            __this.Shutdown ();
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpConnection']/method[@name='shutdown' and count(parameter)=0]"
        [Register ("shutdown", "()V", "GetShutdownHandler")]
        public virtual unsafe void Shutdown ()
        {
            // Calls Java shutdown with no arguments; no value comes back.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("shutdown.()V", this, null);
        }

        /// <summary>
        /// Static member table for com/thingmagic/llrp/LlrpConnection; every call in this class
        /// resolves its Java method through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/llrp/LlrpConnection", typeof (LlrpConnection));
    }
}
