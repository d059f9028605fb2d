using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic
{
    /// <summary>
    /// Managed peer for the Java class com/thingmagic/Gen2, and the container for every nested
    /// wrapper below. The only constructor takes an existing handle, so a Gen2 instance can wrap a
    /// Java object that already exists but cannot be created from C#. DoNotGenerateAcw tells the
    /// Android build not to emit a Java wrapper class for this type, because the Java class already
    /// exists in the library.
    /// </summary>
    [Register("com/thingmagic/Gen2", DoNotGenerateAcw = true)]
    public class Gen2 : Java.Lang.Object
    {
        /// <summary>
        /// JNI member cache for com/thingmagic/Gen2, created once per type. All class-handle and
        /// member lookups in this class go through it. The string must be the exact JNI class name
        /// (slashes, not dots); a wrong name only fails at runtime, on first use.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2", typeof(Gen2));

        /// <summary>
        /// Raw JNI class handle taken from the cached peer type. It is internal, so it is available
        /// to code in this assembly and never exposed to callers of the library.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Returns this type's own member cache, so inherited Java.Lang.Object code resolves fields
        /// and methods against com/thingmagic/Gen2 and not against a base class. The attributes
        /// only hide this plumbing from the debugger and from IntelliSense.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the Java.Lang.Object base which Java class and
        /// which managed type this wrapper binds. The runtime compares them with the object's
        /// actual type to choose between a virtual and a non-virtual Java call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type recorded in the member cache, here typeof(Gen2). For a managed subclass
        /// this stays Gen2, which is how the runtime detects that it is dealing with a subclass.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java reference. The transfer argument decides ownership:
        /// TransferLocalRef makes this peer take over the caller's local reference, while
        /// DoNotTransfer leaves the reference with the caller. No Java constructor runs here.
        /// </summary>
        protected Gen2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Java enum Gen2$Bank, naming a tag memory bank. ReadData, WriteData, BlockWrite,
        /// BlockPermaLock and Select all take it. The class is sealed and its constructor is
        /// internal, so managed code cannot add values; instances come only from the static
        /// properties, GetBank, ValueOf or Values.
        /// </summary>
        [Register("com/thingmagic/Gen2$Bank", DoNotGenerateAcw = true)]
        public sealed class Bank : Java.Lang.Enum
        {
            /// <summary>
            /// Member cache for Gen2$Bank. A nested Java class is addressed by its binary name with
            /// a $ separator, so "com/thingmagic/Gen2.Bank" would not resolve.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Bank", typeof(Gen2.Bank));

            /// <summary>
            /// Reads the Java static field EPC on each access. The descriptor string is the field
            /// name, then a dot, then the JNI type. GetObject with TransferLocalRef takes over the
            /// local reference returned by the field read, so no DeleteLocalRef follows.
            /// </summary>
            [Register("EPC")]
            public static Gen2.Bank Epc
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.StaticFields.GetObjectValue("EPC.Lcom/thingmagic/Gen2$Bank;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// Same pattern as Epc, bound to the Java constant RESERVED; only the field name in the
            /// descriptor differs.
            /// </summary>
            [Register("RESERVED")]
            public static Gen2.Bank Reserved
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.StaticFields.GetObjectValue("RESERVED.Lcom/thingmagic/Gen2$Bank;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// Bound to the Java constant TID. The C# name is Tid, but ValueOf still needs the Java
            /// spelling "TID".
            /// </summary>
            [Register("TID")]
            public static Gen2.Bank Tid
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.StaticFields.GetObjectValue("TID.Lcom/thingmagic/Gen2$Bank;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// Bound to the Java constant USER. It is read afresh through JNI on every access, so a
            /// caller in a tight loop can store the result in a local.
            /// </summary>
            [Register("USER")]
            public static Gen2.Bank User
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.StaticFields.GetObjectValue("USER.Lcom/thingmagic/Gen2$Bank;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// JNI class handle of Gen2$Bank. It is distinct from Gen2.class_ref, because each
            /// nested type resolves its own Java class.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Points inherited code at Bank's member cache. Without this override,
            /// Java.Lang.Enum's own cache would be used, and field lookups such as "EPC" would be
            /// made against the wrong class.
            /// </summary>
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
            /// Internal wrapping constructor, used when a Java Bank reference crosses into managed
            /// code. Because the class is also sealed, the managed side cannot create Bank values
            /// that Java does not know.
            /// </summary>
            internal Bank(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Maps an integer to a Bank by calling Java's static getBank(int). Which integers are
            /// accepted, and what happens for any other value, is decided entirely on the Java
            /// side.
            /// </summary>
            [Register("getBank", "(I)Lcom/thingmagic/Gen2$Bank;", "")]
            public static unsafe Gen2.Bank GetBank(int v)
            {
                // The single argument lives in a stack-allocated JniArgumentValue array. That
                // array exists only for the duration of this call and needs no freeing.
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(v);
                // The descriptor "(I)Lcom/thingmagic/Gen2$Bank;" selects the overload that takes
                // one int and returns a Bank. If the C# parameter type is changed without changing
                // this string, the lookup fails at runtime.
                var result = _members.StaticMethods.InvokeObjectMethod("getBank.(I)Lcom/thingmagic/Gen2$Bank;", args);
                // Wraps the returned local reference and takes ownership of it. A zero handle,
                // meaning a null Java result, comes back as null and not as a Bank.
                return Java.Lang.Object.GetObject<Gen2.Bank>(result.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// Standard Java enum lookup by constant name. The name must match the Java field
            /// exactly and with the same case: "TID" works, but the C# name "Tid" does not. Java
            /// rejects an unknown name with an exception, which reaches the managed caller.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$Bank;", "")]
            public static unsafe Gen2.Bank ValueOf(string name)
            {
                // Builds a Java string for the argument. The finally block deletes this local
                // reference whether valueOf returns or throws, so repeated failed lookups do not
                // pile up local references.
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$Bank;", args);
                    return Java.Lang.Object.GetObject<Gen2.Bank>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Calls Java's values(), which lists the constants in Java declaration order.
            /// JNIEnv.GetArray turns the Java array into a managed Gen2.Bank[] and takes over its
            /// local reference. A null argument pointer is passed because the method has no
            /// parameters.
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$Bank;", "")]
            public static unsafe Gen2.Bank[] Values()
            {
                return (Gen2.Bank[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$Bank;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.Bank));
            }
        }

        /// <summary>
        /// Parameter object for a block permalock, derived from TagOp. It holds a bank, a read-lock
        /// byte, a block pointer, a block range and a byte mask, all as fields of the Java
        /// Gen2$BlockPermaLock. Each property below reads or writes one of those Java fields
        /// directly.
        /// </summary>
        [Register("com/thingmagic/Gen2$BlockPermaLock", DoNotGenerateAcw = true)]
        public class BlockPermaLock : TagOp
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$BlockPermaLock", typeof(Gen2.BlockPermaLock));

            /// <summary>
            /// The getter reads the Java object field and wraps it as a Bank. The setter turns the
            /// managed Bank into a local JNI handle, stores it in the field, and deletes the local
            /// handle; the field keeps its own reference, so it is unaffected by that deletion.
            /// </summary>
            [Register("Bank")]
            public Gen2.Bank Bank
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.InstanceFields.GetObjectValue("Bank.Lcom/thingmagic/Gen2$Bank;", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Bank.Lcom/thingmagic/Gen2$Bank;", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// Backed by the Java int field BlockPtr. Writing through JNI sets the field directly,
            /// so it bypasses any checks that the Java constructor might apply to the same value.
            /// </summary>
            [Register("BlockPtr")]
            public int BlockPtr
            {
                get { return _members.InstanceFields.GetInt32Value("BlockPtr.I", this); }
                set { _members.InstanceFields.SetValue("BlockPtr.I", this, value); }
            }

            /// <summary>
            /// A Java byte maps to C# sbyte, giving a range of -128..127. A value such as 200 must
            /// be written as unchecked((sbyte)200) = -56, and Java also sees -56.
            /// </summary>
            [Register("BlockRange")]
            public sbyte BlockRange
            {
                get { return _members.InstanceFields.GetSByteValue("BlockRange.B", this); }
                set { _members.InstanceFields.SetValue("BlockRange.B", this, value); }
            }

            /// <summary>
            /// Exposes the Java byte[] Mask as IList&lt;byte&gt;. The C# element type is unsigned
            /// while Java bytes are signed, so a Java -1 reads here as 255, and the bit pattern is
            /// identical on both sides.
            /// </summary>
            [Register("Mask")]
            public IList<byte> Mask
            {
                get { return JavaArray<byte>.FromJniHandle(_members.InstanceFields.GetObjectValue("Mask.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    // Builds a Java array from the list, assigns it to the field, then frees the
                    // local reference in finally, so the temporary is released even if SetValue
                    // throws.
                    IntPtr native_value = JavaArray<byte>.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Mask.[B", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// Java byte field ReadLock, exposed as sbyte. Like BlockRange, a value of 128 or more
            /// must be written in its negative two's complement form.
            /// </summary>
            [Register("ReadLock")]
            public sbyte ReadLock
            {
                get { return _members.InstanceFields.GetSByteValue("ReadLock.B", this); }
                set { _members.InstanceFields.SetValue("ReadLock.B", this, value); }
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
            /// Wrapping constructor for a BlockPermaLock that already exists in Java. It never
            /// calls the Java constructor.
            /// </summary>
            protected BlockPermaLock(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a new Java BlockPermaLock. The descriptor lists the Java parameter types in
            /// order (Bank, byte, int, byte, byte[]) for bank, readLock, blockPtr, blockRange and
            /// mask. args[0..4] must be filled in exactly that order, because JNI matches arguments
            /// by position, not by name.
            /// </summary>
            [Register(".ctor", "(Lcom/thingmagic/Gen2$Bank;BIB[B)V", "")]
            public unsafe BlockPermaLock(Gen2.Bank bank, sbyte readLock, int blockPtr, sbyte blockRange, byte[] mask) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(Lcom/thingmagic/Gen2$Bank;BIB[B)V";
                // If a handle is already attached, a Java object already exists for this peer, for
                // example when Java itself created a managed subclass. Building a second object
                // would leave one of them unreferenced, so the constructor returns early.
                if (Handle != IntPtr.Zero)
                    return;
                // Copies the managed mask into a new Java byte[] before the call. A null mask
                // gives a zero handle, which Java receives as null.
                IntPtr native_mask = JNIEnv.NewArray(mask);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[5];
                    // A null bank is sent as a zero handle, meaning Java null. Whether that is
                    // accepted is up to the Java constructor.
                    args[0] = new JniArgumentValue(bank == null ? IntPtr.Zero : bank.Handle);
                    args[1] = new JniArgumentValue(readLock);
                    args[2] = new JniArgumentValue(blockPtr);
                    args[3] = new JniArgumentValue(blockRange);
                    args[4] = new JniArgumentValue(native_mask);
                    // StartCreateInstance allocates the Java object for the runtime type of this.
                    // SetHandle must attach it before FinishCreateInstance runs the Java
                    // constructor, so that any callback made during construction already finds
                    // this managed peer.
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // After the call, CopyArray writes the Java array back into mask, so any
                    // change the Java constructor made to it is visible to the caller. The local
                    // reference is freed afterwards. Both steps are skipped for a null mask,
                    // because no array was created.
                    if (mask != null)
                    {
                        JNIEnv.CopyArray(native_mask, mask);
                        JNIEnv.DeleteLocalRef(native_mask);
                    }
                    // GC.KeepAlive keeps bank and mask reachable up to this point. Without it,
                    // their wrappers could be finalized and their handles released while the JNI
                    // call still used them.
                    GC.KeepAlive(bank);
                    GC.KeepAlive(mask);
                }
            }
        }

        /// <summary>
        /// Parameter object for a block write, derived from TagOp. It holds a bank, a word pointer,
        /// a word count and byte data as fields of Gen2$BlockWrite. The data are bytes here,
        /// whereas WriteData below uses 16-bit shorts.
        /// </summary>
        [Register("com/thingmagic/Gen2$BlockWrite", DoNotGenerateAcw = true)]
        public class BlockWrite : TagOp
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$BlockWrite", typeof(Gen2.BlockWrite));

            /// <summary>
            /// Same getter and setter pattern as BlockPermaLock.Bank, but against this class's own
            /// Java field "Bank".
            /// </summary>
            [Register("Bank")]
            public Gen2.Bank Bank
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.InstanceFields.GetObjectValue("Bank.Lcom/thingmagic/Gen2$Bank;", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Bank.Lcom/thingmagic/Gen2$Bank;", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// Java byte[] field Data, exposed as IList&lt;byte&gt;. Signed Java bytes read as
            /// 0..255 here.
            /// </summary>
            [Register("Data")]
            public IList<byte> Data
            {
                get { return JavaArray<byte>.FromJniHandle(_members.InstanceFields.GetObjectValue("Data.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JavaArray<byte>.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Data.[B", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// The word count is a Java byte, so the largest positive count this sbyte can hold is
            /// 127.
            /// </summary>
            [Register("WordCount")]
            public sbyte WordCount
            {
                get { return _members.InstanceFields.GetSByteValue("WordCount.B", this); }
                set { _members.InstanceFields.SetValue("WordCount.B", this, value); }
            }

            /// <summary>
            /// Java int field WordPtr. It is stored exactly as given, with no range check on the
            /// managed side.
            /// </summary>
            [Register("WordPtr")]
            public int WordPtr
            {
                get { return _members.InstanceFields.GetInt32Value("WordPtr.I", this); }
                set { _members.InstanceFields.SetValue("WordPtr.I", this, value); }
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

            protected BlockWrite(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// The descriptor (Bank, int, byte, byte[]) lines up with bank, wordPtr, wordCount and
            /// data. For example, BlockWrite(Bank.User, 2, 2, new byte[]{1,2,3,4}) passes the bank
            /// handle, 2, 2 and a four-byte Java array. This constructor does not compare wordCount
            /// with data.Length.
            /// </summary>
            [Register(".ctor", "(Lcom/thingmagic/Gen2$Bank;IB[B)V", "")]
            public unsafe BlockWrite(Gen2.Bank bank, int wordPtr, sbyte wordCount, byte[] data) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(Lcom/thingmagic/Gen2$Bank;IB[B)V";
                // Same early return as the other constructors when a Java object already backs
                // this peer.
                if (Handle != IntPtr.Zero)
                    return;
                // Creates the temporary Java byte[] outside the try, so the finally block deals
                // only with an array that was actually allocated.
                IntPtr native_data = JNIEnv.NewArray(data);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[4];
                    args[0] = new JniArgumentValue(bank == null ? IntPtr.Zero : bank.Handle);
                    args[1] = new JniArgumentValue(wordPtr);
                    args[2] = new JniArgumentValue(wordCount);
                    args[3] = new JniArgumentValue(native_data);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // Copies the Java array back into data, then releases the local reference. A
                    // null data argument skips both steps, because NewArray produced no array.
                    if (data != null)
                    {
                        JNIEnv.CopyArray(native_data, data);
                        JNIEnv.DeleteLocalRef(native_data);
                    }
                    // Keeps both reference arguments alive until the native constructor has
                    // finished using their handles.
                    GC.KeepAlive(bank);
                    GC.KeepAlive(data);
                }
            }
        }

        /// <summary>
        /// Java enum Gen2$DivideRatio with two constants exposed: DR8 and DR64_3. The C# name Dr643
        /// drops the underscore, so ValueOf must be given the Java spelling.
        /// </summary>
        [Register("com/thingmagic/Gen2$DivideRatio", DoNotGenerateAcw = true)]
        public sealed class DivideRatio : Java.Lang.Enum
        {
            /// <summary>
            /// Member cache for Gen2$DivideRatio, used by both constant getters and by ValueOf and
            /// Values.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$DivideRatio", typeof(Gen2.DivideRatio));

            /// <summary>
            /// Reads the Java static DR64_3 on each access and wraps the returned local reference.
            /// </summary>
            [Register("DR64_3")]
            public static Gen2.DivideRatio Dr643
            {
                get { return Java.Lang.Object.GetObject<Gen2.DivideRatio>(_members.StaticFields.GetObjectValue("DR64_3.Lcom/thingmagic/Gen2$DivideRatio;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// Reads the Java static DR8; the same pattern as Dr643.
            /// </summary>
            [Register("DR8")]
            public static Gen2.DivideRatio Dr8
            {
                get { return Java.Lang.Object.GetObject<Gen2.DivideRatio>(_members.StaticFields.GetObjectValue("DR8.Lcom/thingmagic/Gen2$DivideRatio;").Handle, JniHandleOwnership.TransferLocalRef); }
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
            /// Internal wrapping constructor. Together with sealed, it limits DivideRatio values to
            /// the Java constants.
            /// </summary>
            internal DivideRatio(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Example: ValueOf("DR64_3") returns the same constant as Dr643, while
            /// ValueOf("Dr643") is rejected by Java because no constant has that name. The local
            /// string reference is freed in finally on either path.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$DivideRatio;", "")]
            public static unsafe Gen2.DivideRatio ValueOf(string name)
            {
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$DivideRatio;", args);
                    return Java.Lang.Object.GetObject<Gen2.DivideRatio>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Returns every DivideRatio constant in Java declaration order as a new managed array.
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$DivideRatio;", "")]
            public static unsafe Gen2.DivideRatio[] Values()
            {
                return (Gen2.DivideRatio[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$DivideRatio;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.DivideRatio));
            }
        }

        /// <summary>
        /// Query setting with no parameters, derived from the abstract Q. Constructing it only
        /// creates a Java Gen2$DynamicQ object; there are no fields to set.
        /// </summary>
        [Register("com/thingmagic/Gen2$DynamicQ", DoNotGenerateAcw = true)]
        public class DynamicQ : Gen2.Q
        {
            /// <summary>
            /// Own member cache for Gen2$DynamicQ. It is needed because the inherited Q cache is
            /// bound to Gen2$Q and would construct the wrong class.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$DynamicQ", typeof(Gen2.DynamicQ));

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
            /// The wrapping constructor chains to Q's handle constructor, so Q's public
            /// constructor, which would create a Gen2$Q, is never run for a DynamicQ.
            /// </summary>
            protected DynamicQ(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates the Java object through its no-argument constructor "()V". Because there are
            /// no arguments, null is passed as the argument pointer to both creation steps.
            /// </summary>
            [Register(".ctor", "()V", "")]
            public unsafe DynamicQ() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "()V";
                if (Handle != IntPtr.Zero)
                    return;
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, null);
            }
        }

        /// <summary>
        /// Kill operation, derived from TagOp, carrying one Java int field, KillPassword.
        /// </summary>
        [Register("com/thingmagic/Gen2$Kill", DoNotGenerateAcw = true)]
        public class Kill : TagOp
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Kill", typeof(Gen2.Kill));

            /// <summary>
            /// Stored as a signed 32-bit int. A 32-bit value above 0x7FFFFFFF has to be passed in
            /// two's complement form, for example unchecked((int)0x80000000) = int.MinValue; Java
            /// sees the same bits.
            /// </summary>
            [Register("KillPassword")]
            public int KillPassword
            {
                get { return _members.InstanceFields.GetInt32Value("KillPassword.I", this); }
                set { _members.InstanceFields.SetValue("KillPassword.I", this, value); }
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

            protected Kill(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Calls the Java constructor Kill(int). No object arguments are involved, so there is
            /// no finally block to free references or keep arguments alive.
            /// </summary>
            [Register(".ctor", "(I)V", "")]
            public unsafe Kill(int killPassword) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(I)V";
                if (Handle != IntPtr.Zero)
                    return;
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(killPassword);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
        }

        /// <summary>
        /// Java enum Gen2$LinkFrequency with four constants. The properties here are sorted by
        /// name; Values() returns the Java declaration order, which may differ from that listing.
        /// </summary>
        [Register("com/thingmagic/Gen2$LinkFrequency", DoNotGenerateAcw = true)]
        public sealed class LinkFrequency : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$LinkFrequency", typeof(Gen2.LinkFrequency));

            /// <summary>
            /// C# names lower-case the unit (Link250khz), while the Java names are upper-case
            /// (LINK250KHZ), and ValueOf needs the Java form.
            /// </summary>
            [Register("LINK250KHZ")]
            public static Gen2.LinkFrequency Link250khz
            {
                get { return Java.Lang.Object.GetObject<Gen2.LinkFrequency>(_members.StaticFields.GetObjectValue("LINK250KHZ.Lcom/thingmagic/Gen2$LinkFrequency;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("LINK400KHZ")]
            public static Gen2.LinkFrequency Link400khz
            {
                get { return Java.Lang.Object.GetObject<Gen2.LinkFrequency>(_members.StaticFields.GetObjectValue("LINK400KHZ.Lcom/thingmagic/Gen2$LinkFrequency;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// Bound to LINK40KHZ. It is listed after the 400 kHz constant only because the
            /// properties are sorted alphabetically.
            /// </summary>
            [Register("LINK40KHZ")]
            public static Gen2.LinkFrequency Link40khz
            {
                get { return Java.Lang.Object.GetObject<Gen2.LinkFrequency>(_members.StaticFields.GetObjectValue("LINK40KHZ.Lcom/thingmagic/Gen2$LinkFrequency;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("LINK640KHZ")]
            public static Gen2.LinkFrequency Link640khz
            {
                get { return Java.Lang.Object.GetObject<Gen2.LinkFrequency>(_members.StaticFields.GetObjectValue("LINK640KHZ.Lcom/thingmagic/Gen2$LinkFrequency;").Handle, JniHandleOwnership.TransferLocalRef); }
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
            /// Internal wrapping constructor for Java LinkFrequency references.
            /// </summary>
            internal LinkFrequency(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Looks up a constant by its exact Java name, for example "LINK640KHZ". An unknown
            /// name makes Java throw.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$LinkFrequency;", "")]
            public static unsafe Gen2.LinkFrequency ValueOf(string name)
            {
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$LinkFrequency;", args);
                    return Java.Lang.Object.GetObject<Gen2.LinkFrequency>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Converts Java's values() array into a managed LinkFrequency[].
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$LinkFrequency;", "")]
            public static unsafe Gen2.LinkFrequency[] Values()
            {
                return (Gen2.LinkFrequency[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$LinkFrequency;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.LinkFrequency));
            }
        }

        /// <summary>
        /// Lock operation, derived from TagOp, pairing an int access password with a
        /// Gen2.LockAction. Both values live as fields of the Java Gen2$Lock.
        /// </summary>
        [Register("com/thingmagic/Gen2$Lock", DoNotGenerateAcw = true)]
        public class Lock : TagOp
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Lock", typeof(Gen2.Lock));

            /// <summary>
            /// Java int field AccessPassword. As with KillPassword, values above int.MaxValue are
            /// written in two's complement form.
            /// </summary>
            [Register("AccessPassword")]
            public int AccessPassword
            {
                get { return _members.InstanceFields.GetInt32Value("AccessPassword.I", this); }
                set { _members.InstanceFields.SetValue("AccessPassword.I", this, value); }
            }

            /// <summary>
            /// Reads or writes the Java LockAction field. The setter frees its temporary local
            /// handle in finally.
            /// </summary>
            [Register("Action")]
            public Gen2.LockAction Action
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.InstanceFields.GetObjectValue("Action.Lcom/thingmagic/Gen2$LockAction;", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Action.Lcom/thingmagic/Gen2$LockAction;", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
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

            protected Lock(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Descriptor (int, LockAction), matching accessPassword and action. No temporary Java
            /// array is created, so the finally block only keeps action alive.
            /// </summary>
            [Register(".ctor", "(ILcom/thingmagic/Gen2$LockAction;)V", "")]
            public unsafe Lock(int accessPassword, Gen2.LockAction action) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(ILcom/thingmagic/Gen2$LockAction;)V";
                if (Handle != IntPtr.Zero)
                    return;
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[2];
                    args[0] = new JniArgumentValue(accessPassword);
                    // A null action is sent as Java null.
                    args[1] = new JniArgumentValue(action == null ? IntPtr.Zero : action.Handle);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    GC.KeepAlive(action);
                }
            }
        }

        /// <summary>
        /// Lock action value derived from TagLockAction. It is not a Java enum: besides twenty
        /// named constants (lock, permalock, permaunlock and unlock for each of access, EPC, kill,
        /// TID and user), it can be built from other actions or from two ints, or parsed from a
        /// string. It is not sealed and has a protected wrapping constructor, unlike the enum
        /// wrappers.
        /// </summary>
        [Register("com/thingmagic/Gen2$LockAction", DoNotGenerateAcw = true)]
        public class LockAction : TagLockAction
        {
            /// <summary>
            /// Member cache for Gen2$LockAction, shared by the static constants, both public
            /// constructors and Parse.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$LockAction", typeof(Gen2.LockAction));

            /// <summary>
            /// Each constant reads a Java static field of type Gen2$LockAction on every access. The
            /// getters for the other nineteen constants differ from this one only in the field
            /// name.
            /// </summary>
            [Register("ACCESS_LOCK")]
            public static Gen2.LockAction AccessLock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("ACCESS_LOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("ACCESS_PERMALOCK")]
            public static Gen2.LockAction AccessPermalock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("ACCESS_PERMALOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("ACCESS_PERMAUNLOCK")]
            public static Gen2.LockAction AccessPermaunlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("ACCESS_PERMAUNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("ACCESS_UNLOCK")]
            public static Gen2.LockAction AccessUnlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("ACCESS_UNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// The EPC group starts here; its four getters mirror the ACCESS group with the EPC_
            /// prefix.
            /// </summary>
            [Register("EPC_LOCK")]
            public static Gen2.LockAction EpcLock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("EPC_LOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("EPC_PERMALOCK")]
            public static Gen2.LockAction EpcPermalock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("EPC_PERMALOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("EPC_PERMAUNLOCK")]
            public static Gen2.LockAction EpcPermaunlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("EPC_PERMAUNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("EPC_UNLOCK")]
            public static Gen2.LockAction EpcUnlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("EPC_UNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// The KILL group follows the same lock, permalock, permaunlock and unlock pattern.
            /// </summary>
            [Register("KILL_LOCK")]
            public static Gen2.LockAction KillLock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("KILL_LOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("KILL_PERMALOCK")]
            public static Gen2.LockAction KillPermalock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("KILL_PERMALOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("KILL_PERMAUNLOCK")]
            public static Gen2.LockAction KillPermaunlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("KILL_PERMAUNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("KILL_UNLOCK")]
            public static Gen2.LockAction KillUnlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("KILL_UNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// The TID group follows the same four-part pattern.
            /// </summary>
            [Register("TID_LOCK")]
            public static Gen2.LockAction TidLock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("TID_LOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("TID_PERMALOCK")]
            public static Gen2.LockAction TidPermalock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("TID_PERMALOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("TID_PERMAUNLOCK")]
            public static Gen2.LockAction TidPermaunlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("TID_PERMAUNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("TID_UNLOCK")]
            public static Gen2.LockAction TidUnlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("TID_UNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// The USER group is the last of the five groups and follows the same pattern.
            /// </summary>
            [Register("USER_LOCK")]
            public static Gen2.LockAction UserLock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("USER_LOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("USER_PERMALOCK")]
            public static Gen2.LockAction UserPermalock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("USER_PERMALOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("USER_PERMAUNLOCK")]
            public static Gen2.LockAction UserPermaunlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("USER_PERMAUNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("USER_UNLOCK")]
            public static Gen2.LockAction UserUnlock
            {
                get { return Java.Lang.Object.GetObject<Gen2.LockAction>(_members.StaticFields.GetObjectValue("USER_UNLOCK.Lcom/thingmagic/Gen2$LockAction;").Handle, JniHandleOwnership.TransferLocalRef); }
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
            /// Wraps an existing Java LockAction. It is protected, so a managed subclass can chain
            /// to it.
            /// </summary>
            protected LockAction(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Takes any number of LockAction values and passes them to Java as one LockAction[].
            /// Because the parameter is params, new LockAction(LockAction.EpcLock,
            /// LockAction.UserLock) works without building an array, and calling it with no
            /// arguments passes an empty array rather than null. How the actions are merged is up
            /// to the Java constructor.
            /// </summary>
            [Register(".ctor", "([Lcom/thingmagic/Gen2$LockAction;)V", "")]
            public unsafe LockAction(params Gen2.LockAction[] actions) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "([Lcom/thingmagic/Gen2$LockAction;)V";
                if (Handle != IntPtr.Zero)
                    return;
                // Builds a Java object array holding each element's handle. A null actions array
                // yields no Java array.
                IntPtr native_actions = JNIEnv.NewArray<Gen2.LockAction>(actions);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_actions);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // Copies the Java array's elements back into actions after the call, then
                    // frees the local array reference. Both steps are skipped when actions is
                    // null.
                    if (actions != null)
                    {
                        JNIEnv.CopyArray<Gen2.LockAction>(native_actions, actions);
                        JNIEnv.DeleteLocalRef(native_actions);
                    }
                    GC.KeepAlive(actions);
                }
            }

            /// <summary>
            /// Passes both ints unchanged to Java's (II)V constructor. Their meaning is defined by
            /// the Java class.
            /// </summary>
            [Register(".ctor", "(II)V", "")]
            public unsafe LockAction(int mask, int action) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(II)V";
                if (Handle != IntPtr.Zero)
                    return;
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                args[0] = new JniArgumentValue(mask);
                args[1] = new JniArgumentValue(action);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }

            /// <summary>
            /// Static Java parse(String) that returns a LockAction. The accepted text format, and
            /// what happens on bad input, are decided by Java.
            /// </summary>
            [Register("parse", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$LockAction;", "")]
            public static unsafe Gen2.LockAction Parse(string value)
            {
                // The local string reference is freed in finally whether parse returns normally or
                // throws.
                IntPtr native_value = JNIEnv.NewString(value);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_value);
                    var result = _members.StaticMethods.InvokeObjectMethod("parse.(Ljava/lang/String;)Lcom/thingmagic/Gen2$LockAction;", args);
                    return Java.Lang.Object.GetObject<Gen2.LockAction>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_value);
                }
            }
        }

        /// <summary>
        /// Java inner class Gen2$LockBits holding int bit constants. They are C# const values, so
        /// they are inlined into calling code at build time and are read without any JNI call.
        /// </summary>
        [Register("com/thingmagic/Gen2$LockBits", DoNotGenerateAcw = true)]
        public class LockBits : Java.Lang.Object
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$LockBits", typeof(Gen2.LockBits));

            /// <summary>
            /// The ten flags are the distinct powers of two from 1 to 512. Each area has a plain
            /// bit one position above its PERM bit, for example Access = 128 and AccessPerm = 64.
            /// Any subset combines with | into a unique int, for example Epc | EpcPerm = 32 + 16 =
            /// 48.
            /// </summary>
            [Register("ACCESS")]
            public const int Access = 128;

            [Register("ACCESS_PERM")]
            public const int AccessPerm = 64;

            [Register("EPC")]
            public const int Epc = 32;

            [Register("EPC_PERM")]
            public const int EpcPerm = 16;

            /// <summary>
            /// Kill and KillPerm are the two highest bits (512 and 256), so a mask with every flag
            /// set is 1023 and Kill | KillPerm is 768.
            /// </summary>
            [Register("KILL")]
            public const int Kill = 512;

            [Register("KILL_PERM")]
            public const int KillPerm = 256;

            [Register("TID")]
            public const int Tid = 8;

            [Register("TID_PERM")]
            public const int TidPerm = 4;

            /// <summary>
            /// User and UserPerm are the lowest bits (2 and 1), so User | UserPerm = 3.
            /// </summary>
            [Register("USER")]
            public const int User = 2;

            [Register("USER_PERM")]
            public const int UserPerm = 1;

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
            /// Wraps an existing Java LockBits reference without running any Java constructor.
            /// </summary>
            protected LockBits(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// In Java, LockBits is a non-static inner class, so its constructor takes the
            /// enclosing Gen2 object as a hidden first parameter; __self supplies that outer
            /// instance.
            /// </summary>
            [Register(".ctor", "(Lcom/thingmagic/Gen2;)V", "")]
            public unsafe LockBits(Gen2 __self) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The descriptor is built at runtime from the JNI name of the declaring type. For
                // LockBits this gives "(Lcom/thingmagic/Gen2;)V". It is computed before the early
                // return, although only the creation path uses it.
                string signature = "(L" + JNIEnv.GetJniName(GetType().DeclaringType) + ";)V";
                if (Handle != IntPtr.Zero)
                    return;
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A null __self passes Java null as the outer instance.
                    args[0] = new JniArgumentValue(__self == null ? IntPtr.Zero : __self.Handle);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // Keeps the outer Gen2 wrapper alive until the Java constructor has used its
                    // handle.
                    GC.KeepAlive(__self);
                }
            }
        }

        /// <summary>
        /// Authentication value derived from TagAuthentication. It wraps one Java int field named
        /// value, in lower case, unlike the PascalCase fields of the operation classes.
        /// </summary>
        [Register("com/thingmagic/Gen2$Password", DoNotGenerateAcw = true)]
        public class Password : TagAuthentication
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Password", typeof(Gen2.Password));

            /// <summary>
            /// The descriptor "value.I" names the lower-case Java field. Renaming the C# property
            /// does not change which field it binds.
            /// </summary>
            [Register("value")]
            public int Value
            {
                get { return _members.InstanceFields.GetInt32Value("value.I", this); }
                set { _members.InstanceFields.SetValue("value.I", this, value); }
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

            protected Password(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a Java Gen2$Password from one int through the (I)V constructor.
            /// </summary>
            [Register(".ctor", "(I)V", "")]
            public unsafe Password(int password) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(I)V";
                if (Handle != IntPtr.Zero)
                    return;
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(password);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
        }

        /// <summary>
        /// Abstract base for the query settings StaticQ and DynamicQ. Its public constructor runs
        /// only when some managed subclass chains to it, and it then creates a Java object for that
        /// subclass's runtime type.
        /// </summary>
        [Register("com/thingmagic/Gen2$Q", DoNotGenerateAcw = true)]
        public abstract class Q : Java.Lang.Object
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Q", typeof(Gen2.Q));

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
            /// Wrapping constructor; StaticQ, DynamicQ and QInvoker all chain to it when they wrap
            /// or create Java objects.
            /// </summary>
            protected Q(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// The no-argument Java constructor. StartCreateInstance receives GetType(), so the
            /// Java class chosen follows the concrete managed subclass rather than always Gen2$Q.
            /// </summary>
            [Register(".ctor", "()V", "")]
            public unsafe Q() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "()V";
                if (Handle != IntPtr.Zero)
                    return;
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), null);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, null);
            }
        }

        /// <summary>
        /// Internal concrete class registered under the same Java name as Q. Q is abstract, so the
        /// runtime needs a concrete type to wrap a Java Q reference whose more specific managed
        /// type is unknown; this class serves only that purpose and offers only the handle
        /// constructor.
        /// </summary>
        [Register("com/thingmagic/Gen2$Q", DoNotGenerateAcw = true)]
        internal class QInvoker : Gen2.Q
        {
            /// <summary>
            /// Uses the same Java class name as Q but records QInvoker as the managed type. That is
            /// why it overrides JniPeerMembers and ThresholdType, while ThresholdClass is inherited
            /// from Q unchanged.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Q", typeof(Gen2.QInvoker));

            public QInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
            {
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }
        }

        /// <summary>
        /// Read operation parameters, derived from TagOp: bank, starting word address and length,
        /// stored as fields of Gen2$ReadData. The Java field is named Len, while the constructor
        /// parameter is named length.
        /// </summary>
        [Register("com/thingmagic/Gen2$ReadData", DoNotGenerateAcw = true)]
        public class ReadData : TagOp
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$ReadData", typeof(Gen2.ReadData));

            [Register("Bank")]
            public Gen2.Bank Bank
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.InstanceFields.GetObjectValue("Bank.Lcom/thingmagic/Gen2$Bank;", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Bank.Lcom/thingmagic/Gen2$Bank;", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// The field is a Java int, but the constructor takes length as a byte, mapped to
            /// sbyte. The constructor therefore accepts only -128..127, while this setter accepts
            /// any int.
            /// </summary>
            [Register("Len")]
            public int Len
            {
                get { return _members.InstanceFields.GetInt32Value("Len.I", this); }
                set { _members.InstanceFields.SetValue("Len.I", this, value); }
            }

            /// <summary>
            /// Java int field WordAddress. It has the same name as WriteData's field but belongs to
            /// a different Java class, so each wrapper binds its own.
            /// </summary>
            [Register("WordAddress")]
            public int WordAddress
            {
                get { return _members.InstanceFields.GetInt32Value("WordAddress.I", this); }
                set { _members.InstanceFields.SetValue("WordAddress.I", this, value); }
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

            protected ReadData(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Descriptor (Bank, int, byte). For example, ReadData(Bank.Tid, 0, 6) passes the bank
            /// handle, 0 and 6. A length above 127 cannot be given here, but it can be set
            /// afterwards through Len.
            /// </summary>
            [Register(".ctor", "(Lcom/thingmagic/Gen2$Bank;IB)V", "")]
            public unsafe ReadData(Gen2.Bank bank, int wordAddress, sbyte length) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(Lcom/thingmagic/Gen2$Bank;IB)V";
                if (Handle != IntPtr.Zero)
                    return;
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[3];
                    args[0] = new JniArgumentValue(bank == null ? IntPtr.Zero : bank.Handle);
                    args[1] = new JniArgumentValue(wordAddress);
                    args[2] = new JniArgumentValue(length);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // Keeps bank alive until the Java constructor has finished reading its handle.
                    GC.KeepAlive(bank);
                }
            }
        }

        /// <summary>
        /// Select filter implementing ITagFilter. It holds an invert flag, a bank, a bit pointer, a
        /// bit length and a byte mask in lower-case Java fields. Matches is virtual and has a
        /// registered handler, so a managed subclass can override it and Java calls will reach the
        /// override.
        /// </summary>
        [Register("com/thingmagic/Gen2$Select", DoNotGenerateAcw = true)]
        public class Select : Java.Lang.Object, ITagFilter
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Select", typeof(Gen2.Select));

            /// <summary>
            /// Cached delegate for the Java-to-managed matches callback. It is created on first
            /// request and reused afterwards.
            /// </summary>
            static Delegate cb_matches_Lcom_thingmagic_TagData_;

            /// <summary>
            /// Binds the lower-case Java field bank. BlockWrite and ReadData use "Bank" instead, so
            /// the descriptor strings are not interchangeable between classes.
            /// </summary>
            [Register("bank")]
            public Gen2.Bank Bank
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.InstanceFields.GetObjectValue("bank.Lcom/thingmagic/Gen2$Bank;", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("bank.Lcom/thingmagic/Gen2$Bank;", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// A full Java int, unlike the sbyte lengths of ReadData and BlockWrite, so it has no
            /// 127 limit.
            /// </summary>
            [Register("bitLength")]
            public int BitLength
            {
                get { return _members.InstanceFields.GetInt32Value("bitLength.I", this); }
                set { _members.InstanceFields.SetValue("bitLength.I", this, value); }
            }

            /// <summary>
            /// Java int field bitPointer, read and written directly with no managed check.
            /// </summary>
            [Register("bitPointer")]
            public int BitPointer
            {
                get { return _members.InstanceFields.GetInt32Value("bitPointer.I", this); }
                set { _members.InstanceFields.SetValue("bitPointer.I", this, value); }
            }

            /// <summary>
            /// Java boolean field, descriptor letter Z, mapped to C# bool.
            /// </summary>
            [Register("invert")]
            public bool Invert
            {
                get { return _members.InstanceFields.GetBooleanValue("invert.Z", this); }
                set { _members.InstanceFields.SetValue("invert.Z", this, value); }
            }

            /// <summary>
            /// Java byte[] field mask, exposed as IList&lt;byte&gt; with signed Java bytes reading
            /// as 0..255.
            /// </summary>
            [Register("mask")]
            public IList<byte> Mask
            {
                get { return JavaArray<byte>.FromJniHandle(_members.InstanceFields.GetObjectValue("mask.[B", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JavaArray<byte>.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("mask.[B", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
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

            protected Select(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Descriptor (boolean, Bank, int, int, byte[]) for invert, bank, bitPointer, bitLength
            /// and mask, in that order. Swapping bitPointer and bitLength still compiles and
            /// matches the descriptor, so argument order must be checked by hand.
            /// </summary>
            [Register(".ctor", "(ZLcom/thingmagic/Gen2$Bank;II[B)V", "")]
            public unsafe Select(bool invert, Gen2.Bank bank, int bitPointer, int bitLength, byte[] mask) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(ZLcom/thingmagic/Gen2$Bank;II[B)V";
                if (Handle != IntPtr.Zero)
                    return;
                IntPtr native_mask = JNIEnv.NewArray(mask);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[5];
                    args[0] = new JniArgumentValue(invert);
                    args[1] = new JniArgumentValue(bank == null ? IntPtr.Zero : bank.Handle);
                    args[2] = new JniArgumentValue(bitPointer);
                    args[3] = new JniArgumentValue(bitLength);
                    args[4] = new JniArgumentValue(native_mask);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // Copies any change made by the Java constructor back into mask, then frees
                    // the temporary. A null mask skips both steps.
                    if (mask != null)
                    {
                        JNIEnv.CopyArray(native_mask, mask);
                        JNIEnv.DeleteLocalRef(native_mask);
                    }
                    GC.KeepAlive(bank);
                    GC.KeepAlive(mask);
                }
            }

            /// <summary>
            /// This handler is named in the Register attribute of Matches. The runtime calls it
            /// when it registers a managed subclass that overrides Matches, and the returned
            /// delegate becomes the native body of Java's matches. JNINativeWrapper.CreateDelegate
            /// wraps n_Matches to handle exceptions at the JNI boundary.
            /// </summary>
            static Delegate GetMatches_Lcom_thingmagic_TagData_Handler()
            {
                if (cb_matches_Lcom_thingmagic_TagData_ == null)
                    cb_matches_Lcom_thingmagic_TagData_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_Z(n_Matches_Lcom_thingmagic_TagData_));
                return cb_matches_Lcom_thingmagic_TagData_;
            }

            /// <summary>
            /// Entry point called from Java. It turns the receiver and the argument handles into
            /// managed objects with DoNotTransfer, because those references belong to the JNI call,
            /// then calls the virtual Matches so that any managed override runs.
            /// </summary>
            static bool n_Matches_Lcom_thingmagic_TagData_(IntPtr jnienv, IntPtr native__this, IntPtr native_t)
            {
                var __this = Java.Lang.Object.GetObject<Gen2.Select>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                var t = Java.Lang.Object.GetObject<Com.Thingmagic.TagData>(native_t, JniHandleOwnership.DoNotTransfer);
                return __this.Matches(t);
            }

            /// <summary>
            /// Calls Java's matches(TagData) on this object. InvokeVirtualBooleanMethod uses the
            /// threshold type to choose the dispatch: a plain Select dispatches virtually, while a
            /// managed subclass calling base.Matches gets Select's Java implementation
            /// non-virtually, which avoids looping back into the override.
            /// </summary>
            [Register("matches", "(Lcom/thingmagic/TagData;)Z", "GetMatches_Lcom_thingmagic_TagData_Handler")]
            public virtual unsafe bool Matches(Com.Thingmagic.TagData t)
            {
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A null TagData is sent to Java as null; the result for it depends on Java's
                    // matches.
                    args[0] = new JniArgumentValue(t == null ? IntPtr.Zero : t.Handle);
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod("matches.(Lcom/thingmagic/TagData;)Z", this, args);
                }
                finally
                {
                    GC.KeepAlive(t);
                }
            }
        }

        /// <summary>
        /// Java enum Gen2$Session with four constants, S0 to S3. The C# and Java names are
        /// identical, so either spelling works with ValueOf.
        /// </summary>
        [Register("com/thingmagic/Gen2$Session", DoNotGenerateAcw = true)]
        public sealed class Session : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Session", typeof(Gen2.Session));

            /// <summary>
            /// Reads Java static S0 on each access; S1, S2 and S3 below differ only in the field
            /// name.
            /// </summary>
            [Register("S0")]
            public static Gen2.Session S0
            {
                get { return Java.Lang.Object.GetObject<Gen2.Session>(_members.StaticFields.GetObjectValue("S0.Lcom/thingmagic/Gen2$Session;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("S1")]
            public static Gen2.Session S1
            {
                get { return Java.Lang.Object.GetObject<Gen2.Session>(_members.StaticFields.GetObjectValue("S1.Lcom/thingmagic/Gen2$Session;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("S2")]
            public static Gen2.Session S2
            {
                get { return Java.Lang.Object.GetObject<Gen2.Session>(_members.StaticFields.GetObjectValue("S2.Lcom/thingmagic/Gen2$Session;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("S3")]
            public static Gen2.Session S3
            {
                get { return Java.Lang.Object.GetObject<Gen2.Session>(_members.StaticFields.GetObjectValue("S3.Lcom/thingmagic/Gen2$Session;").Handle, JniHandleOwnership.TransferLocalRef); }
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
            /// Internal wrapping constructor. Together with sealed, it limits Session values to
            /// S0..S3 as Java defines them.
            /// </summary>
            internal Session(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Exact, case-sensitive lookup: "S2" succeeds, while "s2" makes Java throw.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$Session;", "")]
            public static unsafe Gen2.Session ValueOf(string name)
            {
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$Session;", args);
                    return Java.Lang.Object.GetObject<Gen2.Session>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Returns the Java constants as a managed Session[] in Java declaration order.
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$Session;", "")]
            public static unsafe Gen2.Session[] Values()
            {
                return (Gen2.Session[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$Session;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.Session));
            }
        }

        /// <summary>
        /// Query setting with a fixed initial value, held in the Java int field initialQ. It
        /// derives from the abstract Q.
        /// </summary>
        [Register("com/thingmagic/Gen2$StaticQ", DoNotGenerateAcw = true)]
        public class StaticQ : Gen2.Q
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$StaticQ", typeof(Gen2.StaticQ));

            /// <summary>
            /// Reads or writes initialQ directly through JNI. No range is enforced on the managed
            /// side.
            /// </summary>
            [Register("initialQ")]
            public int InitialQ
            {
                get { return _members.InstanceFields.GetInt32Value("initialQ.I", this); }
                set { _members.InstanceFields.SetValue("initialQ.I", this, value); }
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

            protected StaticQ(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a Java Gen2$StaticQ through its (I)V constructor, passing initialQ
            /// unchanged.
            /// </summary>
            [Register(".ctor", "(I)V", "")]
            public unsafe StaticQ(int initialQ) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(I)V";
                if (Handle != IntPtr.Zero)
                    return;
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue(initialQ);
                var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(signature, this, args);
            }
        }

        /// <summary>
        /// Gen2-specific tag data extending Com.Thingmagic.TagData. It can be built from EPC bytes
        /// or an EPC string, optionally with CRC and PC values, and exposes the PC bytes through
        /// PcBytes, which a managed subclass may override.
        /// </summary>
        [Register("com/thingmagic/Gen2$TagData", DoNotGenerateAcw = true)]
        public class TagData : Com.Thingmagic.TagData
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$TagData", typeof(Gen2.TagData));

            /// <summary>
            /// Cached delegate for the Java-to-managed pcBytes callback, built lazily by
            /// GetPcBytesHandler.
            /// </summary>
            static Delegate cb_pcBytes;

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

            protected TagData(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates tag data from a byte[] alone through the ([B)V constructor. The EPC array is
            /// copied into Java before the call and copied back afterwards.
            /// </summary>
            [Register(".ctor", "([B)V", "")]
            public unsafe TagData(byte[] bEPC) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "([B)V";
                if (Handle != IntPtr.Zero)
                    return;
                // A null bEPC gives a zero handle, so Java receives null.
                IntPtr native_bEPC = JNIEnv.NewArray(bEPC);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_bEPC);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    if (bEPC != null)
                    {
                        JNIEnv.CopyArray(native_bEPC, bEPC);
                        JNIEnv.DeleteLocalRef(native_bEPC);
                    }
                    GC.KeepAlive(bEPC);
                }
            }

            /// <summary>
            /// The two-array overload. Both temporary arrays are created before the try, and each
            /// one is copied back and freed in finally behind its own null check, so a null in one
            /// argument does not skip cleanup of the other.
            /// </summary>
            [Register(".ctor", "([B[B)V", "")]
            public unsafe TagData(byte[] bEPC, byte[] newPC) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "([B[B)V";
                if (Handle != IntPtr.Zero)
                    return;
                IntPtr native_bEPC = JNIEnv.NewArray(bEPC);
                IntPtr native_newPC = JNIEnv.NewArray(newPC);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[2];
                    args[0] = new JniArgumentValue(native_bEPC);
                    args[1] = new JniArgumentValue(native_newPC);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    if (bEPC != null)
                    {
                        JNIEnv.CopyArray(native_bEPC, bEPC);
                        JNIEnv.DeleteLocalRef(native_bEPC);
                    }
                    if (newPC != null)
                    {
                        JNIEnv.CopyArray(native_newPC, newPC);
                        JNIEnv.DeleteLocalRef(native_newPC);
                    }
                    GC.KeepAlive(bEPC);
                    GC.KeepAlive(newPC);
                }
            }

            /// <summary>
            /// This overload takes bEPC, crc, newPC, while the two-array overload takes bEPC,
            /// newPC. Since every parameter is a byte[], mixing up the order still compiles and
            /// sends the wrong data to Java.
            /// </summary>
            [Register(".ctor", "([B[B[B)V", "")]
            public unsafe TagData(byte[] bEPC, byte[] crc, byte[] newPC) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "([B[B[B)V";
                if (Handle != IntPtr.Zero)
                    return;
                IntPtr native_bEPC = JNIEnv.NewArray(bEPC);
                IntPtr native_crc = JNIEnv.NewArray(crc);
                IntPtr native_newPC = JNIEnv.NewArray(newPC);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[3];
                    args[0] = new JniArgumentValue(native_bEPC);
                    args[1] = new JniArgumentValue(native_crc);
                    args[2] = new JniArgumentValue(native_newPC);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // The three write-back blocks run independently, so each non-null argument
                    // receives whatever Java changed in its copy.
                    if (bEPC != null)
                    {
                        JNIEnv.CopyArray(native_bEPC, bEPC);
                        JNIEnv.DeleteLocalRef(native_bEPC);
                    }
                    if (crc != null)
                    {
                        JNIEnv.CopyArray(native_crc, crc);
                        JNIEnv.DeleteLocalRef(native_crc);
                    }
                    if (newPC != null)
                    {
                        JNIEnv.CopyArray(native_newPC, newPC);
                        JNIEnv.DeleteLocalRef(native_newPC);
                    }
                    GC.KeepAlive(bEPC);
                    GC.KeepAlive(crc);
                    GC.KeepAlive(newPC);
                }
            }

            /// <summary>
            /// Builds tag data from an EPC string. How the text is interpreted is decided by the
            /// Java constructor.
            /// </summary>
            [Register(".ctor", "(Ljava/lang/String;)V", "")]
            public unsafe TagData(string sEPC) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(Ljava/lang/String;)V";
                if (Handle != IntPtr.Zero)
                    return;
                IntPtr native_sEPC = JNIEnv.NewString(sEPC);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_sEPC);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // The temporary Java string is freed whether or not construction succeeded.
                    JNIEnv.DeleteLocalRef(native_sEPC);
                }
            }

            /// <summary>
            /// The string overload with EPC and CRC texts; both local string references are freed
            /// in finally.
            /// </summary>
            [Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
            public unsafe TagData(string sEPC, string sCrc) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(Ljava/lang/String;Ljava/lang/String;)V";
                if (Handle != IntPtr.Zero)
                    return;
                IntPtr native_sEPC = JNIEnv.NewString(sEPC);
                IntPtr native_sCrc = JNIEnv.NewString(sCrc);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[2];
                    args[0] = new JniArgumentValue(native_sEPC);
                    args[1] = new JniArgumentValue(native_sCrc);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_sEPC);
                    JNIEnv.DeleteLocalRef(native_sCrc);
                }
            }

            /// <summary>
            /// Handler named by PcBytes' Register attribute. The runtime uses it to route Java
            /// calls of pcBytes() to n_PcBytes when a managed subclass overrides PcBytes.
            /// </summary>
            static Delegate GetPcBytesHandler()
            {
                if (cb_pcBytes == null)
                    cb_pcBytes = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_PcBytes));
                return cb_pcBytes;
            }

            /// <summary>
            /// Java-side entry: calls the virtual PcBytes so an override runs, then builds a new
            /// Java byte[] from the managed result and returns that local reference to Java as the
            /// method's return value.
            /// </summary>
            static IntPtr n_PcBytes(IntPtr jnienv, IntPtr native__this)
            {
                var __this = Java.Lang.Object.GetObject<Gen2.TagData>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.NewArray(__this.PcBytes());
            }

            /// <summary>
            /// Calls Java's pcBytes() and converts the returned byte[] into a managed byte[],
            /// taking over the local reference.
            /// </summary>
            [Register("pcBytes", "()[B", "GetPcBytesHandler")]
            public virtual unsafe byte[] PcBytes()
            {
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod("pcBytes.()[B", this, null);
                return (byte[])JNIEnv.GetArray(result.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
            }
        }

        /// <summary>
        /// Java enum Gen2$TagEncoding with four constants: FM0, M2, M4 and M8. The C# property Fm0
        /// differs from the Java name only in case.
        /// </summary>
        [Register("com/thingmagic/Gen2$TagEncoding", DoNotGenerateAcw = true)]
        public sealed class TagEncoding : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$TagEncoding", typeof(Gen2.TagEncoding));

            /// <summary>
            /// Reads Java static FM0 on each access; the M2, M4 and M8 getters follow the same
            /// pattern.
            /// </summary>
            [Register("FM0")]
            public static Gen2.TagEncoding Fm0
            {
                get { return Java.Lang.Object.GetObject<Gen2.TagEncoding>(_members.StaticFields.GetObjectValue("FM0.Lcom/thingmagic/Gen2$TagEncoding;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("M2")]
            public static Gen2.TagEncoding M2
            {
                get { return Java.Lang.Object.GetObject<Gen2.TagEncoding>(_members.StaticFields.GetObjectValue("M2.Lcom/thingmagic/Gen2$TagEncoding;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("M4")]
            public static Gen2.TagEncoding M4
            {
                get { return Java.Lang.Object.GetObject<Gen2.TagEncoding>(_members.StaticFields.GetObjectValue("M4.Lcom/thingmagic/Gen2$TagEncoding;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("M8")]
            public static Gen2.TagEncoding M8
            {
                get { return Java.Lang.Object.GetObject<Gen2.TagEncoding>(_members.StaticFields.GetObjectValue("M8.Lcom/thingmagic/Gen2$TagEncoding;").Handle, JniHandleOwnership.TransferLocalRef); }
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
            /// Internal wrapping constructor; only Java-defined encodings can exist.
            /// </summary>
            internal TagEncoding(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Looks up an encoding by its Java name; "FM0" works, but "Fm0" is rejected by Java.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$TagEncoding;", "")]
            public static unsafe Gen2.TagEncoding ValueOf(string name)
            {
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$TagEncoding;", args);
                    return Java.Lang.Object.GetObject<Gen2.TagEncoding>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Returns all TagEncoding constants as a managed array.
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$TagEncoding;", "")]
            public static unsafe Gen2.TagEncoding[] Values()
            {
                return (Gen2.TagEncoding[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$TagEncoding;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.TagEncoding));
            }
        }

        /// <summary>
        /// Java enum Gen2$Target with four constants: A, AB, B and BA. Ab and Ba in C# correspond
        /// to AB and BA in Java.
        /// </summary>
        [Register("com/thingmagic/Gen2$Target", DoNotGenerateAcw = true)]
        public sealed class Target : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Target", typeof(Gen2.Target));

            /// <summary>
            /// Reads Java static A; the other three getters differ only in the field name.
            /// </summary>
            [Register("A")]
            public static Gen2.Target A
            {
                get { return Java.Lang.Object.GetObject<Gen2.Target>(_members.StaticFields.GetObjectValue("A.Lcom/thingmagic/Gen2$Target;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("AB")]
            public static Gen2.Target Ab
            {
                get { return Java.Lang.Object.GetObject<Gen2.Target>(_members.StaticFields.GetObjectValue("AB.Lcom/thingmagic/Gen2$Target;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("B")]
            public static Gen2.Target B
            {
                get { return Java.Lang.Object.GetObject<Gen2.Target>(_members.StaticFields.GetObjectValue("B.Lcom/thingmagic/Gen2$Target;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("BA")]
            public static Gen2.Target Ba
            {
                get { return Java.Lang.Object.GetObject<Gen2.Target>(_members.StaticFields.GetObjectValue("BA.Lcom/thingmagic/Gen2$Target;").Handle, JniHandleOwnership.TransferLocalRef); }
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
            /// Internal wrapping constructor for Java Target references.
            /// </summary>
            internal Target(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Case-sensitive lookup: "AB" matches, while "Ab" makes Java throw.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$Target;", "")]
            public static unsafe Gen2.Target ValueOf(string name)
            {
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$Target;", args);
                    return Java.Lang.Object.GetObject<Gen2.Target>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Converts Java's values() for Target into a managed array.
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$Target;", "")]
            public static unsafe Gen2.Target[] Values()
            {
                return (Gen2.Target[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$Target;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.Target));
            }
        }

        /// <summary>
        /// Java enum Gen2$Tari with three constants. The C# names drop the underscores: TARI_12_5US
        /// becomes Tari125us and TARI_6_25US becomes Tari625us, so ValueOf needs the underscored
        /// Java form.
        /// </summary>
        [Register("com/thingmagic/Gen2$Tari", DoNotGenerateAcw = true)]
        public sealed class Tari : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$Tari", typeof(Gen2.Tari));

            /// <summary>
            /// Reads Java static TARI_12_5US on each access.
            /// </summary>
            [Register("TARI_12_5US")]
            public static Gen2.Tari Tari125us
            {
                get { return Java.Lang.Object.GetObject<Gen2.Tari>(_members.StaticFields.GetObjectValue("TARI_12_5US.Lcom/thingmagic/Gen2$Tari;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("TARI_25US")]
            public static Gen2.Tari Tari25us
            {
                get { return Java.Lang.Object.GetObject<Gen2.Tari>(_members.StaticFields.GetObjectValue("TARI_25US.Lcom/thingmagic/Gen2$Tari;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            /// <summary>
            /// Bound to TARI_6_25US; it is listed last only because the properties are sorted by
            /// name.
            /// </summary>
            [Register("TARI_6_25US")]
            public static Gen2.Tari Tari625us
            {
                get { return Java.Lang.Object.GetObject<Gen2.Tari>(_members.StaticFields.GetObjectValue("TARI_6_25US.Lcom/thingmagic/Gen2$Tari;").Handle, JniHandleOwnership.TransferLocalRef); }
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

            internal Tari(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// For example, ValueOf("TARI_25US") returns Tari25us, and the local string is freed in
            /// finally.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$Tari;", "")]
            public static unsafe Gen2.Tari ValueOf(string name)
            {
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$Tari;", args);
                    return Java.Lang.Object.GetObject<Gen2.Tari>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Returns the Tari constants in Java declaration order.
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$Tari;", "")]
            public static unsafe Gen2.Tari[] Values()
            {
                return (Gen2.Tari[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$Tari;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.Tari));
            }
        }

        /// <summary>
        /// Java enum Gen2$TrExt with two constants, NOPILOTTONE and PILOTTONE, exposed as
        /// Nopilottone and Pilottone.
        /// </summary>
        [Register("com/thingmagic/Gen2$TrExt", DoNotGenerateAcw = true)]
        public sealed class TrExt : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$TrExt", typeof(Gen2.TrExt));

            /// <summary>
            /// Reads Java static NOPILOTTONE; the Pilottone getter below is identical apart from
            /// the field name.
            /// </summary>
            [Register("NOPILOTTONE")]
            public static Gen2.TrExt Nopilottone
            {
                get { return Java.Lang.Object.GetObject<Gen2.TrExt>(_members.StaticFields.GetObjectValue("NOPILOTTONE.Lcom/thingmagic/Gen2$TrExt;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("PILOTTONE")]
            public static Gen2.TrExt Pilottone
            {
                get { return Java.Lang.Object.GetObject<Gen2.TrExt>(_members.StaticFields.GetObjectValue("PILOTTONE.Lcom/thingmagic/Gen2$TrExt;").Handle, JniHandleOwnership.TransferLocalRef); }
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

            internal TrExt(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Exact Java name lookup; "PILOTTONE" succeeds, while "Pilottone" is rejected.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$TrExt;", "")]
            public static unsafe Gen2.TrExt ValueOf(string name)
            {
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$TrExt;", args);
                    return Java.Lang.Object.GetObject<Gen2.TrExt>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Returns both TrExt constants as a managed array.
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$TrExt;", "")]
            public static unsafe Gen2.TrExt[] Values()
            {
                return (Gen2.TrExt[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$TrExt;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.TrExt));
            }
        }

        /// <summary>
        /// Write operation parameters, derived from TagOp: bank, word address and data as a Java
        /// short[] (16-bit values), stored in Gen2$WriteData. BlockWrite, by contrast, carries
        /// bytes.
        /// </summary>
        [Register("com/thingmagic/Gen2$WriteData", DoNotGenerateAcw = true)]
        public class WriteData : TagOp
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$WriteData", typeof(Gen2.WriteData));

            /// <summary>
            /// Binds this class's Java field "Bank"; the pattern is the same as the other operation
            /// classes.
            /// </summary>
            [Register("Bank")]
            public Gen2.Bank Bank
            {
                get { return Java.Lang.Object.GetObject<Gen2.Bank>(_members.InstanceFields.GetObjectValue("Bank.Lcom/thingmagic/Gen2$Bank;", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Bank.Lcom/thingmagic/Gen2$Bank;", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// Java short[] exposed as IList&lt;short&gt;. Both sides are signed 16-bit, so a word
            /// 0xABCD is written as unchecked((short)0xABCD) = -21555 and reads back the same way.
            /// </summary>
            [Register("Data")]
            public IList<short> Data
            {
                get { return JavaArray<short>.FromJniHandle(_members.InstanceFields.GetObjectValue("Data.[S", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    // Builds a Java short[] from the list and frees the local reference after
                    // assigning it.
                    IntPtr native_value = JavaArray<short>.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Data.[S", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
            }

            /// <summary>
            /// Java int field WordAddress, written directly with no managed range check.
            /// </summary>
            [Register("WordAddress")]
            public int WordAddress
            {
                get { return _members.InstanceFields.GetInt32Value("WordAddress.I", this); }
                set { _members.InstanceFields.SetValue("WordAddress.I", this, value); }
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

            protected WriteData(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Descriptor (Bank, int, short[]) for bank, wordAddress and data. For example,
            /// WriteData(Bank.User, 0, new short[]{1, 2}) sends a two-element Java short[].
            /// </summary>
            [Register(".ctor", "(Lcom/thingmagic/Gen2$Bank;I[S)V", "")]
            public unsafe WriteData(Gen2.Bank bank, int wordAddress, short[] data) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(Lcom/thingmagic/Gen2$Bank;I[S)V";
                if (Handle != IntPtr.Zero)
                    return;
                IntPtr native_data = JNIEnv.NewArray(data);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[3];
                    args[0] = new JniArgumentValue(bank == null ? IntPtr.Zero : bank.Handle);
                    args[1] = new JniArgumentValue(wordAddress);
                    args[2] = new JniArgumentValue(native_data);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // Copies any change made by Java back into data and frees the temporary array;
                    // a null data argument skips both steps.
                    if (data != null)
                    {
                        JNIEnv.CopyArray(native_data, data);
                        JNIEnv.DeleteLocalRef(native_data);
                    }
                    GC.KeepAlive(bank);
                    GC.KeepAlive(data);
                }
            }
        }

        /// <summary>
        /// Java enum Gen2$WriteMode with three constants: BLOCK_FALLBACK, BLOCK_ONLY and WORD_ONLY.
        /// The C# names drop the underscores and use PascalCase.
        /// </summary>
        [Register("com/thingmagic/Gen2$WriteMode", DoNotGenerateAcw = true)]
        public sealed class WriteMode : Java.Lang.Enum
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$WriteMode", typeof(Gen2.WriteMode));

            /// <summary>
            /// Reads Java static BLOCK_FALLBACK on each access; BlockOnly and WordOnly follow the
            /// same pattern.
            /// </summary>
            [Register("BLOCK_FALLBACK")]
            public static Gen2.WriteMode BlockFallback
            {
                get { return Java.Lang.Object.GetObject<Gen2.WriteMode>(_members.StaticFields.GetObjectValue("BLOCK_FALLBACK.Lcom/thingmagic/Gen2$WriteMode;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("BLOCK_ONLY")]
            public static Gen2.WriteMode BlockOnly
            {
                get { return Java.Lang.Object.GetObject<Gen2.WriteMode>(_members.StaticFields.GetObjectValue("BLOCK_ONLY.Lcom/thingmagic/Gen2$WriteMode;").Handle, JniHandleOwnership.TransferLocalRef); }
            }

            [Register("WORD_ONLY")]
            public static Gen2.WriteMode WordOnly
            {
                get { return Java.Lang.Object.GetObject<Gen2.WriteMode>(_members.StaticFields.GetObjectValue("WORD_ONLY.Lcom/thingmagic/Gen2$WriteMode;").Handle, JniHandleOwnership.TransferLocalRef); }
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
            /// Internal wrapping constructor for Java WriteMode references.
            /// </summary>
            internal WriteMode(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Needs the Java spelling, for example "WORD_ONLY"; the C# name "WordOnly" is rejected
            /// by Java.
            /// </summary>
            [Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Gen2$WriteMode;", "")]
            public static unsafe Gen2.WriteMode ValueOf(string name)
            {
                IntPtr native_name = JNIEnv.NewString(name);
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(native_name);
                    var result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Gen2$WriteMode;", args);
                    return Java.Lang.Object.GetObject<Gen2.WriteMode>(result.Handle, JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(native_name);
                }
            }

            /// <summary>
            /// Returns all WriteMode constants as a managed array in Java declaration order.
            /// </summary>
            [Register("values", "()[Lcom/thingmagic/Gen2$WriteMode;", "")]
            public static unsafe Gen2.WriteMode[] Values()
            {
                return (Gen2.WriteMode[])JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/Gen2$WriteMode;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(Gen2.WriteMode));
            }
        }

        /// <summary>
        /// Operation, derived from TagOp, that carries one Gen2.TagData in the Java field Epc. The
        /// field's descriptor names Gen2$TagData, the nested subclass, not the base
        /// Com.Thingmagic.TagData.
        /// </summary>
        [Register("com/thingmagic/Gen2$WriteTag", DoNotGenerateAcw = true)]
        public class WriteTag : TagOp
        {
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Gen2$WriteTag", typeof(Gen2.WriteTag));

            /// <summary>
            /// The getter wraps the field as Gen2.TagData. The setter stores the handle of a
            /// Gen2.TagData and frees the temporary local reference afterwards.
            /// </summary>
            [Register("Epc")]
            public Gen2.TagData Epc
            {
                get { return Java.Lang.Object.GetObject<Gen2.TagData>(_members.InstanceFields.GetObjectValue("Epc.Lcom/thingmagic/Gen2$TagData;", this).Handle, JniHandleOwnership.TransferLocalRef); }
                set
                {
                    IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
                    try
                    {
                        _members.InstanceFields.SetValue("Epc.Lcom/thingmagic/Gen2$TagData;", this, new JniObjectReference(native_value));
                    }
                    finally
                    {
                        JNIEnv.DeleteLocalRef(native_value);
                    }
                }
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

            protected WriteTag(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a Java Gen2$WriteTag from one Gen2.TagData. A null epc is sent as Java null.
            /// </summary>
            [Register(".ctor", "(Lcom/thingmagic/Gen2$TagData;)V", "")]
            public unsafe WriteTag(Gen2.TagData epc) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string signature = "(Lcom/thingmagic/Gen2$TagData;)V";
                if (Handle != IntPtr.Zero)
                    return;
                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue(epc == null ? IntPtr.Zero : epc.Handle);
                    var instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // Keeps epc alive until the Java constructor has finished with its handle.
                    GC.KeepAlive(epc);
                }
            }
        }
    }
}
