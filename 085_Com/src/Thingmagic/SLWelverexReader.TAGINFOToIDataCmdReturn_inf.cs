// ReSharper disable InconsistentNaming

using Android.Runtime;
using Java.Lang;

namespace Com.Thingmagic
{
    public partial class SLWelverexReader : global::Java.Lang.Object
    {
        /// <summary>
        /// TAGINFO is bound to the nested Java class SLWelverexReader$TAGINFO; DoNotGenerateAcw means no
        /// Java callable wrapper is generated, so the Java class must already exist in the bound
        /// library.
        /// </summary>
        [global::Android.Runtime.Register("com/thingmagic/SLWelverexReader$TAGINFO", DoNotGenerateAcw=true)]
        public class TAGINFO : global::Java.Lang.Object, global::Java.Lang.ICloneable
        {
            /// <summary>
            /// Caches the delegate that GetCloneHandler builds around n_Clone; it starts null, is
            /// filled on the first request and is returned unchanged on every later one.
            /// </summary>
            static global::System.Delegate cb_clone;

            /// <summary>
            /// Each access goes through JNI to the Java field rather than to managed storage; the
            /// id "AntennaID.B" pairs the field name with its JNI type descriptor, and B, a Java
            /// byte, is signed, which is why the property is sbyte and not byte.
            /// </summary>
            [global::Android.Runtime.Register("AntennaID")]
            public sbyte AntennaID
            {
                get
                {
                    const string __id = "AntennaID.B";
                    return _members.InstanceFields.GetSByteValue (__id, this);
                }
                set
                {
                    const string __id = "AntennaID.B";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            [global::Android.Runtime.Register("CRC")]
            public global::System.Collections.Generic.IList<byte> Crc
            {
                get
                {
                    // "[B" is the JNI descriptor for byte[]; getter and setter must use the same
                    // name and descriptor as the Java field, or the field lookup fails at run time
                    // rather than at build time.
                    const string __id = "CRC.[B";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    // GetObjectValue returns a local reference to the field's array, and
                    // TransferLocalRef hands ownership of that reference to FromJniHandle, so this
                    // getter does not delete it itself.
                    return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    const string __id = "CRC.[B";
                    // ToLocalJniHandle turns the managed list into a Java byte array local
                    // reference; once SetValue has stored it the Java field holds the array on its
                    // own, so the local reference is deleted in finally, also when SetValue
                    // throws, instead of piling up in the thread's local reference table.
                    global::System.IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Same get and set steps as Crc, against the Java field EmbededData; the spelling in
            /// the id has to match the Java field name exactly, because fields are found by name.
            /// </summary>
            [global::Android.Runtime.Register("EmbededData")]
            public global::System.Collections.Generic.IList<byte> EmbededData
            {
                get
                {
                    const string __id = "EmbededData.[B";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    const string __id = "EmbededData.[B";
                    global::System.IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// S is the JNI descriptor for a Java short, read and written as a 16-bit Int16; the
            /// setter stores the value as given, with no check against EmbededData's length.
            /// </summary>
            [global::Android.Runtime.Register("EmbededDatalen")]
            public short EmbededDatalen
            {
                get
                {
                    const string __id = "EmbededDatalen.S";
                    return _members.InstanceFields.GetInt16Value (__id, this);
                }
                set
                {
                    const string __id = "EmbededDatalen.S";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            /// <summary>
            /// Byte-array field EpcId, with the same ownership handling as Crc: the getter gives
            /// its local reference to the wrapper, and the setter deletes its own after storing.
            /// </summary>
            [global::Android.Runtime.Register("EpcId")]
            public global::System.Collections.Generic.IList<byte> EpcId
            {
                get
                {
                    const string __id = "EpcId.[B";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    const string __id = "EpcId.[B";
                    global::System.IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            /// <summary>
            /// Java short field Epclen; as with EmbededDatalen, nothing here compares it with the
            /// length of EpcId.
            /// </summary>
            [global::Android.Runtime.Register("Epclen")]
            public short Epclen
            {
                get
                {
                    const string __id = "Epclen.S";
                    return _members.InstanceFields.GetInt16Value (__id, this);
                }
                set
                {
                    const string __id = "Epclen.S";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            [global::Android.Runtime.Register("Frequency")]
            public int Frequency
            {
                get
                {
                    const string __id = "Frequency.I";
                    return _members.InstanceFields.GetInt32Value (__id, this);
                }
                set
                {
                    const string __id = "Frequency.I";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            /// <summary>
            /// The managed name Pc differs from the Java field PC; the Register attribute and the
            /// id keep the Java spelling, which is what the lookup uses.
            /// </summary>
            [global::Android.Runtime.Register("PC")]
            public global::System.Collections.Generic.IList<byte> Pc
            {
                get
                {
                    const string __id = "PC.[B";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    const string __id = "PC.[B";
                    global::System.IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            [global::Android.Runtime.Register("Phase")]
            public int Phase
            {
                get
                {
                    const string __id = "Phase.I";
                    return _members.InstanceFields.GetInt32Value (__id, this);
                }
                set
                {
                    const string __id = "Phase.I";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            /// <summary>
            /// The descriptor Lcom/thingmagic/TagProtocol; names an object field of class
            /// TagProtocol; the Java field is lower-case protocol, and only that spelling works in
            /// the id.
            /// </summary>
            [global::Android.Runtime.Register("protocol")]
            public global::Com.Thingmagic.TagProtocol Protocol
            {
                get
                {
                    const string __id = "protocol.Lcom/thingmagic/TagProtocol;";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    // GetObject wraps the field's local reference as a TagProtocol and takes
                    // ownership of it through TransferLocalRef.
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    const string __id = "protocol.Lcom/thingmagic/TagProtocol;";
                    // JNIEnv.ToLocalJniHandle makes a local reference for the managed TagProtocol;
                    // as with the array setters, it is deleted in finally once the field holds the
                    // value.
                    global::System.IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            [global::Android.Runtime.Register("ReadCnt")]
            public int ReadCnt
            {
                get
                {
                    const string __id = "ReadCnt.I";
                    return _members.InstanceFields.GetInt32Value (__id, this);
                }
                set
                {
                    const string __id = "ReadCnt.I";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            /// <summary>
            /// Byte-array field Res, read and written like Crc.
            /// </summary>
            [global::Android.Runtime.Register("Res")]
            public global::System.Collections.Generic.IList<byte> Res
            {
                get
                {
                    const string __id = "Res.[B";
                    var __v = _members.InstanceFields.GetObjectValue (__id, this);
                    return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
                }
                set
                {
                    const string __id = "Res.[B";
                    global::System.IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
                    try {
                        _members.InstanceFields.SetValue (__id, this, new global::Java.Interop.JniObjectReference (native_value));
                    } finally {
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                    }
                }
            }

            [global::Android.Runtime.Register("RSSI")]
            public int Rssi
            {
                get
                {
                    const string __id = "RSSI.I";
                    return _members.InstanceFields.GetInt32Value (__id, this);
                }
                set
                {
                    const string __id = "RSSI.I";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            [global::Android.Runtime.Register("TimeStamp")]
            public int TimeStamp
            {
                get
                {
                    const string __id = "TimeStamp.I";
                    return _members.InstanceFields.GetInt32Value (__id, this);
                }
                set
                {
                    const string __id = "TimeStamp.I";
                    _members.InstanceFields.SetValue (__id, this, value);
                }
            }

            /// <summary>
            /// Binds every field and method lookup in TAGINFO to the Java class
            /// com/thingmagic/SLWelverexReader$TAGINFO, where $ is how JNI names a nested class; it
            /// is declared after the properties, but as a static field it is set up before any
            /// member uses it, so its position doesn't matter.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/thingmagic/SLWelverexReader$TAGINFO", typeof (TAGINFO));

            /// <summary>
            /// Returns the class handle held by _members as is, without a new reference, so callers
            /// must not delete it.
            /// </summary>
            internal static global::System.IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Lets the base Java.Lang.Object look up JNI members through TAGINFO's table instead
            /// of a base class table.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// ThresholdClass and ThresholdType report TAGINFO's own Java class handle and managed
            /// type to the base class, both taken from _members.
            /// </summary>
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
            /// Wraps a Java TAGINFO that already exists instead of creating one; transfer tells the
            /// base class whether it takes over javaReference or only borrows it.
            /// </summary>
            protected TAGINFO (global::System.IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// A Java inner class constructor takes its enclosing SLWelverexReader instance as a hidden
            /// first argument, which is why __self is required here.
            /// </summary>
            [global::Android.Runtime.Register(".ctor", "(Lcom/thingmagic/SLWelverexReader;)V", "")]
            public unsafe TAGINFO (global::Com.Thingmagic.SLWelverexReader __self) : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Built at run time: for a TAGINFO, GetType().DeclaringType is SLWelverexReader,
                // so GetJniName returns com/thingmagic/SLWelverexReader and __id becomes
                // (Lcom/thingmagic/SLWelverexReader;)V, the signature named in the Register
                // attribute above.
                string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";

                // A nonzero Handle means this object is already bound to a Java instance, so no
                // second Java object is created.
                if (Handle != global::System.IntPtr.Zero)
                    return;

                try {
                    // One argument slot holding the enclosing reader's handle; a null __self is
                    // passed as IntPtr.Zero, which the Java constructor receives as null.
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue ((__self == null) ? global::System.IntPtr.Zero : __self.Handle);
                    // Creation is split in two, with SetHandle in between, so that
                    // FinishCreateInstance, which is passed this, finds the object already bound
                    // to the Java instance StartCreateInstance returned as a local reference.
                    var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
                } finally {
                    // Keeps __self reachable until the JNI calls have returned; after its Handle
                    // was read nothing else here refers to it, and without this a collection could
                    // finalize it while Java is still using that handle.
                    global::System.GC.KeepAlive (__self);
                }
            }

            /// <summary>
            /// Connector named by Clone's Register attribute: it gives the runtime the delegate
            /// through which Java calls to clone reach n_Clone, creating it once and reusing it via
            /// cb_clone.
            /// </summary>
            static global::System.Delegate GetCloneHandler ()
            {
                if (cb_clone == null)
                    cb_clone = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_Clone));
                return cb_clone;
            }

            static global::System.IntPtr n_Clone (global::System.IntPtr jnienv, global::System.IntPtr native__this)
            {
                // DoNotTransfer because native__this belongs to the JNI caller and the lookup only
                // borrows it; the virtual Clone then runs, so a managed override is honored, and
                // its result goes back to Java as a new local reference.
                var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.TAGINFO> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Clone ());
            }

            [global::Android.Runtime.Register("clone", "()Ljava/lang/Object;", "GetCloneHandler")]
            public virtual unsafe global::Java.Lang.Object Clone ()
            {
                const string __id = "clone.()Ljava/lang/Object;";
                // Calls Java clone() with no arguments; GetObject takes ownership of the returned
                // local reference, and the caller gets a Java.Lang.Object rather than a TAGINFO.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public sealed partial class SubCmdCodeE : global::Java.Lang.Enum
        {
            /// <summary>
            /// Member table for the Java enum SLWelverexReader$SubCmdCodeE, used by every method
            /// below.
            /// </summary>
            static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/thingmagic/SLWelverexReader$SubCmdCodeE", typeof (SubCmdCodeE));

            [global::Android.Runtime.Register("value", "()I", "")]
            public unsafe int Value ()
            {
                const string __id = "value.()I";
                // InvokeAbstractInt32Method makes a virtual Java call, so the constant this refers
                // to answers value() with its own number.
                return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
            }

            [global::Android.Runtime.Register("valueOf", "(I)Lcom/thingmagic/SLWelverexReader$SubCmdCodeE;", "")]
            public static unsafe global::Com.Thingmagic.SLWelverexReader.SubCmdCodeE ValueOf (int value)
            {
                // Which constant comes back for a given number, and what happens when none
                // matches, is decided by the Java valueOf(int); the result is wrapped with
                // TransferLocalRef.
                const string __id = "valueOf.(I)Lcom/thingmagic/SLWelverexReader$SubCmdCodeE;";
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new global::Java.Interop.JniArgumentValue (value);
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SubCmdCodeE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$SubCmdCodeE;", "")]
            public static unsafe global::Com.Thingmagic.SLWelverexReader.SubCmdCodeE ValueOf (string name)
            {
                const string __id = "valueOf.(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$SubCmdCodeE;";
                // NewString makes a Java string local reference from name; it is deleted in
                // finally whether valueOf returns or throws.
                global::System.IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
                try {
                    global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                    __args [0] = new global::Java.Interop.JniArgumentValue (native_name);
                    var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SubCmdCodeE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
                }
            }

            [global::Android.Runtime.Register("values", "()[Lcom/thingmagic/SLWelverexReader$SubCmdCodeE;", "")]
            public static unsafe global::Com.Thingmagic.SLWelverexReader.SubCmdCodeE[] Values ()
            {
                const string __id = "values.()[Lcom/thingmagic/SLWelverexReader$SubCmdCodeE;";
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                // GetArray turns the returned Java array into a managed SubCmdCodeE array,
                // wrapping each element, and takes ownership of the array reference through
                // TransferLocalRef.
                return (global::Com.Thingmagic.SLWelverexReader.SubCmdCodeE[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.SLWelverexReader.SubCmdCodeE));
            }
        }

        /// <summary>
        /// The third Register argument names the invoker type that wraps Java objects implementing
        /// DataCmdReturn_inf when they reach managed code as IDataCmdReturn_inf.
        /// </summary>
        [global::Android.Runtime.Register("com/thingmagic/SLWelverexReader$DataCmdReturn_inf", "", "Com.Thingmagic.SLWelverexReader/IDataCmdReturn_infInvoker")]
        public interface IDataCmdReturn_inf : IJavaObject, global::Java.Interop.IJavaPeerable
        {
            /// <summary>
            /// The getter maps to a Java method literally named GetValue that returns any Java
            /// object, so callers receive a Java.Lang.Object.
            /// </summary>
            Java.Lang.Object Value
            {
                // Both members resolve their handler from the BrilaZo assembly; renaming that
                // assembly breaks the registration.
                [global::Android.Runtime.Register("GetValue", "()Ljava/lang/Object;", "GetGetValueHandler:Com.Thingmagic.SLWelverexReader/IDataCmdReturn_infInvoker, BrilaZo")]
                get;
            }

            /// <summary>
            /// Maps to the Java method GetData, which takes one byte array and returns void, as
            /// ([B)V says.
            /// </summary>
            [global::Android.Runtime.Register("GetData", "([B)V", "GetGetData_arrayBHandler:Com.Thingmagic.SLWelverexReader/IDataCmdReturn_infInvoker, BrilaZo")]
            void GetData (byte[] p0);
        }
    }
}
