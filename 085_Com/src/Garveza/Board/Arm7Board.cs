/*
 * Lets .NET code use two Java classes through JNI. VirualFactualants is a managed peer: its two
 * int properties read and write Java instance fields by name and type descriptor, and its
 * constructor creates the Java object. IArm7BoardInvoker wraps an existing Java object that must
 * be an instance of com.garveza.board.Arm7Board. Its public methods look up and call Java methods
 * on that object's own class. Its static n_ methods handle the other direction: they unpack JNI
 * arguments, call the managed interface and turn the results back into Java values.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza.Board
{
    [Register("com/garveza/board/VirualFactualants", DoNotGenerateAcw = true)]
    public class VirualFactualants : Java.Lang.Object
    {
        /// <summary>
        /// Resolves members by Java class name. This one static instance is shared by every object,
        /// and all field access, class_ref, ThresholdClass and the constructor go through it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/board/VirualFactualants", typeof(VirualFactualants));

        [Register("phicsant")]
        public int Phicsant
        {
            get { return _members.InstanceFields.GetInt32Value("phicsant.I", this); }
            set { _members.InstanceFields.SetValue("phicsant.I", this, value); }
        }

        [Register("virualant")]
        public int Virualant
        {
            get { return _members.InstanceFields.GetInt32Value("virualant.I", this); }
            set { _members.InstanceFields.SetValue("virualant.I", this, value); }
        }

        internal static IntPtr class_ref
        {
            // The handle of the Java class that _members holds, which is the same value
            // ThresholdClass returns.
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
        /// Wraps a Java object that already exists; transfer says whether this peer takes ownership
        /// of the reference.
        /// </summary>
        protected VirualFactualants(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [Register(".ctor", "(II)V", "")]
        public unsafe VirualFactualants(int v, int p) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If the base constructor already left a handle, the Java object exists and no second
            // one is created.
            if (Handle != IntPtr.Zero)
                return;

            JniArgumentValue* __args = stackalloc JniArgumentValue[2];
            __args[0] = new JniArgumentValue(v);
            __args[1] = new JniArgumentValue(p);
            // These three calls must stay in this order. StartCreateInstance makes the Java
            // instance for GetType() with the (II)V signature, SetHandle gives its local reference
            // to this peer, and FinishCreateInstance completes construction with the same v and p
            // arguments.
            var __r = _members.InstanceMethods.StartCreateInstance("(II)V", GetType(), __args);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(II)V", this, __args);
        }
    }

    [Register("com/garveza/board/Arm7Board", DoNotGenerateAcw = true)]
    internal class IArm7BoardInvoker : Java.Lang.Object, IArm7Board
    {
        /// <summary>
        /// The static members describe the Arm7Board type itself; the per-instance calls below use
        /// class_ref instead.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/board/Arm7Board", typeof(IArm7BoardInvoker));

        /// <summary>
        /// A global reference to the runtime class of the wrapped object, set in the constructor
        /// and released in Dispose. Method IDs are looked up against it, so the object's actual
        /// class is searched rather than only the declared type.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Each cb_ field caches one delegate that all instances share. Each id_ field caches a JNI
        /// method ID for its own instance and is filled on first call; IntPtr.Zero means it has not
        /// been looked up yet.
        /// </summary>
        static Delegate cb_GetIP_arm7b;
        IntPtr id_GetIP_arm7b;
        static Delegate cb_GpioGet_arm7b;
        IntPtr id_GpioGet_arm7b;
        static Delegate cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_;
        IntPtr id_GpioSet_arm7b_arrayLcom_garveza_GPioPin_;
        static Delegate cb_ResetModule_arm7b;
        IntPtr id_ResetModule_arm7b;
        static Delegate cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        IntPtr id_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;

        static IntPtr java_class_ref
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
            get { return class_ref; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        public static IArm7Board GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<IArm7Board>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            // Runs before the base constructor because Validate is called in its argument list. A
            // handle of another class fails here with an InvalidCastException that names the
            // actual class.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance(handle) + "' to type 'com.garveza.board.Arm7Board'.");
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // The global reference is released and then set to zero, so a second Dispose skips the
            // delete.
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IArm7BoardInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // GetObjectClass returns a local reference. It is promoted to a global one so it
            // outlives the current JNI frame, and then the local one is freed.
            IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
            class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate GetGetIP_arm7bHandler()
        {
            // Creates the wrapper delegate on the first request and returns the same one
            // afterwards.
            if (cb_GetIP_arm7b == null)
                cb_GetIP_arm7b = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetIP_arm7b));
            return cb_GetIP_arm7b;
        }

        /// <summary>
        /// Handles calls that arrive from Java. It binds native__this to its managed peer without
        /// taking ownership, calls GetIP_arm7b and returns the strings as a new Java array.
        /// </summary>
        static IntPtr n_GetIP_arm7b(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IArm7Board>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewArray(__this.GetIP_arm7b());
        }

        public String[] GetIP_arm7b()
        {
            if (id_GetIP_arm7b == IntPtr.Zero)
                id_GetIP_arm7b = JNIEnv.GetMethodID(class_ref, "GetIP_arm7b", "()[Ljava/lang/String;");
            // CallObjectMethod returns a local reference. TransferLocalRef lets GetArray release
            // that reference after copying the elements into a string array.
            return (string[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_GetIP_arm7b), JniHandleOwnership.TransferLocalRef, typeof(string));
        }

        static Delegate GetGpioGet_arm7bHandler()
        {
            if (cb_GpioGet_arm7b == null)
                cb_GpioGet_arm7b = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GpioGet_arm7b));
            return cb_GpioGet_arm7b;
        }

        static IntPtr n_GpioGet_arm7b(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IArm7Board>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the managed GPioPin array into a new Java array for the caller.
            return JNIEnv.NewArray<GPioPin>(__this.GpioGet_arm7b());
        }

        public GPioPin[] GpioGet_arm7b()
        {
            if (id_GpioGet_arm7b == IntPtr.Zero)
                id_GpioGet_arm7b = JNIEnv.GetMethodID(class_ref, "GpioGet_arm7b", "()[Lcom/garveza/GPioPin;");
            // Follows the same path as GetIP_arm7b, except the elements are converted to GPioPin.
            return (GPioPin[])JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_GpioGet_arm7b), JniHandleOwnership.TransferLocalRef, typeof(GPioPin));
        }

        static Delegate GetGpioSet_arm7b_arrayLcom_garveza_GPioPin_Handler()
        {
            if (cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ == null)
                cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_Z(n_GpioSet_arm7b_arrayLcom_garveza_GPioPin_));
            return cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_;
        }

        static bool n_GpioSet_arm7b_arrayLcom_garveza_GPioPin_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = Java.Lang.Object.GetObject<IArm7Board>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Java array is read without taking ownership, because the caller still holds it.
            var p0 = (GPioPin[])JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(GPioPin));
            bool __ret = __this.GpioSet_arm7b(p0);
            // Any changes the managed method makes to the elements are written back into the
            // caller's Java array; a null array skips this step.
            if (p0 != null)
                JNIEnv.CopyArray<GPioPin>(p0, native_p0);
            return __ret;
        }

        public unsafe bool GpioSet_arm7b(GPioPin[] p0)
        {
            if (id_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ == IntPtr.Zero)
                id_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ = JNIEnv.GetMethodID(class_ref, "GpioSet_arm7b", "([Lcom/garveza/GPioPin;)Z");
            // Copies the managed array into a new Java array for the call.
            IntPtr native_p0 = JNIEnv.NewArray<GPioPin>(p0);
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(native_p0);
            var __rsval = JNIEnv.CallBooleanMethod(Handle, id_GpioSet_arm7b_arrayLcom_garveza_GPioPin_, __args);
            if (p0 != null)
            {
                // After the call, the Java array is copied back into p0 so element changes made on
                // the Java side reach the caller, and then the local reference is freed. When p0
                // is null, neither step runs.
                JNIEnv.CopyArray<GPioPin>(native_p0, p0);
                JNIEnv.DeleteLocalRef(native_p0);
            }
            return __rsval;
        }

        static Delegate GetResetModule_arm7bHandler()
        {
            if (cb_ResetModule_arm7b == null)
                cb_ResetModule_arm7b = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_ResetModule_arm7b));
            return cb_ResetModule_arm7b;
        }

        static void n_ResetModule_arm7b(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<IArm7Board>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The managed implementation does the work, and nothing is returned to Java.
            __this.ResetModule_arm7b();
        }

        public void ResetModule_arm7b()
        {
            if (id_ResetModule_arm7b == IntPtr.Zero)
                id_ResetModule_arm7b = JNIEnv.GetMethodID(class_ref, "ResetModule_arm7b", "()V");
            // The method ID is looked up on first use and reused after that.
            JNIEnv.CallVoidMethod(Handle, id_ResetModule_arm7b);
        }

        static Delegate GetSetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler()
        {
            if (cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
                cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLLL_V(n_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_));
            return cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        }

        static void n_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
        {
            var __this = Java.Lang.Object.GetObject<IArm7Board>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Each of the three Java strings becomes a managed string without taking ownership,
            // and they are passed on in the same order.
            string p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString(native_p1, JniHandleOwnership.DoNotTransfer);
            string p2 = JNIEnv.GetString(native_p2, JniHandleOwnership.DoNotTransfer);
            __this.SetIP_arm7b(p0, p1, p2);
        }

        public unsafe void SetIP_arm7b(string p0, string p1, string p2)
        {
            if (id_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "SetIP_arm7b", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
            // Each argument becomes a new Java string held as a local reference. All three are
            // deleted once the call returns.
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            IntPtr native_p2 = JNIEnv.NewString(p2);
            JValue* __args = stackalloc JValue[3];
            __args[0] = new JValue(native_p0);
            __args[1] = new JValue(native_p1);
            __args[2] = new JValue(native_p2);
            JNIEnv.CallVoidMethod(Handle, id_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef(native_p0);
            JNIEnv.DeleteLocalRef(native_p1);
            JNIEnv.DeleteLocalRef(native_p2);
        }
    }
}
