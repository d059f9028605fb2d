/*
 * Maps a Java class and its nested types onto .NET through JNI. Each managed type holds a static
 * JniPeerMembers table keyed by its Java class name, and every constructor, method, field or enum
 * constant it exposes is reached by passing a "name.descriptor" key to that table. The nested
 * parameter and result constructors pass the outer Custom object as their only JNI argument, and
 * they create a Java object only when no handle is set yet. ZENSAVIO_CustomParam also exposes
 * static n_ callbacks and cached delegates, so Java calls to its virtual methods can run managed
 * overrides. Byte arrays are copied into Java before each call and copied back afterwards, in both
 * call directions.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Com.Garveza
{
    /// <summary>
    /// Binds the existing Java class com/garveza/Custom. DoNotGenerateAcw means no Java
    /// wrapper class is emitted for it, so the Java library must already contain this class at run
    /// time.
    /// </summary>
    [global::Android.Runtime.Register("com/garveza/Custom", DoNotGenerateAcw = true)]
    public class Custom : global::Java.Lang.Object
    {
        /// <summary>
        /// JNI class handle for com/garveza/Custom. Nested types declare their own class_ref
        /// with new, so each one resolves its own Java class.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                // Same handle that ThresholdClass returns below; both read it from the single
                // _members table.
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Lookup table for every JNI member of Custom. The Java class name must match the library
        /// class exactly, and the Type argument ties the table to this managed type. Nested types
        /// declare their own _members, which hides this one inside their bodies, so each nested
        /// type resolves members on its own Java class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/Custom", typeof(Custom));

        /// <summary>
        /// Returning this type's own table keeps calls made through a base reference routed to
        /// com/garveza/Custom.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType report which Java class and managed type this level of
        /// the hierarchy belongs to. Every nested type overrides them again, so each level reports
        /// its own class rather than Custom's.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object instead of creating one. transfer tells the base how to
        /// treat javaReference, for example whether the passed local reference is released after
        /// the peer takes its own.
        /// </summary>
        protected Custom(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe Custom() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // ()V is the JNI descriptor of the Java constructor that takes no arguments and
            // returns void.
            const string __id = "()V";
            // The base call stores IntPtr.Zero. If a handle is set by this point anyway, that Java
            // object is kept, and no second instance is created.
            if (Handle != IntPtr.Zero)
                return;

            // Passes the runtime type rather than typeof(Custom), so a managed subclass is taken
            // into account when the Java object is created. null means the constructor gets no
            // arguments.
            var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), null);
            // The handle has to be stored before FinishCreateInstance, which completes
            // construction on this peer. TransferLocalRef makes the peer the owner of the new
            // local reference.
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        /// <summary>
        /// Wraps the Java enum nested in Custom. The class is sealed and its constructor internal,
        /// so instances come only from the static properties, ValueOf, Values, or the runtime
        /// wrapping an existing Java reference.
        /// </summary>
        [global::Android.Runtime.Register("com/garveza/Custom$CustomCmdType", DoNotGenerateAcw = true)]
        public sealed class CustomCmdType : global::Java.Lang.Enum
        {
            /// <summary>
            /// Each property access performs a JNI static field read. The field descriptor after
            /// the dot must stay "Lcom/garveza/Custom$CustomCmdType;", or the lookup fails.
            /// </summary>
            [Register("ALIEN_Higgs2_FullLoadImage")]
            public static CustomCmdType ALIENHiggs2FullLoadImage => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ALIEN_Higgs2_FullLoadImage.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("ALIEN_Higgs2_PartialLoadImage")]
            public static CustomCmdType ALIENHiggs2PartialLoadImage => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ALIEN_Higgs2_PartialLoadImage.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("ALIEN_Higgs3_BlockPermaLock")]
            public static CustomCmdType ALIENHiggs3BlockPermaLock => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ALIEN_Higgs3_BlockPermaLock.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("ALIEN_Higgs3_BlockReadLock")]
            public static CustomCmdType ALIENHiggs3BlockReadLock => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ALIEN_Higgs3_BlockReadLock.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("ALIEN_Higgs3_FastLoadImage")]
            public static CustomCmdType ALIENHiggs3FastLoadImage => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ALIEN_Higgs3_FastLoadImage.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("ALIEN_Higgs3_LoadImage")]
            public static CustomCmdType ALIENHiggs3LoadImage => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ALIEN_Higgs3_LoadImage.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            /// <summary>
            /// Register keeps the Java spelling with its underscores, and only the C# property
            /// names drop them. ValueOf therefore needs the Java form, such as "IMPINJ_M4_Qt" and
            /// not "IMPINJM4Qt".
            /// </summary>
            [Register("IMPINJ_M4_Qt")]
            public static CustomCmdType IMPINJM4Qt => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("IMPINJ_M4_Qt.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("ZENSAVIO_ChangeAreaLock")]
            public static CustomCmdType ZENSAVIOChangeAreaLock => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ZENSAVIO_ChangeAreaLock.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("ZENSAVIO_ChangeAreaLockWithoutPwd")]
            public static CustomCmdType ZENSAVIOChangeAreaLockWithoutPwd => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ZENSAVIO_ChangeAreaLockWithoutPwd.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("ZENSAVIO_ChangeAreaPwd")]
            public static CustomCmdType ZENSAVIOChangeAreaPwd => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("ZENSAVIO_ChangeAreaPwd.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            /// <summary>
            /// TransferLocalRef lets the wrapper take over the local reference returned by the
            /// static field read, so the caller has no reference to delete.
            /// </summary>
            [Register("NXP_Calibrate")]
            public static CustomCmdType NXPCalibrate => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("NXP_Calibrate.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("NXP_ChangeEAS")]
            public static CustomCmdType NXPChangeEAS => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("NXP_ChangeEAS.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("NXP_EASAlarm")]
            public static CustomCmdType NXPEASAlarm => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("NXP_EASAlarm.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("NXP_ResetReadProtect")]
            public static CustomCmdType NXPResetReadProtect => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("NXP_ResetReadProtect.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            [Register("NXP_SetReadProtect")]
            public static CustomCmdType NXPSetReadProtect => global::Java.Lang.Object.GetObject<CustomCmdType>(_members.StaticFields.GetObjectValue("NXP_SetReadProtect.Lcom/garveza/Custom$CustomCmdType;").Handle, JniHandleOwnership.TransferLocalRef);
            internal static IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [Register("valueOf", "(Ljava/lang/String;)Lcom/garveza/Custom$CustomCmdType;", "")]
            public unsafe static CustomCmdType ValueOf(string name)
            {
                // Creates a Java string as a local reference. The finally block deletes it whether
                // valueOf returns or throws. A name that matches no constant makes Java's valueOf
                // throw, and that exception surfaces here.
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    // One stack slot for the single String argument. It lives only until this
                    // method returns, which is after the call has finished with it.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_name);
                    // The key is the method name, a dot, then the JNI descriptor: it takes a
                    // java.lang.String and returns this enum type.
                    var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/garveza/Custom$CustomCmdType;", __args);
                    // GetObject takes ownership of the returned local reference and hands back the
                    // managed wrapper for that Java constant.
                    return global::Java.Lang.Object.GetObject<CustomCmdType>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            [Register("values", "()[Lcom/garveza/Custom$CustomCmdType;", "")]
            public unsafe static CustomCmdType[] Values()
            {
                // values() returns a new Java array in declaration order. GetArray copies it into
                // a managed CustomCmdType[], wrapping each element, and TransferLocalRef has the
                // Java array reference released afterwards.
                return (CustomCmdType[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/garveza/Custom$CustomCmdType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(CustomCmdType));
            }

            /// <summary>
            /// The $ form is the JNI name of a class nested in com/garveza/Custom. Inside this
            /// type, the name _members resolves to this table, not the outer Custom table.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/Custom$CustomCmdType", typeof(CustomCmdType));

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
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
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal, so code outside this assembly cannot make new enum instances. It can only
            /// obtain wrappers for existing Java constants.
            /// </summary>
            internal CustomCmdType(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        /// <summary>
        /// Abstract base for command parameters. ZENSAVIO_CustomParam derives from it, and
        /// CustomParaInvoker supplies a concrete type for Java objects whose declared type is this
        /// one.
        /// </summary>
        [global::Android.Runtime.Register("com/garveza/Custom$CustomPara", DoNotGenerateAcw = true)]
        public abstract class CustomPara : global::Java.Lang.Object
        {
            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::Android.Runtime.Register(".ctor", "(Lcom/garveza/Custom;)V", "")]
            public unsafe CustomPara(Custom __self) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The signature is built from the declaring type, giving
                // "(Lcom/garveza/Custom;)V". This must match the Java inner class constructor
                // exactly.
                string __id = "(L" + JNIEnv.GetJniName(GetType().DeclaringType) + ";)V";
                // Same early return as in Custom's constructor. The descriptor string is built
                // before the check, but it is used only when a Java object is actually created.
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // The outer instance is the constructor's only JNI argument. A null __self is
                    // sent to Java as a null reference, and the Java constructor decides what
                    // happens then.
                    __args[0] = new JniArgumentValue(__self == null ? IntPtr.Zero : __self.Handle);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // Keeps __self reachable until the JNI calls are done. Without this, the
                    // collector could finalize the outer object and release its handle while Java
                    // is still using it.
                    GC.KeepAlive(__self);
                }
            }

            /// <summary>
            /// CustomParaInvoker registers the same Java name, but it has a separate table whose
            /// managed type is the invoker.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/Custom$CustomPara", typeof(CustomPara));

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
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
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wrapping constructor used for existing Java objects, and the one CustomParaInvoker
            /// chains to.
            /// </summary>
            protected CustomPara(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }

        /// <summary>
        /// Concrete subclass for Java references typed as the abstract CustomPara. It overrides
        /// JniPeerMembers and ThresholdType but not ThresholdClass, so the class handle still comes
        /// from CustomPara's override.
        /// </summary>
        [global::Android.Runtime.Register("com/garveza/Custom$CustomPara", DoNotGenerateAcw = true)]
        internal class CustomParaInvoker : CustomPara
        {
            /// <summary>
            /// Takes the same handle and ownership pair as CustomPara's wrapping constructor and
            /// passes them straight through.
            /// </summary>
            public CustomParaInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
            {
            }

            /// <summary>
            /// Because typeof(CustomParaInvoker) is given here, ThresholdType reports the invoker
            /// type instead of CustomPara.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/Custom$CustomPara", typeof(CustomParaInvoker));

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }
        }

        /// <summary>
        /// Abstract base for command results, built like CustomPara. ZENSAVIO_CustomResult derives
        /// from it, and CustomResultInvoker wraps Java objects typed as this class.
        /// </summary>
        [global::Android.Runtime.Register("com/garveza/Custom$CustomResult", DoNotGenerateAcw = true)]
        public abstract class CustomResult : global::Java.Lang.Object
        {
            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::Android.Runtime.Register(".ctor", "(Lcom/garveza/Custom;)V", "")]
            public unsafe CustomResult(Custom __self) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // For this class DeclaringType is Custom, so the string evaluates to
                // "(Lcom/garveza/Custom;)V", which matches the Register attribute above.
                string __id = "(L" + JNIEnv.GetJniName(GetType().DeclaringType) + ";)V";
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // The outer Custom handle, or a Java null when __self is null, goes into the
                    // single argument slot.
                    __args[0] = new JniArgumentValue(__self == null ? IntPtr.Zero : __self.Handle);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // Holds the outer object until the Java constructor and FinishCreateInstance
                    // have both run.
                    GC.KeepAlive(__self);
                }
            }

            /// <summary>
            /// Separate table for the Java class Custom$CustomResult. Field and method lookups made
            /// in this type go through it.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/Custom$CustomResult", typeof(CustomResult));

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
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
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wrapping constructor for existing Java result objects; CustomResultInvoker chains to
            /// it.
            /// </summary>
            protected CustomResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }


        /// <summary>
        /// Concrete subclass for Java references typed as the abstract CustomResult. Like
        /// CustomParaInvoker, it inherits ThresholdClass and overrides only the member table and
        /// ThresholdType.
        /// </summary>
        [global::Android.Runtime.Register("com/garveza/Custom$CustomResult", DoNotGenerateAcw = true)]
        internal class CustomResultInvoker : CustomResult
        {
            public CustomResultInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
            {
            }

            /// <summary>
            /// typeof(CustomResultInvoker) makes ManagedPeerType, and so ThresholdType, report the
            /// invoker type.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/Custom$CustomResult", typeof(CustomResultInvoker));

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }
        }


        /// <summary>
        /// Parameters for the ZENSAVIO commands: lock an area with a password, lock it without one,
        /// or change its password. Java subclasses of this type can be surfaced as managed
        /// overrides through the n_ callbacks.
        /// </summary>
        [global::Android.Runtime.Register("com/garveza/Custom$ZENSAVIO_CustomParam", DoNotGenerateAcw = true)]
        public class ZENSAVIO_CustomParam : global::Com.Garveza.Custom.CustomPara
        {
            /// <summary>
            /// Delegate for the Java-to-managed AP callback. It is built on first request and then
            /// reused, so later registrations get the same delegate.
            /// </summary>
            static Delegate? cb_AP;
#pragma warning disable 0169
            /// <summary>
            /// Named as a string in the third Register argument on AP, so no C# code calls it by
            /// name. It returns the delegate wrapped by JNINativeWrapper around n_AP.
            /// </summary>
            static Delegate GetAPHandler()
            {
                if (cb_AP == null)
                    cb_AP = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_AP);
                return cb_AP;
            }

            /// <summary>
            /// Entry point when Java calls AP on an object with a managed peer. native__this is
            /// borrowed from the caller, hence DoNotTransfer. The managed result is copied into a
            /// new Java byte array, returned as a local reference.
            /// </summary>
            static IntPtr n_AP(IntPtr jnienv, IntPtr native__this)
            {
                return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).AP());
            }
#pragma warning restore 0169

            internal new static IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::Android.Runtime.Register("AP", "()[B", "GetAPHandler")]
            public virtual unsafe byte[] AP()
            {
                const string __id = "AP.()[B";
                // The call is virtual, so a Java override of AP runs. The returned Java byte[] is
                // copied into a new managed byte[], and its local reference is released because of
                // TransferLocalRef.
                return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
            }

            static Delegate? cb_Area;
#pragma warning disable 0169
            static Delegate GetAreaHandler()
            {
                if (cb_Area == null)
                    cb_Area = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_B)n_Area);
                return cb_Area;
            }

            /// <summary>
            /// Java byte is signed, hence sbyte: a stored 0xFF arrives as -1.
            /// </summary>
            static sbyte n_Area(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Area();
            }
#pragma warning restore 0169

            [global::Android.Runtime.Register("Area", "()B", "GetAreaHandler")]
            public virtual unsafe sbyte Area()
            {
                const string __id = "Area.()B";
                // Descriptor ()B: no arguments and a Java byte result, read through the
                // signed-byte call.
                return _members.InstanceMethods.InvokeVirtualSByteMethod(__id, this, null);
            }

            static Delegate? cb_NewAPwd;
#pragma warning disable 0169
            static Delegate GetNewAPwdHandler()
            {
                if (cb_NewAPwd == null)
                    cb_NewAPwd = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_NewAPwd);
                return cb_NewAPwd;
            }

            /// <summary>
            /// Same path as n_AP: the managed NewAPwd result is copied into a new Java byte array
            /// for the caller.
            /// </summary>
            static IntPtr n_NewAPwd(IntPtr jnienv, IntPtr native__this)
            {
                return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).NewAPwd());
            }
#pragma warning restore 0169

            [global::Android.Runtime.Register("NewAPwd", "()[B", "GetNewAPwdHandler")]
            public virtual unsafe byte[] NewAPwd()
            {
                const string __id = "NewAPwd.()[B";
                // Returns a managed copy of the Java array. Changing the returned byte[] does not
                // alter the Java object's data.
                return (byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
            }

            static Delegate? cb_Payload;
#pragma warning disable 0169
            static Delegate GetPayloadHandler()
            {
                if (cb_Payload == null)
                    cb_Payload = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_S)n_Payload);
                return cb_Payload;
            }

            /// <summary>
            /// Java short is a signed 16-bit value, so the range is -32768 to 32767, and 0xFFFF
            /// arrives as -1.
            /// </summary>
            static short n_Payload(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Payload();
            }
#pragma warning restore 0169

            [global::Android.Runtime.Register("Payload", "()S", "GetPayloadHandler")]
            public virtual unsafe short Payload()
            {
                const string __id = "Payload.()S";
                // Descriptor ()S: no arguments and a Java short result, read through the Int16
                // call.
                return _members.InstanceMethods.InvokeVirtualInt16Method(__id, this, null);
            }

            /// <summary>
            /// Holds the delegate for the Java-to-managed Set_ChangeAreaLock callback. The long
            /// name encodes the parameter descriptor so overloads would not clash.
            /// </summary>
            static Delegate? cb_Set_ChangeAreaLock_SarrayBBSarrayBLcom_garveza_TagFilter_;
#pragma warning disable 0169
            static Delegate GetSet_ChangeAreaLock_SarrayBBSarrayBLcom_garveza_TagFilter_Handler()
            {
                if (cb_Set_ChangeAreaLock_SarrayBBSarrayBLcom_garveza_TagFilter_ == null)
                    cb_Set_ChangeAreaLock_SarrayBBSarrayBLcom_garveza_TagFilter_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPSLBSLL_V)n_Set_ChangeAreaLock_SarrayBBSarrayBLcom_garveza_TagFilter_);
                return cb_Set_ChangeAreaLock_SarrayBBSarrayBLcom_garveza_TagFilter_;
            }

            /// <summary>
            /// Java-to-managed path: the Java arrays are copied into managed arrays, the managed
            /// method runs, and the arrays are then copied back. Any in-place change made by a
            /// managed override therefore shows up in the caller's Java arrays.
            /// </summary>
            static void n_Set_ChangeAreaLock_SarrayBBSarrayBLcom_garveza_TagFilter_(IntPtr jnienv, IntPtr native__this, short timeout, IntPtr native_ap, sbyte area, short payload, IntPtr native_pwd, IntPtr native_tf)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // The managed copies are separate from the Java arrays, which is why the copy-back
                // after the call is needed.
                var ap = (byte[])JNIEnv.GetArray(native_ap, JniHandleOwnership.DoNotTransfer, typeof(byte));
                var pwd = (byte[])JNIEnv.GetArray(native_pwd, JniHandleOwnership.DoNotTransfer, typeof(byte));
                var tf = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter>(native_tf, JniHandleOwnership.DoNotTransfer);
                // Virtual call, so a managed override on a subclass runs here.
                __this.Set_ChangeAreaLock(timeout, ap, area, payload, pwd, tf);
                // Copy-back is skipped for an array that came back null.
                if (ap != null)
                    JNIEnv.CopyArray(ap, native_ap);
                if (pwd != null)
                    JNIEnv.CopyArray(pwd, native_pwd);
            }
#pragma warning restore 0169

            /// <summary>
            /// The descriptor (S[BBS[BLcom/garveza/TagFilter;)V reads as: short timeout,
            /// byte[] ap, byte area, short payload, byte[] pwd, TagFilter, returning void. Argument
            /// order must follow it.
            /// </summary>
            [global::Android.Runtime.Register("Set_ChangeAreaLock", "(S[BBS[BLcom/garveza/TagFilter;)V", "GetSet_ChangeAreaLock_SarrayBBSarrayBLcom_garveza_TagFilter_Handler")]
            public virtual unsafe void Set_ChangeAreaLock(short timeout, byte[] ap, sbyte area, short payload, byte[] pwd, global::Com.Garveza.ITagFilter? tf)
            {
                // The key pairs the method name with its full descriptor. Changing a parameter
                // type on either side breaks the lookup.
                const string __id = "Set_ChangeAreaLock.(S[BBS[BLcom/garveza/TagFilter;)V";
                // Java copies of both arrays are made before the call. The finally block copies
                // them back and deletes their local references.
                IntPtr native_ap = JNIEnv.NewArray(ap);
                IntPtr native_pwd = JNIEnv.NewArray(pwd);
                try
                {
                    // Six slots, in descriptor order: timeout (S), ap ([B), area (B), payload (S),
                    // pwd ([B), filter (TagFilter).
                    JniArgumentValue* __args = stackalloc JniArgumentValue[6];
                    __args[0] = new JniArgumentValue(timeout);
                    __args[1] = new JniArgumentValue(native_ap);
                    __args[2] = new JniArgumentValue(area);
                    __args[3] = new JniArgumentValue(payload);
                    __args[4] = new JniArgumentValue(native_pwd);
                    // The filter goes through its Java handle; a null filter is passed to Java as
                    // null.
                    __args[5] = new JniArgumentValue(tf == null ? IntPtr.Zero : ((global::Java.Lang.Object)tf).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                    // Whatever Java wrote into the arrays is copied back into the caller's ap and
                    // pwd, so they act as in/out buffers. A null array skips both the copy and the
                    // delete.
                    if (ap != null)
                    {
                        JNIEnv.CopyArray(native_ap, ap);
                        JNIEnv.DeleteLocalRef(native_ap);
                    }

                    if (pwd != null)
                    {
                        JNIEnv.CopyArray(native_pwd, pwd);
                        JNIEnv.DeleteLocalRef(native_pwd);
                    }
                    // Keeps every managed argument reachable until the Java call and the copy-back
                    // have finished.
                    GC.KeepAlive(ap);
                    GC.KeepAlive(pwd);
                    GC.KeepAlive(tf);
                }
            }

            /// <summary>
            /// Delegate for the Java-to-managed Set_ChangeAreaLockwithoutPwd callback, built once
            /// on first request.
            /// </summary>
            static Delegate? cb_Set_ChangeAreaLockwithoutPwd_SarrayBBBLcom_garveza_TagFilter_;
#pragma warning disable 0169
            static Delegate GetSet_ChangeAreaLockwithoutPwd_SarrayBBBLcom_garveza_TagFilter_Handler()
            {
                if (cb_Set_ChangeAreaLockwithoutPwd_SarrayBBBLcom_garveza_TagFilter_ == null)
                    cb_Set_ChangeAreaLockwithoutPwd_SarrayBBBLcom_garveza_TagFilter_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPSLBBL_V)n_Set_ChangeAreaLockwithoutPwd_SarrayBBBLcom_garveza_TagFilter_);
                return cb_Set_ChangeAreaLockwithoutPwd_SarrayBBBLcom_garveza_TagFilter_;
            }

            /// <summary>
            /// Only ap is an array in this descriptor, so it is the only value copied back. payload
            /// arrives as a signed Java byte.
            /// </summary>
            static void n_Set_ChangeAreaLockwithoutPwd_SarrayBBBLcom_garveza_TagFilter_(IntPtr jnienv, IntPtr native__this, short timeout, IntPtr native_ap, sbyte area, sbyte payload, IntPtr native_tf)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var ap = (byte[])JNIEnv.GetArray(native_ap, JniHandleOwnership.DoNotTransfer, typeof(byte));
                var tf = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter>(native_tf, JniHandleOwnership.DoNotTransfer);
                __this.Set_ChangeAreaLockwithoutPwd(timeout, ap, area, payload, tf);
                // Copies any change the managed method made to ap back into the Java array.
                if (ap != null)
                    JNIEnv.CopyArray(ap, native_ap);
            }
#pragma warning restore 0169

            /// <summary>
            /// The descriptor is (S[BBBLcom/garveza/TagFilter;)V, with payload as a byte. A
            /// value above 127 has to be passed as a negative sbyte, for example 0x80 as -128.
            /// </summary>
            [global::Android.Runtime.Register("Set_ChangeAreaLockwithoutPwd", "(S[BBBLcom/garveza/TagFilter;)V", "GetSet_ChangeAreaLockwithoutPwd_SarrayBBBLcom_garveza_TagFilter_Handler")]
            public virtual unsafe void Set_ChangeAreaLockwithoutPwd(short timeout, byte[] ap, sbyte area, sbyte payload, global::Com.Garveza.ITagFilter? tf)
            {
                const string __id = "Set_ChangeAreaLockwithoutPwd.(S[BBBLcom/garveza/TagFilter;)V";
                // Only one Java array is created here, because payload is a byte and not an array.
                IntPtr native_ap = JNIEnv.NewArray(ap);
                try
                {
                    // Five slots, in descriptor order: S, [B, B, B, TagFilter.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[5];
                    __args[0] = new JniArgumentValue(timeout);
                    __args[1] = new JniArgumentValue(native_ap);
                    __args[2] = new JniArgumentValue(area);
                    __args[3] = new JniArgumentValue(payload);
                    __args[4] = new JniArgumentValue(tf == null ? IntPtr.Zero : ((global::Java.Lang.Object)tf).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                    // Copy-back and delete apply to ap only; a null ap skips both.
                    if (ap != null)
                    {
                        JNIEnv.CopyArray(native_ap, ap);
                        JNIEnv.DeleteLocalRef(native_ap);
                    }

                    // Keeps ap and the filter reachable until the Java call and the copy-back are
                    // done.
                    GC.KeepAlive(ap);
                    GC.KeepAlive(tf);
                }
            }

            /// <summary>
            /// Delegate for the Java-to-managed Set_ChangeAreaPwd callback, cached after the first
            /// request.
            /// </summary>
            static Delegate? cb_Set_ChangeAreaPwd_SarrayBBarrayBarrayBLcom_garveza_TagFilter_;
#pragma warning disable 0169
            static Delegate GetSet_ChangeAreaPwd_SarrayBBarrayBarrayBLcom_garveza_TagFilter_Handler()
            {
                if (cb_Set_ChangeAreaPwd_SarrayBBarrayBarrayBLcom_garveza_TagFilter_ == null)
                    cb_Set_ChangeAreaPwd_SarrayBBarrayBarrayBLcom_garveza_TagFilter_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPSLBLLL_V)n_Set_ChangeAreaPwd_SarrayBBarrayBarrayBLcom_garveza_TagFilter_);
                return cb_Set_ChangeAreaPwd_SarrayBBarrayBarrayBLcom_garveza_TagFilter_;
            }

            /// <summary>
            /// Three arrays are copied out before the managed call and back afterwards, in the
            /// order ap, newpwd, pwd.
            /// </summary>
            static void n_Set_ChangeAreaPwd_SarrayBBarrayBarrayBLcom_garveza_TagFilter_(IntPtr jnienv, IntPtr native__this, short timeout, IntPtr native_ap, sbyte area, IntPtr native_newpwd, IntPtr native_pwd, IntPtr native_tf)
            {
                var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var ap = (byte[])JNIEnv.GetArray(native_ap, JniHandleOwnership.DoNotTransfer, typeof(byte));
                var newpwd = (byte[])JNIEnv.GetArray(native_newpwd, JniHandleOwnership.DoNotTransfer, typeof(byte));
                var pwd = (byte[])JNIEnv.GetArray(native_pwd, JniHandleOwnership.DoNotTransfer, typeof(byte));
                var tf = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter>(native_tf, JniHandleOwnership.DoNotTransfer);
                // Arguments reach the managed method in descriptor order, with newpwd before pwd.
                __this.Set_ChangeAreaPwd(timeout, ap, area, newpwd, pwd, tf);
                if (ap != null)
                    JNIEnv.CopyArray(ap, native_ap);
                if (newpwd != null)
                    JNIEnv.CopyArray(newpwd, native_newpwd);
                if (pwd != null)
                    JNIEnv.CopyArray(pwd, native_pwd);
            }
#pragma warning restore 0169

            /// <summary>
            /// The descriptor (S[BB[B[BLcom/garveza/TagFilter;)V orders the arguments as
            /// timeout, ap, area, newpwd, pwd, filter. The new password comes before the current
            /// one.
            /// </summary>
            [global::Android.Runtime.Register("Set_ChangeAreaPwd", "(S[BB[B[BLcom/garveza/TagFilter;)V", "GetSet_ChangeAreaPwd_SarrayBBarrayBarrayBLcom_garveza_TagFilter_Handler")]
            public virtual unsafe void Set_ChangeAreaPwd(short timeout, byte[] ap, sbyte area, byte[] newpwd, byte[] pwd, global::Com.Garveza.ITagFilter? tf)
            {
                // Every call needs the exact descriptor (S[BB[B[BLcom/garveza/TagFilter;)V, or the
                // method lookup fails.
                const string __id = "Set_ChangeAreaPwd.(S[BB[B[BLcom/garveza/TagFilter;)V";
                IntPtr native_ap = JNIEnv.NewArray(ap);
                IntPtr native_newpwd = JNIEnv.NewArray(newpwd);
                IntPtr native_pwd = JNIEnv.NewArray(pwd);
                try
                {
                    // Six slots: S, [B, B, [B, [B, TagFilter. Slot 3 holds the new password and
                    // slot 4 the current one.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[6];
                    __args[0] = new JniArgumentValue(timeout);
                    __args[1] = new JniArgumentValue(native_ap);
                    __args[2] = new JniArgumentValue(area);
                    __args[3] = new JniArgumentValue(native_newpwd);
                    __args[4] = new JniArgumentValue(native_pwd);
                    __args[5] = new JniArgumentValue(tf == null ? IntPtr.Zero : ((global::Java.Lang.Object)tf).Handle);
                    _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
                }
                finally
                {
                    // Each array is copied back from Java and its local reference deleted; a null
                    // array skips both steps.
                    if (ap != null)
                    {
                        JNIEnv.CopyArray(native_ap, ap);
                        JNIEnv.DeleteLocalRef(native_ap);
                    }

                    if (newpwd != null)
                    {
                        JNIEnv.CopyArray(native_newpwd, newpwd);
                        JNIEnv.DeleteLocalRef(native_newpwd);
                    }

                    if (pwd != null)
                    {
                        JNIEnv.CopyArray(native_pwd, pwd);
                        JNIEnv.DeleteLocalRef(native_pwd);
                    }
                    // All four managed arguments stay reachable until the Java call and every
                    // copy-back have finished.
                    GC.KeepAlive(ap);
                    GC.KeepAlive(newpwd);
                    GC.KeepAlive(pwd);
                    GC.KeepAlive(tf);
                }
            }

            /// <summary>
            /// Delegate for the Java-to-managed Tagfilter callback, created on first request.
            /// </summary>
            static Delegate? cb_Tagfilter;
#pragma warning disable 0169
            static Delegate GetTagfilterHandler()
            {
                if (cb_Tagfilter == null)
                    cb_Tagfilter = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_Tagfilter);
                return cb_Tagfilter;
            }

            /// <summary>
            /// ToLocalJniHandle gives Java a new local reference to the Java object behind the
            /// managed filter.
            /// </summary>
            static IntPtr n_Tagfilter(IntPtr jnienv, IntPtr native__this)
            {
                return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Tagfilter());
            }
#pragma warning restore 0169

            [global::Android.Runtime.Register("Tagfilter", "()Lcom/garveza/TagFilter;", "GetTagfilterHandler")]
            public virtual unsafe global::Com.Garveza.ITagFilter Tagfilter()
            {
                const string __id = "Tagfilter.()Lcom/garveza/TagFilter;";
                // Descriptor names the Java class com/garveza/TagFilter, while the managed result
                // is the ITagFilter interface. GetObject takes over the returned local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter>(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate? cb_Timeout;
#pragma warning disable 0169
            static Delegate GetTimeoutHandler()
            {
                if (cb_Timeout == null)
                    cb_Timeout = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_S)n_Timeout);
                return cb_Timeout;
            }

            /// <summary>
            /// Returns the managed Timeout result to Java as a Java short.
            /// </summary>
            static short n_Timeout(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Timeout();
            }
#pragma warning restore 0169

            [global::Android.Runtime.Register("Timeout", "()S", "GetTimeoutHandler")]
            public virtual unsafe short Timeout()
            {
                const string __id = "Timeout.()S";
                // Descriptor ()S: a virtual call with no arguments and a signed 16-bit result.
                return _members.InstanceMethods.InvokeVirtualInt16Method(__id, this, null);
            }

            /// <summary>
            /// Delegate for the Java-to-managed ToCmdByteData callback, cached after first use.
            /// </summary>
            static Delegate? cb_ToCmdByteData;
#pragma warning disable 0169
            static Delegate GetToCmdByteDataHandler()
            {
                if (cb_ToCmdByteData == null)
                    cb_ToCmdByteData = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_ToCmdByteData);
                return cb_ToCmdByteData;
            }

            /// <summary>
            /// Unlike AP and NewAPwd, this returns java.lang.Byte objects.
            /// NewArray&lt;Java.Lang.Byte&gt; builds an object array whose elements are references,
            /// not primitive bytes.
            /// </summary>
            static IntPtr n_ToCmdByteData(IntPtr jnienv, IntPtr native__this)
            {
                return JNIEnv.NewArray<global::Java.Lang.Byte>(global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.ZENSAVIO_CustomParam>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).ToCmdByteData());
            }
#pragma warning restore 0169

            /// <summary>
            /// Table for Custom$ZENSAVIO_CustomParam. Every method and callback in this class
            /// resolves its JNI member through it.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/Custom$ZENSAVIO_CustomParam", typeof(ZENSAVIO_CustomParam));

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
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
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Descriptor ()[Ljava/lang/Byte;: the result is an array of boxed Byte objects, not a
            /// primitive byte[].
            /// </summary>
            [global::Android.Runtime.Register("ToCmdByteData", "()[Ljava/lang/Byte;", "GetToCmdByteDataHandler")]
            public virtual unsafe global::Java.Lang.Byte[] ToCmdByteData()
            {
                const string __id = "ToCmdByteData.()[Ljava/lang/Byte;";
                // GetArray yields managed Java.Lang.Byte wrappers, one per element, so reading
                // each value is a further call on its wrapper.
                return (global::Java.Lang.Byte[])JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Java.Lang.Byte));
            }

            /// <summary>
            /// Wraps an existing Java ZENSAVIO_CustomParam. The runtime also uses it for Java
            /// objects whose class extends this one.
            /// </summary>
            protected ZENSAVIO_CustomParam(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [global::Android.Runtime.Register(".ctor", "(Lcom/garveza/Custom;)V", "")]
            public unsafe ZENSAVIO_CustomParam(global::Com.Garveza.Custom __self) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The descriptor comes from the declaring type Custom, so the outer instance is
                // again the only argument.
                string __id = "(L" + JNIEnv.GetJniName(GetType().DeclaringType) + ";)V";
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // Passes the outer Custom handle, or a Java null when __self is null.
                    __args[0] = new JniArgumentValue(__self == null ? IntPtr.Zero : __self.Handle);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // Holds __self until both creation steps have used its handle.
                    GC.KeepAlive(__self);
                }
            }
        }

        /// <summary>
        /// Result of a ZENSAVIO command. Its Java fields are exposed directly as properties, and
        /// every get or set is a JNI field access.
        /// </summary>
        [global::Android.Runtime.Register("com/garveza/Custom$ZENSAVIO_CustomResult", DoNotGenerateAcw = true)]
        public class ZENSAVIO_CustomResult : global::Com.Garveza.Custom.CustomResult
        {
            /// <summary>
            /// The property names the Java field epcid. Its key "epcid.[B" is the field name, a
            /// dot, then the byte[] descriptor.
            /// </summary>
            [Register("epcid")]
            public IList<byte> Epcid
            {
                get
                {
                    // Each get reads the field anew and returns a JavaArray<byte> list over the
                    // Java byte[] it currently holds. A null field depends on JavaArray's handling
                    // of a zero handle.
                    return JavaArray<byte>.FromJniHandle(_members.InstanceFields.GetObjectValue("epcid.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    // Builds a Java byte array from value. The field then keeps that array alive,
                    // so the local reference is deleted in finally.
                    var __v = JavaArray<byte>.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("epcid.[B", this, new JniObjectReference(__v));
                    }
                    finally
                    {
                        // Runs even if SetValue throws, so the temporary reference is always
                        // released.
                        JNIEnv.DeleteLocalRef(__v);
                    }
                }
            }

            [Register("length")]
            public sbyte Length
            {
                get
                {
                    // Java byte field, so it is signed: a length of 200 written on the Java side
                    // reads back here as -56.
                    return _members.InstanceFields.GetSByteValue("length.B", this);
                }
                set
                {
                    // Writes a signed byte; values run from -128 to 127.
                    _members.InstanceFields.SetValue("length.B", this, value);
                }
            }

            [Register("pc")]
            public IList<byte> Pc
            {
                get
                {
                    // Same pattern as Epcid: each read fetches the field "pc.[B" anew.
                    return JavaArray<byte>.FromJniHandle(_members.InstanceFields.GetObjectValue("pc.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    var __v = JavaArray<byte>.ToLocalJniHandle(value);
                    try
                    {
                        // Replaces the Java field with the new array; the old array is no longer
                        // referenced by this field.
                        _members.InstanceFields.SetValue("pc.[B", this, new JniObjectReference(__v));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(__v);
                    }
                }
            }

            /// <summary>
            /// Class handle for Custom$ZENSAVIO_CustomResult, taken from this type's own table.
            /// </summary>
            internal new static IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::Android.Runtime.Register(".ctor", "(Lcom/garveza/Custom;)V", "")]
            public unsafe ZENSAVIO_CustomResult(global::Com.Garveza.Custom __self) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Evaluates to "(Lcom/garveza/Custom;)V", the same outer-instance descriptor used
                // by CustomResult.
                string __id = "(L" + JNIEnv.GetJniName(GetType().DeclaringType) + ";)V";
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(__self == null ? IntPtr.Zero : __self.Handle);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    GC.KeepAlive(__self);
                }
            }

            /// <summary>
            /// Table for Custom$ZENSAVIO_CustomResult. The epcid, length and pc field keys are
            /// resolved against this class.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/Custom$ZENSAVIO_CustomResult", typeof(ZENSAVIO_CustomResult));

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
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
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java result object, such as one returned from Java code, without
            /// running a Java constructor.
            /// </summary>
            protected ZENSAVIO_CustomResult(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }
    }
}
