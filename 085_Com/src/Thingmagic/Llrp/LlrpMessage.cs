/*
 * Wraps a Java LLRP message, created either from a type and an id or from a java.nio ByteBuffer,
 * and reads its id, length, type, parameters and transport buffer back through JNI. Parameters
 * come out as ByteBuffers. GetParameter looks one up by an int type on this message. The static
 * GetSubParameter takes a parameter buffer and an int type, so a buffer returned by GetParameter
 * can be passed to it. The int constants mirror the Java static fields named in their Register
 * attributes. All calls resolve through the static _members table, and instance members also have
 * a cached delegate and an n_ callback so Java can reach a managed override.
 */
using System;

using Android.Runtime;
using Com.Thingmagic.Llrp;
using Java.Interop;
using Java.Nio;

namespace Com.Thingmagic.Llrp
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']"
    [global::Android.Runtime.Register("com/thingmagic/llrp/LlrpMessage", DoNotGenerateAcw = true)]
    public class LlrpMessage : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/field[@name='headerOffset']"
        [Register ("headerOffset")]
        protected const int HeaderOffset = (int) 10;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/field[@name='MSG_CLOSE_CONNECTION']"
        [Register ("MSG_CLOSE_CONNECTION")]
        public const int MsgCloseConnection = (int) 14;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/field[@name='MSG_CLOSE_CONNECTION_RESPONSE']"
        [Register ("MSG_CLOSE_CONNECTION_RESPONSE")]
        public const int MsgCloseConnectionResponse = (int) 4;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/field[@name='MSG_CUSTOM_MESSAGE']"
        [Register ("MSG_CUSTOM_MESSAGE")]
        public const int MsgCustomMessage = (int) 1023;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/field[@name='MSG_READER_EVENT_NOTIFICATION']"
        [Register ("MSG_READER_EVENT_NOTIFICATION")]
        public const int MsgReaderEventNotification = (int) 63;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/field[@name='PARAM_CONNECTION_ATTEMPT_EVENT']"
        [Register ("PARAM_CONNECTION_ATTEMPT_EVENT")]
        public const int ParamConnectionAttemptEvent = (int) 256;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/field[@name='PARAM_CONNECTION_CLOSE_EVENT']"
        [Register ("PARAM_CONNECTION_CLOSE_EVENT")]
        public const int ParamConnectionCloseEvent = (int) 257;
        // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/field[@name='PARAM_READER_EVENT_NOTIFICATION_DATA']"
        [Register ("PARAM_READER_EVENT_NOTIFICATION_DATA")]
        public const int ParamReaderEventNotificationData = (int) 246;

        /// <summary>
        /// Class handle of the Java LlrpMessage class; LlrpCustomMessage hides this with its own.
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
            // LlrpCustomMessage overrides this to supply its own table, so calls made through one
            // of its instances resolve against the subclass's Java class.
            get { return _members; }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // The Java class handle reported to the base runtime.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            // The managed type paired with ThresholdClass, taken from _members.
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java message; both LlrpCustomMessage constructors chain to this one,
        /// and passing IntPtr.Zero leaves the handle unset so the subclass can create its own Java
        /// object.
        /// </summary>
        protected LlrpMessage (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/constructor[@name='LlrpMessage' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
        [Register (".ctor", "(II)V", "")]
        public unsafe LlrpMessage (int type, int id) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Returns early when a Java object is already attached, so this constructor creates at
            // most one.
            if (Handle != IntPtr.Zero)
                return;

            // The type and the id fill the two slots of (II)V, in that order.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (type);
            __args [1] = new JniArgumentValue (id);
            // Allocates for GetType(), binds the handle, then runs the Java constructor; the
            // handle must be set before FinishCreateInstance so callbacks made during construction
            // find this wrapper.
            var __r = _members.InstanceMethods.StartCreateInstance ("(II)V", GetType (), __args);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("(II)V", this, __args);
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/constructor[@name='LlrpMessage' and count(parameter)=1 and parameter[1][@type='java.nio.ByteBuffer']]"
        [Register (".ctor", "(Ljava/nio/ByteBuffer;)V", "")]
        public unsafe LlrpMessage (global::Java.Nio.ByteBuffer data) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // The ByteBuffer is cast to Java.Lang.Object to read its handle; null data reaches
                // Java as null.
                __args [0] = new JniArgumentValue ((data == null) ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
                // Uses the same three-step creation as the (II)V constructor, with the buffer as
                // the only argument.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/nio/ByteBuffer;)V", GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/nio/ByteBuffer;)V", this, __args);
            } finally {
                // Keeps the buffer wrapper alive until Java returns from its constructor.
                GC.KeepAlive (data);
            }
        }

        /// <summary>
        /// Cached delegate for getMessageId; it stays null until first requested.
        /// </summary>
        static Delegate cb_getMessageId;

#pragma warning disable 0169
        /// <summary>
        /// Named by the Register attribute on the MessageId getter; builds the delegate once.
        /// </summary>
        static Delegate GetGetMessageIdHandler ()
        {
            if (cb_getMessageId == null)
                cb_getMessageId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMessageId);
            return cb_getMessageId;
        }

        static int n_GetMessageId (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Thingmagic.Llrp.LlrpMessage __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual MessageId, so a managed override answers the Java call.
            return __this.MessageId;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/method[@name='getMessageId' and count(parameter)=0]"
        public virtual unsafe int MessageId {
            [Register ("getMessageId", "()I", "GetGetMessageIdHandler")]
            get {
                // Reads the id from Java by calling getMessageId virtually.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getMessageId.()I", this, null);
            }
        }

        static Delegate cb_getMessageLength;

#pragma warning disable 0169
        static Delegate GetGetMessageLengthHandler ()
        {
            if (cb_getMessageLength == null)
                cb_getMessageLength = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMessageLength);
            return cb_getMessageLength;
        }

        /// <summary>
        /// Java-to-managed entry for getMessageLength, with the same pattern as n_GetMessageId.
        /// </summary>
        static int n_GetMessageLength (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Thingmagic.Llrp.LlrpMessage __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.MessageLength;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/method[@name='getMessageLength' and count(parameter)=0]"
        public virtual unsafe int MessageLength {
            [Register ("getMessageLength", "()I", "GetGetMessageLengthHandler")]
            get {
                // Calls Java getMessageLength and returns its int unchanged.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getMessageLength.()I", this, null);
            }
        }

        static Delegate cb_getMessageType;

#pragma warning disable 0169
        static Delegate GetGetMessageTypeHandler ()
        {
            if (cb_getMessageType == null)
                cb_getMessageType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMessageType);
            return cb_getMessageType;
        }

        static int n_GetMessageType (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Thingmagic.Llrp.LlrpMessage __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Returns the virtual MessageType to Java.
            return __this.MessageType;
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/method[@name='getMessageType' and count(parameter)=0]"
        public virtual unsafe int MessageType {
            [Register ("getMessageType", "()I", "GetGetMessageTypeHandler")]
            get {
                // Reads the message type from Java with a virtual getMessageType call.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getMessageType.()I", this, null);
            }
        }

        static Delegate cb_getParameter_I;

#pragma warning disable 0169
        /// <summary>
        /// Built once; the delegate's extra int carries paramType from Java into GetParameter.
        /// </summary>
        static Delegate GetGetParameter_IHandler ()
        {
            if (cb_getParameter_I == null)
                cb_getParameter_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetParameter_I);
            return cb_getParameter_I;
        }

        static IntPtr n_GetParameter_I (IntPtr jnienv, IntPtr native__this, int paramType)
        {
            global::Com.Thingmagic.Llrp.LlrpMessage __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed GetParameter result becomes a new local reference for Java, and null
            // stays null.
            return JNIEnv.ToLocalJniHandle (__this.GetParameter (paramType));
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/method[@name='getParameter' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register ("getParameter", "(I)Ljava/nio/ByteBuffer;", "GetGetParameter_IHandler")]
        public virtual unsafe global::Java.Nio.ByteBuffer GetParameter (int paramType)
        {
            // Method name plus its (I)Ljava/nio/ByteBuffer; signature; the lookup through _members
            // uses this exact string.
            const string __id = "getParameter.(I)Ljava/nio/ByteBuffer;";

            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The requested type is the single int argument; for example, passing
            // ParamReaderEventNotificationData sends 246.
            __args [0] = new JniArgumentValue (paramType);
            // Wraps the returned ByteBuffer and takes over its local reference; a null from Java
            // comes back as null.
            return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/method[@name='getSubParameter' and count(parameter)=2 and parameter[1][@type='java.nio.ByteBuffer'] and parameter[2][@type='int']]"
        [Register ("getSubParameter", "(Ljava/nio/ByteBuffer;I)Ljava/nio/ByteBuffer;", "")]
        public static unsafe global::Java.Nio.ByteBuffer GetSubParameter (global::Java.Nio.ByteBuffer param, int paramType)
        {
            // This is a static method, so it has no cached delegate or n_ callback, since a static
            // member cannot be overridden.
            const string __id = "getSubParameter.(Ljava/nio/ByteBuffer;I)Ljava/nio/ByteBuffer;";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null parameter buffer is passed to Java as null.
                __args [0] = new JniArgumentValue ((param == null) ? IntPtr.Zero : ((global::Java.Lang.Object) param).Handle);
                __args [1] = new JniArgumentValue (paramType);
                // Goes through StaticMethods, so no instance is needed; for example, passing
                // ParamConnectionCloseEvent sends 257 as the second argument.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps the input buffer wrapper alive until the static call returns.
                GC.KeepAlive (param);
            }
        }

        /// <summary>
        /// Cached delegate for transportBuffer.
        /// </summary>
        static Delegate cb_transportBuffer;

#pragma warning disable 0169
        static Delegate GetTransportBufferHandler ()
        {
            if (cb_transportBuffer == null)
                cb_transportBuffer = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_TransportBuffer);
            return cb_transportBuffer;
        }

        static IntPtr n_TransportBuffer (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Thingmagic.Llrp.LlrpMessage __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Llrp.LlrpMessage> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Hands the managed TransportBuffer result to Java as a new local reference.
            return JNIEnv.ToLocalJniHandle (__this.TransportBuffer ());
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic.llrp']/class[@name='LlrpMessage']/method[@name='transportBuffer' and count(parameter)=0]"
        [Register ("transportBuffer", "()Ljava/nio/ByteBuffer;", "GetTransportBufferHandler")]
        public virtual unsafe global::Java.Nio.ByteBuffer TransportBuffer ()
        {
            // Calls Java transportBuffer virtually and wraps the result, owning its local
            // reference.
            return global::Java.Lang.Object.GetObject<global::Java.Nio.ByteBuffer> (_members.InstanceMethods.InvokeVirtualObjectMethod ("transportBuffer.()Ljava/nio/ByteBuffer;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Member table for com/thingmagic/llrp/LlrpMessage; LlrpCustomMessage keeps its own, so
        /// lookups through this one resolve against the base Java class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/llrp/LlrpMessage", typeof (LlrpMessage));
    }
}
