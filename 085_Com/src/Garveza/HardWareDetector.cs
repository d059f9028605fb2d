/*
 * Exposes the Java class com.garveza.HardWareDetector and three of its nested Java types to .NET.
 * HardwareDetails is an object whose four properties read and write Java instance fields directly.
 * MaindBoard_Type and Module_Type are Java enums that supply the types of its Board and Module
 * fields. No state lives on the managed side: each property access, constructor and enum method
 * crosses JNI through the static JniPeerMembers cache of its own type, keyed by strings of name
 * plus JNI signature. Object results come back as local references that Java.Lang.Object.GetObject
 * takes over, while references made for arguments are deleted in finally blocks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza
{
    /// <summary>
    /// Managed binding for com/garveza/HardWareDetector; DoNotGenerateAcw means the Java class
    /// already exists and is not generated.
    /// </summary>
    [global::Android.Runtime.Register ("com/garveza/HardWareDetector", DoNotGenerateAcw=true)]
    public class HardWareDetector : global::Java.Lang.Object {

        /// <summary>
        /// Holds no copies of the Java data: every get reads the Java field at that moment and
        /// every set writes it at once, so Java code sharing the instance sees changes immediately,
        /// and the reverse. Instances come either from the public constructor, which makes a new
        /// Java object, or from the protected one, which wraps an object Java already has.
        /// </summary>
        [global::Android.Runtime.Register ("com/garveza/HardWareDetector$HardwareDetails", DoNotGenerateAcw=true)]
        public class HardwareDetails : global::Java.Lang.Object {

            [global::Android.Runtime.Register ("board")]
            public global::Com.Garveza.HardWareDetector.MaindBoard_Type Board {
                get {
                    // The key is the Java field name, a dot, then the JNI type signature. For an
                    // object field the signature is L, the slash-separated class name with $
                    // before the nested class, and a semicolon. A misspelt key is not caught at
                    // build time and only fails at run time, when the field is first resolved.
                    const string __id = "board.Lcom/garveza/HardWareDetector$MaindBoard_Type;";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    // GetObjectValue returns a new local reference. With TransferLocalRef,
                    // GetObject takes it over, returns the managed wrapper for that enum constant
                    // and releases the reference, so nothing is left to delete. A Java field
                    // holding null gives a zero handle and a null result.
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.MaindBoard_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    const string __id = "board.Lcom/garveza/HardWareDetector$MaindBoard_Type;";
                    // The value becomes a new local reference just for this call. Deleting it in
                    // finally, even when SetValue throws, stops repeated sets from filling the JNI
                    // local reference table.
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        // The Java field keeps its own reference to the object, so the assigned
                        // value stays alive after the local reference is deleted below.
                        _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            [global::Android.Runtime.Register ("GpioCants")]
            public int GpioCants {
                get {
                    const string __id = "GpioCants.I";
                    // The int comes back directly from JNI and no local reference is created, so
                    // unlike the object fields nothing needs freeing.
                    return _members.InstanceFields.GetInt32Value (__id, this);
                }
                set {
                    const string __id = "GpioCants.I";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            [global::Android.Runtime.Register ("isGpioCants")]
            public bool IsGpioCants {
                get {
                    // Z is the JNI signature of a Java boolean. This is a separate field from
                    // GpioCants, and nothing in this wrapper keeps the two consistent with each
                    // other.
                    const string __id = "isGpioCants.Z";
                    return _members.InstanceFields.GetBooleanValue (__id, this);
                }
                set {
                    const string __id = "isGpioCants.Z";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            [global::Android.Runtime.Register ("logictype")]
            public global::Com.Garveza.ReaderType.ReaderTypeE Logictype {
                get {
                    // The signature names the nested Java class ReaderType$ReaderTypeE, so the
                    // result is wrapped as ReaderType.ReaderTypeE. The getter and setter handle
                    // references the same way as Board.
                    const string __id = "logictype.Lcom/garveza/ReaderType$ReaderTypeE;";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.ReaderType.ReaderTypeE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    const string __id = "logictype.Lcom/garveza/ReaderType$ReaderTypeE;";
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            [global::Android.Runtime.Register ("module")]
            public global::Com.Garveza.HardWareDetector.Module_Type Module {
                get {
                    // Same reference handling as Board, with the result wrapped as a Module_Type
                    // constant.
                    const string __id = "module.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set {
                    const string __id = "module.Lcom/garveza/HardWareDetector$Module_Type;";
                    IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
                    } finally {
                        JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Built once when HardwareDetails is first used. It holds the Java class reference and
            /// caches the field and method IDs resolved through the keys above, so each key costs a
            /// lookup only on first use.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/HardWareDetector$HardwareDetails", typeof (HardwareDetails));

            /// <summary>
            /// Raw JNI handle of the Java class, internal so other wrappers in this assembly can
            /// pass it to JNI calls. _members owns it, so callers must not delete it.
            /// </summary>
            internal static IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Together with ThresholdType, tells Java.Lang.Object which Java class and managed
            /// type this wrapper directly stands for, so it can tell an instance of exactly this
            /// type from one of a managed subclass.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                // ManagedPeerType is HardwareDetails, the type given to XAPeerMembers above, not
                // the runtime type of a subclass instance.
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java object, as when Java returns one. transfer says whether the
            /// wrapper takes over the given reference or must leave it to the caller.
            /// </summary>
            protected HardwareDetails (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            [global::Android.Runtime.Register (".ctor", "()V", "")]
            public unsafe HardwareDetails () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // ()V is the JNI signature of a constructor with no parameters.
                const string __id = "()V";

                // The base call leaves Handle at zero, so a non-zero value means a handle was
                // attached before this body ran, as happens when Java created the object first.
                // Returning here avoids making a second Java object.
                if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                    return;

                // Passing the runtime type instead of typeof(HardwareDetails) lets a managed
                // subclass get an object of its own Java class rather than this one.
                var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
                // The handle is stored before FinishCreateInstance runs the Java constructor, so
                // calls Java makes back into .NET during construction find this wrapper.
                // TransferLocalRef lets SetHandle take over the local reference.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, null);
            }
        }

        /// <summary>
        /// Wraps a Java enum. The class is sealed and its one constructor is internal, so .NET code
        /// obtains values from the static properties, ValueOf, Values or Java fields such as
        /// HardwareDetails.Board rather than by creating new ones.
        /// </summary>
        [global::Android.Runtime.Register ("com/garveza/HardWareDetector$MaindBoard_Type", DoNotGenerateAcw=true)]
        public sealed class MaindBoard_Type : global::Java.Lang.Enum {

            [global::Android.Runtime.Register ("MAINBOARD_ARM7")]
            public static global::Com.Garveza.HardWareDetector.MaindBoard_Type MainboardArm7 {
                get {
                    const string __id = "MAINBOARD_ARM7.Lcom/garveza/HardWareDetector$MaindBoard_Type;";
                    // Every read asks JNI for the static field again instead of keeping a managed
                    // copy, so code that uses a constant in a tight loop can read it once and keep
                    // the result.
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.MaindBoard_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MAINBOARD_NONE")]
            public static global::Com.Garveza.HardWareDetector.MaindBoard_Type MainboardNone {
                get {
                    const string __id = "MAINBOARD_NONE.Lcom/garveza/HardWareDetector$MaindBoard_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.MaindBoard_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MAINBOARD_SERIAL")]
            public static global::Com.Garveza.HardWareDetector.MaindBoard_Type MainboardSerial {
                get {
                    const string __id = "MAINBOARD_SERIAL.Lcom/garveza/HardWareDetector$MaindBoard_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.MaindBoard_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MAINBOARD_WIFI")]
            public static global::Com.Garveza.HardWareDetector.MaindBoard_Type MainboardWifi {
                get {
                    const string __id = "MAINBOARD_WIFI.Lcom/garveza/HardWareDetector$MaindBoard_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.MaindBoard_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Cache for the enum's own Java class, against which the static field keys and the
            /// valueOf and values IDs below are resolved.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/HardWareDetector$MaindBoard_Type", typeof (MaindBoard_Type));

            internal static IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal because new constants cannot be made from .NET. GetObject uses it to wrap a
            /// constant that Java hands back.
            /// </summary>
            internal MaindBoard_Type (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/HardWareDetector$MaindBoard_Type;", "")]
            public static unsafe global::Com.Garveza.HardWareDetector.MaindBoard_Type ValueOf (string name)
            {
                const string __id = "valueOf.(Ljava/lang/String;)Lcom/garveza/HardWareDetector$MaindBoard_Type;";
                // NewString makes a Java copy of name as a local reference. Deleting it in finally
                // frees it whether valueOf returns or throws.
                IntPtr native_name = JNIEnv.NewString (name);
                try {
                    // One stack-allocated argument slot holds the string reference. JNI reads it
                    // only during the call, so stack memory that ends with the method is enough
                    // and no heap allocation is made.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_name);
                    // Java's valueOf needs the exact Java constant name. ValueOf("MAINBOARD_WIFI")
                    // returns the same constant as MainboardWifi, while ValueOf("MainboardWifi")
                    // makes Java throw IllegalArgumentException, which is raised in .NET instead
                    // of a value coming back.
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    // The returned local reference goes to GetObject with TransferLocalRef, so
                    // only the argument string needs deleting in finally.
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.MaindBoard_Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_name);
                }
            }

            [global::Android.Runtime.Register ("values", "()[Lcom/garveza/HardWareDetector$MaindBoard_Type;", "")]
            public static unsafe global::Com.Garveza.HardWareDetector.MaindBoard_Type[] Values ()
            {
                const string __id = "values.()[Lcom/garveza/HardWareDetector$MaindBoard_Type;";
                // InvokeObjectMethod gets null because values() takes no arguments, so no argument
                // slots are needed.
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // Java's values() builds a new array on each call, in declaration order. GetArray
                // copies its elements into a new managed array and TransferLocalRef releases the
                // Java array, so changing the returned array affects neither Java nor later calls.
                return (global::Com.Garveza.HardWareDetector.MaindBoard_Type[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.HardWareDetector.MaindBoard_Type));
            }
        }

        /// <summary>
        /// Same structure as MaindBoard_Type, supplying the type of HardwareDetails.Module. ValueOf
        /// here likewise takes the upper-case Java names, such as "MODOULE_NONE", not the managed
        /// property names.
        /// </summary>
        [global::Android.Runtime.Register ("com/garveza/HardWareDetector$Module_Type", DoNotGenerateAcw=true)]
        public sealed class Module_Type : global::Java.Lang.Enum {

            [global::Android.Runtime.Register ("MODOULE_M5E")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleM5e {
                get {
                    const string __id = "MODOULE_M5E.Lcom/garveza/HardWareDetector$Module_Type;";
                    // As with MaindBoard_Type, each constant below is read from its Java static
                    // field through JNI on every access.
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_M5E_C")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleM5eC {
                get {
                    const string __id = "MODOULE_M5E_C.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_M5E_PRC")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleM5ePrc {
                get {
                    const string __id = "MODOULE_M5E_PRC.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_M6E")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleM6e {
                get {
                    const string __id = "MODOULE_M6E.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_M6E_MICRO")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleM6eMicro {
                get {
                    const string __id = "MODOULE_M6E_MICRO.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_M6E_PRC")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleM6ePrc {
                get {
                    const string __id = "MODOULE_M6E_PRC.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_NONE")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleNone {
                get {
                    const string __id = "MODOULE_NONE.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_PR9000")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModoulePr9000 {
                get {
                    const string __id = "MODOULE_PR9000.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_R2000")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleR2000 {
                get {
                    const string __id = "MODOULE_R2000.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_R902_M1S")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleR902M1s {
                get {
                    const string __id = "MODOULE_R902_M1S.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_R902_M2S")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleR902M2s {
                get {
                    const string __id = "MODOULE_R902_M2S.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR1100")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr1100 {
                get {
                    const string __id = "MODOULE_SLR1100.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR1200")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr1200 {
                get {
                    const string __id = "MODOULE_SLR1200.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR1300")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr1300 {
                get {
                    const string __id = "MODOULE_SLR1300.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR3000")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr3000 {
                get {
                    const string __id = "MODOULE_SLR3000.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR3100")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr3100 {
                get {
                    const string __id = "MODOULE_SLR3100.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR3200")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr3200 {
                get {
                    const string __id = "MODOULE_SLR3200.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR5100")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr5100 {
                get {
                    const string __id = "MODOULE_SLR5100.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR5200")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr5200 {
                get {
                    const string __id = "MODOULE_SLR5200.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register ("MODOULE_SLR5300")]
            public static global::Com.Garveza.HardWareDetector.Module_Type ModouleSlr5300 {
                get {
                    const string __id = "MODOULE_SLR5300.Lcom/garveza/HardWareDetector$Module_Type;";
                    var __v = _members.StaticFields.GetObjectValue (__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// The enum's own cache. Its keys resolve against the Module_Type Java class, not
            /// against the outer class or the other nested class.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/HardWareDetector$Module_Type", typeof (Module_Type));

            internal static IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal, so .NET code outside this assembly cannot make constants. GetObject
            /// reaches it to wrap constants returned from Java.
            /// </summary>
            internal Module_Type (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            [global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/HardWareDetector$Module_Type;", "")]
            public static unsafe global::Com.Garveza.HardWareDetector.Module_Type ValueOf (string name)
            {
                const string __id = "valueOf.(Ljava/lang/String;)Lcom/garveza/HardWareDetector$Module_Type;";
                // As in MaindBoard_Type.ValueOf, the string's local reference is freed in finally,
                // and an unknown name makes Java throw instead of returning null.
                IntPtr native_name = JNIEnv.NewString (name);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue (native_name);
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    JNIEnv.DeleteLocalRef (native_name);
                }
            }

            [global::Android.Runtime.Register ("values", "()[Lcom/garveza/HardWareDetector$Module_Type;", "")]
            public static unsafe global::Com.Garveza.HardWareDetector.Module_Type[] Values ()
            {
                const string __id = "values.()[Lcom/garveza/HardWareDetector$Module_Type;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // The cast is needed because GetArray returns a general Array. Passing the element
                // type makes each element a Module_Type wrapper.
                return (global::Com.Garveza.HardWareDetector.Module_Type[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.HardWareDetector.Module_Type));
            }
        }

        /// <summary>
        /// Cache for the outer class itself. Each nested class has its own, because in JNI a nested
        /// Java class is a separate class named with $.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/HardWareDetector", typeof (HardWareDetector));

        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java HardWareDetector. transfer decides whether the wrapper owns the
        /// reference it is given.
        /// </summary>
        protected HardWareDetector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Follows the same steps as the HardwareDetails constructor: return early if a handle is
        /// already attached, otherwise allocate the Java object for the runtime type, take its
        /// handle, then run the Java no-arg constructor.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe HardWareDetector () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";

            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // FinishCreateInstance must come after SetHandle, since it runs the Java constructor
            // on the object the handle refers to.
            _members.InstanceMethods.FinishCreateInstance (__id, this, null);
        }
    }
}
