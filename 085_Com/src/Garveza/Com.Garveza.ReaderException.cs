/*
 * Wraps a Java exception class and its nested enum of error kinds, so managed code can create
 * these exceptions and read their details through JNI. Every member finds its Java target in a
 * shared JniPeerMembers registry keyed by class name. Arguments are passed as JNI values, and
 * returned local references become managed wrappers or strings. Constructors allocate the Java
 * object, bind its handle to the managed peer, then run the Java constructor, in that order.
 * Getters work in both directions: managed calls invoke the Java method, and the static n_
 * callbacks, reached through the cached cb_ delegates, let Java call managed overrides.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza
{
    [Register("com/garveza/ReaderException", DoNotGenerateAcw = true)]
    public partial class ReaderException : Java.Lang.Exception
    {
        [Register("com/garveza/ReaderException$ERROR", DoNotGenerateAcw = true)]
        public sealed partial class ERROR : Java.Lang.Enum
        {
            /// <summary>
            /// Holds the JNI lookups for the nested enum class; every static field read and static
            /// method call below goes through it.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/ReaderException$ERROR", typeof(ERROR));

            [Register("COMMUNICATION_DATA_EORROR")]
            public static ERROR CommunicationDataEorror
            {
                // Each read of this property does a fresh JNI static field lookup; the string is
                // the Java field name and its JNI type signature, joined by a dot.
                get { return GetField("COMMUNICATION_DATA_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            [Register("HARDWAREALERT_EORROR")]
            public static ERROR HardwarealertEorror
            {
                get { return GetField("HARDWAREALERT_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            [Register("OPFAILED_EORROR")]
            public static ERROR OpfailedEorror
            {
                get { return GetField("OPFAILED_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            [Register("PARAMS_EORROR")]
            public static ERROR ParamsEorror
            {
                get { return GetField("PARAMS_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            [Register("PORT_OP_EORROR")]
            public static ERROR PortOpEorror
            {
                get { return GetField("PORT_OP_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            [Register("SERIOUS_EORROR")]
            public static ERROR SeriousEorror
            {
                get { return GetField("SERIOUS_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            [Register("SYSTEM_EORROR")]
            public static ERROR SystemEorror
            {
                get { return GetField("SYSTEM_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            [Register("TAG_EORROR")]
            public static ERROR TagEorror
            {
                get { return GetField("TAG_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            [Register("UNDEFINE_EORROR")]
            public static ERROR UndefineEorror
            {
                get { return GetField("UNDEFINE_EORROR.Lcom/garveza/ReaderException$ERROR;"); }
            }

            /// <summary>
            /// Reads the named static field as a JNI local reference and maps it to an ERROR
            /// wrapper; TransferLocalRef hands that reference to the wrapper, so repeated reads do
            /// not accumulate local references.
            /// </summary>
            static ERROR GetField(string encodedMember)
            {
                var __v = _members.StaticFields.GetObjectValue(encodedMember);
                return Java.Lang.Object.GetObject<ERROR>(__v.Handle, JniHandleOwnership.TransferLocalRef);
            }

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Used by the runtime to wrap an existing Java enum reference; transfer says whether
            /// the wrapper takes over that reference.
            /// </summary>
            internal ERROR(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [Register("valueOf", "(Ljava/lang/String;)Lcom/garveza/ReaderException$ERROR;", "")]
            public static unsafe ERROR ValueOf(string name)
            {
                // The Java string is a local reference that the finally block deletes even when
                // valueOf throws; Java's Enum.valueOf throws IllegalArgumentException for a name
                // with no matching constant, so "TAG_EORROR" resolves but "TAG" does not.
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    // One stack-allocated argument slot holds the string reference for the
                    // duration of the call.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_name);
                    var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/garveza/ReaderException$ERROR;", __args);
                    return Java.Lang.Object.GetObject<ERROR>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            [Register("values", "()[Lcom/garveza/ReaderException$ERROR;", "")]
            public static unsafe ERROR[] Values()
            {
                var __rm = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/garveza/ReaderException$ERROR;", null);
                // The Java array is converted into a managed ERROR array, and the transfer
                // releases the local array reference afterwards.
                return (ERROR[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(ERROR));
            }
        }

        /// <summary>
        /// Shared JNI registry for the outer exception class; the constructors, instance calls and
        /// class_ref all resolve through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/ReaderException", typeof(ReaderException));

        /// <summary>
        /// Each cb_ field caches the callback delegate built on first request by its Get...Handler
        /// method, so one delegate instance stays reachable while Java may call it.
        /// </summary>
        static Delegate cb_GetDescribe;
        static Delegate cb_GetErrorCode;
        static Delegate cb_GetInfo;
        static Delegate cb_GetInternalErrorCode;
        static Delegate cb_GetERROR;

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            // Together with ThresholdType, tells the runtime which Java class and managed type
            // this wrapper binds, so it can tell calls on a ReaderException apart from calls on a
            // managed subclass of it.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java exception that already exists, such as one thrown by
        /// Java code; no new Java object is created.
        /// </summary>
        protected ReaderException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(Lcom/garveza/ReaderException$ERROR;I)V", "")]
        public unsafe ReaderException(ERROR error, int incode) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Lcom/garveza/ReaderException$ERROR;I)V";
            // A non-zero handle means the Java side already created and bound this peer, and
            // allocating another Java object would leave two objects for one wrapper, so the
            // constructor returns early.
            if (Handle != IntPtr.Zero)
                return;
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(error == null ? IntPtr.Zero : error.Handle);
                __args[1] = new JniArgumentValue(incode);
                // StartCreateInstance allocates the Java object for the runtime type, and
                // SetHandle binds it to this wrapper before the Java constructor runs, so
                // callbacks made during construction can find the managed peer;
                // FinishCreateInstance then runs the constructor with the same arguments.
                var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                // Keeps the managed enum wrapper reachable until the JNI call has used its handle,
                // so finalization cannot release that handle mid-call.
                GC.KeepAlive(error);
            }
        }

        /// <summary>
        /// Follows the same sequence as the two-argument form, plus an info string converted to a
        /// Java string reference that the finally block deletes whether construction succeeds or
        /// throws.
        /// </summary>
        [Register(".ctor", "(Lcom/garveza/ReaderException$ERROR;ILjava/lang/String;)V", "")]
        public unsafe ReaderException(ERROR error, int incode, string info) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Lcom/garveza/ReaderException$ERROR;ILjava/lang/String;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr native_info = JNIEnv.NewString(info);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(error == null ? IntPtr.Zero : error.Handle);
                __args[1] = new JniArgumentValue(incode);
                __args[2] = new JniArgumentValue(native_info);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_info);
                GC.KeepAlive(error);
            }
        }

        /// <summary>
        /// Takes the error kind and info string without an integer code; the info reference is
        /// deleted in finally, as in the other forms.
        /// </summary>
        [Register(".ctor", "(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", "")]
        public unsafe ReaderException(ERROR error, string info) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr native_info = JNIEnv.NewString(info);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(error == null ? IntPtr.Zero : error.Handle);
                __args[1] = new JniArgumentValue(native_info);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_info);
                GC.KeepAlive(error);
            }
        }

        /// <summary>
        /// Builds the exception from a message alone, with no error kind; the message reference is
        /// created before the try, so the finally block always has it to delete.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;)V", "")]
        public unsafe ReaderException(string message) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Ljava/lang/String;)V";
            if (Handle != IntPtr.Zero)
                return;
            IntPtr native_message = JNIEnv.NewString(message);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_message);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_message);
            }
        }

        /// <summary>
        /// Returns the delegate the runtime registers as the native implementation of GetDescribe
        /// when a managed subclass overrides Describe; it is created once and stored in
        /// cb_GetDescribe.
        /// </summary>
        static Delegate GetGetDescribeHandler()
        {
            if (cb_GetDescribe == null)
                cb_GetDescribe = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetDescribe));
            return cb_GetDescribe;
        }

        /// <summary>
        /// Java calls this for GetDescribe on an object whose managed type overrides it. It finds
        /// the existing managed peer without taking ownership of the caller's reference, reads the
        /// possibly overridden Describe, and returns a new Java string reference.
        /// </summary>
        static IntPtr n_GetDescribe(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderException>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.Describe);
        }

        /// <summary>
        /// Protected, so only subclasses read it; the virtual JNI call returns a Java string as a
        /// local reference, which GetString copies into a managed string and then releases.
        /// </summary>
        protected virtual unsafe string Describe
        {
            [Register("GetDescribe", "()Ljava/lang/String;", "GetGetDescribeHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("GetDescribe.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetErrorCodeHandler()
        {
            if (cb_GetErrorCode == null)
                cb_GetErrorCode = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetErrorCode));
            return cb_GetErrorCode;
        }

        static IntPtr n_GetErrorCode(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderException>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.ErrorCode);
        }

        /// <summary>
        /// Returns the code as a string, unlike InternalErrorCode, which returns an int from a
        /// separate Java method.
        /// </summary>
        protected virtual unsafe string ErrorCode
        {
            [Register("GetErrorCode", "()Ljava/lang/String;", "GetGetErrorCodeHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("GetErrorCode.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetInfoHandler()
        {
            if (cb_GetInfo == null)
                cb_GetInfo = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetInfo));
            return cb_GetInfo;
        }

        static IntPtr n_GetInfo(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderException>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.Info);
        }

        /// <summary>
        /// Uses the same call pattern as Describe, going through the Java GetInfo method.
        /// </summary>
        protected virtual unsafe string Info
        {
            [Register("GetInfo", "()Ljava/lang/String;", "GetGetInfoHandler")]
            get
            {
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("GetInfo.()Ljava/lang/String;", this, null);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetInternalErrorCodeHandler()
        {
            if (cb_GetInternalErrorCode == null)
                cb_GetInternalErrorCode = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetInternalErrorCode));
            return cb_GetInternalErrorCode;
        }

        /// <summary>
        /// Returns the int directly, because primitive results need no reference conversion on
        /// either side.
        /// </summary>
        static int n_GetInternalErrorCode(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderException>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.InternalErrorCode;
        }

        /// <summary>
        /// Public, unlike the three string getters above; the int comes straight back from the JNI
        /// call with no reference to release.
        /// </summary>
        public virtual unsafe int InternalErrorCode
        {
            [Register("GetInternalErrorCode", "()I", "GetGetInternalErrorCodeHandler")]
            get
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("GetInternalErrorCode.()I", this, null);
            }
        }

        static Delegate GetGetERRORHandler()
        {
            if (cb_GetERROR == null)
                cb_GetERROR = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetERROR));
            return cb_GetERROR;
        }

        /// <summary>
        /// Returns a new local reference to the enum value for Java to take over; the value comes
        /// from the managed GetERROR, which a subclass may override.
        /// </summary>
        static IntPtr n_GetERROR(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderException>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle(__this.GetERROR());
        }

        /// <summary>
        /// A method rather than a property, but with the same pattern: GetObject wraps the returned
        /// enum reference and takes ownership of the local reference.
        /// </summary>
        [Register("GetERROR", "()Lcom/garveza/ReaderException$ERROR;", "GetGetERRORHandler")]
        public virtual unsafe ERROR GetERROR()
        {
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("GetERROR.()Lcom/garveza/ReaderException$ERROR;", this, null);
            return Java.Lang.Object.GetObject<ERROR>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }
}
