/*
 * Exposes nested Java types of the Java SerialReader class to managed code through the Android JNI
 * bridge. Each managed class holds one static JniPeerMembers table bound to a Java class name, and
 * every member forwards through it. Enum constants are read as Java static fields, data fields are
 * read and written by field name plus JNI type code, and methods are called by name plus JNI
 * signature. Java results come back as local references, and TransferLocalRef hands each one to
 * the managed wrapper. Constructors bind a Java object to the new wrapper with SetHandle before
 * the finish step runs, so that order must be kept.
 */
using System;

namespace Com.Thingmagic
{
    public partial class SerialReader
    {
        public sealed partial class Configuration : Java.Lang.Enum
        {
            /// <summary>
            /// Calls the Java enum's static valueOf to find the constant whose Java name equals the
            /// given string. Java's enum valueOf throws for a name that has no constant, so an
            /// unknown name fails rather than returning a wrapper.
            /// </summary>
            [Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SerialReader$Configuration;", "")]
            public static unsafe SerialReader.Configuration ValueOf(string name)
            {
                // Copies the managed string into a new Java string local reference. That reference
                // belongs to this method and is released in the finally block.
                IntPtr nativeName = Android.Runtime.JNIEnv.NewString(name);
                try
                {
                    // One-slot argument buffer on the stack, so the call needs no heap allocation.
                    // The buffer lives only for this call, which is why the method is marked
                    // unsafe.
                    Java.Interop.JniArgumentValue* args = stackalloc Java.Interop.JniArgumentValue[1];
                    args[0] = new Java.Interop.JniArgumentValue(nativeName);
                    // The member key is the method name, a dot, then the JNI signature. It must
                    // match the Java declaration exactly, or the method lookup fails.
                    Java.Interop.JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/SerialReader$Configuration;", args);
                    // TransferLocalRef gives the returned local reference to the wrapper, so this
                    // method does not delete it itself.
                    return Java.Lang.Object.GetObject<SerialReader.Configuration>(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    // Runs even when valueOf throws, so the Java string is always removed from the
                    // JNI local reference table.
                    Android.Runtime.JNIEnv.DeleteLocalRef(nativeName);
                }
            }

            /// <summary>
            /// Calls the Java enum's static values(), which returns a new Java array holding every
            /// constant in declaration order.
            /// </summary>
            [Android.Runtime.Register("values", "()[Lcom/thingmagic/SerialReader$Configuration;", "")]
            public static unsafe SerialReader.Configuration[] Values()
            {
                // values takes no arguments, so null is passed in place of an argument buffer.
                Java.Interop.JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/SerialReader$Configuration;", null);
                // GetArray builds a managed array of wrappers from the Java array. It takes over
                // the local reference, so the caller has nothing to release.
                return (SerialReader.Configuration[])Android.Runtime.JNIEnv.GetArray(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof(SerialReader.Configuration));
            }

            /// <summary>
            /// Shared member table, created once when the type is initialized and used by every
            /// call above. The class name uses the JNI form, with slashes for packages and $ before
            /// the nested class name.
            /// </summary>
            private static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/thingmagic/SerialReader$Configuration", typeof(SerialReader.Configuration));
        }

        /// <summary>
        /// DoNotGenerateAcw marks this as a mirror of an existing Java class, so no Java callable
        /// wrapper is produced for the managed type.
        /// </summary>
        [Android.Runtime.Register("com/thingmagic/SerialReader$ConfigValue", DoNotGenerateAcw = true)]
        public sealed class ConfigValue: Java.Lang.Enum
        {
            /// <summary>
            /// Each get reads the Java static field again and wraps the local reference it returns.
            /// The constant is not cached on the managed side.
            /// </summary>
            [Android.Runtime.Register("CUSTOM_CONFIGURATION")]
            public static SerialReader.ConfigValue CustomConfiguration
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.ConfigValue>(_members.StaticFields.GetObjectValue("CUSTOM_CONFIGURATION.Lcom/thingmagic/SerialReader$ConfigValue;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Read the same way as CustomConfiguration. The field descriptor after the dot must
            /// name this enum's own class, or the field lookup fails.
            /// </summary>
            [Android.Runtime.Register("FIRMWARE_DEFAULT")]
            public static SerialReader.ConfigValue FirmwareDefault
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.ConfigValue>(_members.StaticFields.GetObjectValue("FIRMWARE_DEFAULT.Lcom/thingmagic/SerialReader$ConfigValue;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Raw handle of the Java class reference that _members holds. Other bound types can
            /// pass it to JNI calls that need this class.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// The runtime uses this table for all field and method lookups made on behalf of this
            /// type.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// The threshold overrides report the Java class and managed type bound in _members, so
            /// the Java.Lang.Object base sees this type rather than a base type.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps a Java reference that already exists. The transfer value decides whether the
            /// wrapper takes over that reference or leaves it with the caller.
            /// </summary>
            internal ConfigValue(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public unsafe int Value
            {
                [Android.Runtime.Register("getValue", "()I", "")]
                get { return _members.InstanceMethods.InvokeAbstractInt32Method("getValue.()I", this, null); }
            }

            /// <summary>
            /// Same lookup by constant name as Configuration.ValueOf, but it calls this enum's
            /// valueOf and wraps the result as a ConfigValue.
            /// </summary>
            [Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SerialReader$ConfigValue;", "")]
            public static unsafe SerialReader.ConfigValue ValueOf(string name)
            {
                // The Java string must outlive the call below, so it is deleted only in the
                // finally block.
                IntPtr nativeName = Android.Runtime.JNIEnv.NewString(name);
                try
                {
                    // The argument slot holds the raw string handle. JNI reads it during the call,
                    // and it is not kept afterwards.
                    Java.Interop.JniArgumentValue* args = stackalloc Java.Interop.JniArgumentValue[1];
                    args[0] = new Java.Interop.JniArgumentValue(nativeName);
                    Java.Interop.JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/SerialReader$ConfigValue;", args);
                    return Java.Lang.Object.GetObject<SerialReader.ConfigValue>(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    Android.Runtime.JNIEnv.DeleteLocalRef(nativeName);
                }
            }

            /// <summary>
            /// Returns a fresh managed array on every call, so callers may change it without
            /// affecting later calls.
            /// </summary>
            [Android.Runtime.Register("values", "()[Lcom/thingmagic/SerialReader$ConfigValue;", "")]
            public static unsafe SerialReader.ConfigValue[] Values()
            {
                Java.Interop.JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/SerialReader$ConfigValue;", null);
                return (SerialReader.ConfigValue[])Android.Runtime.JNIEnv.GetArray(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof(SerialReader.ConfigValue));
            }

            /// <summary>
            /// Binds ConfigValue to its Java class. Every static field, static method and instance
            /// method used above goes through this table.
            /// </summary>
            private static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/thingmagic/SerialReader$ConfigValue", typeof(SerialReader.ConfigValue));
        }

        /// <summary>
        /// Implements IProtocolConfiguration, so its constants can be passed wherever that
        /// interface is accepted, alongside the ISO180006BConfiguration constants.
        /// </summary>
        [Android.Runtime.Register("com/thingmagic/SerialReader$Gen2Configuration", DoNotGenerateAcw = true)]
        public sealed class Gen2Configuration : Java.Lang.Enum, SerialReader.IProtocolConfiguration
        {
            /// <summary>
            /// Each constant getter fetches the Java static field on every access. Two reads of the
            /// same constant give wrappers of the same Java object.
            /// </summary>
            [Android.Runtime.Register("LINKFREQUENCY")]
            public static SerialReader.Gen2Configuration Linkfrequency
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.Gen2Configuration>(_members.StaticFields.GetObjectValue("LINKFREQUENCY.Lcom/thingmagic/SerialReader$Gen2Configuration;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Read like the other constants. The field key pairs the Java field name with this
            /// enum's type descriptor.
            /// </summary>
            [Android.Runtime.Register("Q")]
            public static SerialReader.Gen2Configuration Q
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.Gen2Configuration>(_members.StaticFields.GetObjectValue("Q.Lcom/thingmagic/SerialReader$Gen2Configuration;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same static field read, keyed by the Java constant SESSION.
            /// </summary>
            [Android.Runtime.Register("SESSION")]
            public static SerialReader.Gen2Configuration Session
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.Gen2Configuration>(_members.StaticFields.GetObjectValue("SESSION.Lcom/thingmagic/SerialReader$Gen2Configuration;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same static field read, keyed by the Java constant TAGENCODING.
            /// </summary>
            [Android.Runtime.Register("TAGENCODING")]
            public static SerialReader.Gen2Configuration Tagencoding
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.Gen2Configuration>(_members.StaticFields.GetObjectValue("TAGENCODING.Lcom/thingmagic/SerialReader$Gen2Configuration;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same static field read, keyed by the Java constant TARGET.
            /// </summary>
            [Android.Runtime.Register("TARGET")]
            public static SerialReader.Gen2Configuration Target
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.Gen2Configuration>(_members.StaticFields.GetObjectValue("TARGET.Lcom/thingmagic/SerialReader$Gen2Configuration;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Same static field read, keyed by the Java constant TARI.
            /// </summary>
            [Android.Runtime.Register("TARI")]
            public static SerialReader.Gen2Configuration Tari
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.Gen2Configuration>(_members.StaticFields.GetObjectValue("TARI.Lcom/thingmagic/SerialReader$Gen2Configuration;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Handle of the Java class held by this type's member table.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Exposes this enum's member table to the runtime for lookups.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Reports this enum's own Java class as the threshold class.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Reports the managed type bound to _members.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Used by the runtime to wrap Java constants of this enum. There is no public
            /// constructor, because Java enum constants are created only on the Java side.
            /// </summary>
            internal Gen2Configuration(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Reads the constant's int through Java getValue()I. This is the value a maintainer
            /// would compare or send, rather than the constant's name or ordinal.
            /// </summary>
            public unsafe int Value
            {
                [Android.Runtime.Register("getValue", "()I", "")]
                get { return _members.InstanceMethods.InvokeAbstractInt32Method("getValue.()I", this, null); }
            }

            /// <summary>
            /// Looks up a constant by its Java name. For example, "SESSION" should give the same
            /// Java object as the Session property.
            /// </summary>
            [Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SerialReader$Gen2Configuration;", "")]
            public static unsafe SerialReader.Gen2Configuration ValueOf(string name)
            {
                IntPtr nativeName = Android.Runtime.JNIEnv.NewString(name);
                try
                {
                    Java.Interop.JniArgumentValue* args = stackalloc Java.Interop.JniArgumentValue[1];
                    args[0] = new Java.Interop.JniArgumentValue(nativeName);
                    // The signature in the key returns this enum's own class, so the result is
                    // wrapped as Gen2Configuration.
                    Java.Interop.JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/SerialReader$Gen2Configuration;", args);
                    return Java.Lang.Object.GetObject<SerialReader.Gen2Configuration>(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    Android.Runtime.JNIEnv.DeleteLocalRef(nativeName);
                }
            }

            /// <summary>
            /// Lists every Gen2Configuration constant by calling Java values().
            /// </summary>
            [Android.Runtime.Register("values", "()[Lcom/thingmagic/SerialReader$Gen2Configuration;", "")]
            public static unsafe SerialReader.Gen2Configuration[] Values()
            {
                Java.Interop.JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/SerialReader$Gen2Configuration;", null);
                // The cast is valid because GetArray was asked to build elements of this managed
                // type.
                return (SerialReader.Gen2Configuration[])Android.Runtime.JNIEnv.GetArray(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof(SerialReader.Gen2Configuration));
            }

            /// <summary>
            /// Member table for the Gen2Configuration Java class. It is shared by every constant
            /// wrapper.
            /// </summary>
            private static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/thingmagic/SerialReader$Gen2Configuration", typeof(SerialReader.Gen2Configuration));
        }

        /// <summary>
        /// Plain Java object whose public fields are mirrored as properties. Each get or set goes
        /// straight to the Java field, and no managed copy is kept.
        /// </summary>
        [Android.Runtime.Register("com/thingmagic/SerialReader$HibikiSystemInformation", DoNotGenerateAcw = true)]
        public class HibikiSystemInformation : Java.Lang.Object
        {
            [Android.Runtime.Register("bankLock")]
            public int BankLock
            {
                get
                {
                    // The cast to IJavaPeerable picks the overload that takes this wrapper's Java
                    // peer as the target object.
                    return _members.InstanceFields.GetInt32Value("bankLock.I", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    // Writes the Java field at once, so other holders of the same Java object see
                    // the new value.
                    _members.InstanceFields.SetValue("bankLock.I", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Another int field, keyed "blockReadLock.I".
            /// </summary>
            [Android.Runtime.Register("blockReadLock")]
            public int BlockReadLock
            {
                get
                {
                    return _members.InstanceFields.GetInt32Value("blockReadLock.I", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("blockReadLock.I", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Another int field, keyed "blockRwLock.I".
            /// </summary>
            [Android.Runtime.Register("blockRwLock")]
            public int BlockRwLock
            {
                get
                {
                    return _members.InstanceFields.GetInt32Value("blockRwLock.I", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("blockRwLock.I", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Another int field, keyed "blockWriteLock.I".
            /// </summary>
            [Android.Runtime.Register("blockWriteLock")]
            public int BlockWriteLock
            {
                get
                {
                    return _members.InstanceFields.GetInt32Value("blockWriteLock.I", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("blockWriteLock.I", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Type code B is a Java byte, which is signed, hence sbyte here with range -128 to
            /// 127. For example, a stored byte with bits 0xFF reads here as -1, not 255.
            /// </summary>
            [Android.Runtime.Register("epcMemory")]
            public sbyte EpcMemory
            {
                get
                {
                    // Returns the Java byte as it is stored. A caller that wants an unsigned value
                    // has to mask it, for example (byte)EpcMemory gives 255 for -1.
                    return _members.InstanceFields.GetSByteValue("epcMemory.B", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("epcMemory.B", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Int field read and written whole. Any flag bits inside it are not split apart here.
            /// </summary>
            [Android.Runtime.Register("infoFlags")]
            public int InfoFlags
            {
                get
                {
                    return _members.InstanceFields.GetInt32Value("infoFlags.I", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("infoFlags.I", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Signed byte field, keyed "reservedMemory.B".
            /// </summary>
            [Android.Runtime.Register("reservedMemory")]
            public sbyte ReservedMemory
            {
                get
                {
                    return _members.InstanceFields.GetSByteValue("reservedMemory.B", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("reservedMemory.B", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// A data field despite its Set prefix. Its getter reads the Java byte and its setter
            /// writes it, and no method is called.
            /// </summary>
            [Android.Runtime.Register("setAttenuate")]
            public sbyte SetAttenuate
            {
                get
                {
                    return _members.InstanceFields.GetSByteValue("setAttenuate.B", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("setAttenuate.B", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Signed byte field, keyed "tidMemory.B".
            /// </summary>
            [Android.Runtime.Register("tidMemory")]
            public sbyte TidMemory
            {
                get
                {
                    return _members.InstanceFields.GetSByteValue("tidMemory.B", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("tidMemory.B", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Signed byte field, keyed "userMemory.B".
            /// </summary>
            [Android.Runtime.Register("userMemory")]
            public sbyte UserMemory
            {
                get
                {
                    return _members.InstanceFields.GetSByteValue("userMemory.B", (Java.Interop.IJavaPeerable)this);
                }
                set
                {
                    _members.InstanceFields.SetValue("userMemory.B", (Java.Interop.IJavaPeerable)this, value);
                }
            }

            /// <summary>
            /// Handle of the Java class for HibikiSystemInformation.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Member table used for the instance field reads and writes above.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java object. It is protected, so managed subclasses can chain to
            /// it.
            /// </summary>
            protected HibikiSystemInformation(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a new Java object through its no-argument constructor and binds it to this
            /// wrapper.
            /// </summary>
            [Android.Runtime.Register(".ctor", "()V", "")]
            public unsafe HibikiSystemInformation() : base(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                // The handle is already set when the runtime builds this wrapper for a Java object
                // that exists. In that case no second Java instance is created.
                if (Handle != IntPtr.Zero)
                    return;

                // Start, bind, finish: SetHandle must come between the two calls, because the
                // finish step works on this wrapper's Java object.
                Java.Interop.JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                SetHandle(instance.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }

            /// <summary>
            /// Member table for the HibikiSystemInformation Java class.
            /// </summary>
            private static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/thingmagic/SerialReader$HibikiSystemInformation", typeof(SerialReader.HibikiSystemInformation));
        }

        /// <summary>
        /// Enum with one constant, also exposed through IProtocolConfiguration so it can be used in
        /// the same places as Gen2Configuration.
        /// </summary>
        [Android.Runtime.Register("com/thingmagic/SerialReader$ISO180006BConfiguration", DoNotGenerateAcw = true)]
        public sealed class ISO180006BConfiguration : Java.Lang.Enum, SerialReader.IProtocolConfiguration
        {
            /// <summary>
            /// Reads the Java static field LINKFREQUENCY of this enum. It is a different constant
            /// from Gen2Configuration.Linkfrequency, even though the name is the same.
            /// </summary>
            [Android.Runtime.Register("LINKFREQUENCY")]
            public static SerialReader.ISO180006BConfiguration Linkfrequency
            {
                get
                {
                    return Java.Lang.Object.GetObject<SerialReader.ISO180006BConfiguration>(_members.StaticFields.GetObjectValue("LINKFREQUENCY.Lcom/thingmagic/SerialReader$ISO180006BConfiguration;").Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Handle of this enum's Java class.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Member table the runtime uses for this enum.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Reports this enum's Java class as the threshold class.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Reports the managed type bound to _members.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps Java constants of this enum. It is internal because only the runtime creates
            /// these wrappers.
            /// </summary>
            internal ISO180006BConfiguration(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public unsafe int Value
            {
                [Android.Runtime.Register("getValue", "()I", "")]
                get
                {
                    return _members.InstanceMethods.InvokeAbstractInt32Method("getValue.()I", this, null);
                }
            }

            /// <summary>
            /// Returns the constant whose Java name matches. With a single constant, only
            /// "LINKFREQUENCY" succeeds.
            /// </summary>
            [Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SerialReader$ISO180006BConfiguration;", "")]
            public static unsafe SerialReader.ISO180006BConfiguration ValueOf(string name)
            {
                IntPtr nativeName = Android.Runtime.JNIEnv.NewString(name);
                try
                {
                    Java.Interop.JniArgumentValue* args = stackalloc Java.Interop.JniArgumentValue[1];
                    args[0] = new Java.Interop.JniArgumentValue(nativeName);
                    // The signature's return type must be this enum's class for the JNI method
                    // lookup to succeed.
                    Java.Interop.JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/thingmagic/SerialReader$ISO180006BConfiguration;", args);
                    return Java.Lang.Object.GetObject<SerialReader.ISO180006BConfiguration>(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                    Android.Runtime.JNIEnv.DeleteLocalRef(nativeName);
                }
            }

            /// <summary>
            /// Returns every constant as a managed array, which here has one element.
            /// </summary>
            [Android.Runtime.Register("values", "()[Lcom/thingmagic/SerialReader$ISO180006BConfiguration;", "")]
            public static unsafe SerialReader.ISO180006BConfiguration[] Values()
            {
                Java.Interop.JniObjectReference result = _members.StaticMethods.InvokeObjectMethod("values.()[Lcom/thingmagic/SerialReader$ISO180006BConfiguration;", null);
                return (SerialReader.ISO180006BConfiguration[])Android.Runtime.JNIEnv.GetArray(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof(SerialReader.ISO180006BConfiguration));
            }

            /// <summary>
            /// Member table for the ISO180006BConfiguration Java class.
            /// </summary>
            private static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/thingmagic/SerialReader$ISO180006BConfiguration", typeof(SerialReader.ISO180006BConfiguration));
        }

        /// <summary>
        /// Java inner class of SerialReader that extends SLWelverexReader.DataCmdReturn. A managed
        /// override of Value can be reached from Java through the registered GetValue callback.
        /// </summary>
        [Android.Runtime.Register("com/thingmagic/SerialReader$ZENSAVIO_DataCmdReturn", DoNotGenerateAcw = true)]
        public class ZENSAVIO_DataCmdReturn : SLWelverexReader.DataCmdReturn, SLWelverexReader.IDataCmdReturn_inf
        {
            /// <summary>
            /// Cached callback delegate. It is created on first use by GetGetValueHandler and then
            /// reused for all later registrations.
            /// </summary>
            private static Delegate cb_GetValue;

            /// <summary>
            /// Handle of this class's Java class.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Member table used for construction and for the GetValue call.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Reports this class as the threshold class.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Reports the managed type bound to _members.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java object. Protected so managed subclasses can chain to it.
            /// </summary>
            protected ZENSAVIO_DataCmdReturn(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// A Java inner class constructor takes the enclosing SerialReader instance as a hidden
            /// first parameter, which is why __self is required here.
            /// </summary>
            [Android.Runtime.Register(".ctor", "(Lcom/thingmagic/SerialReader;)V", "")]
            public unsafe ZENSAVIO_DataCmdReturn(SerialReader __self) : base(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                // Built from the JNI name of the declaring type. For this class that is
                // SerialReader, which gives "(Lcom/thingmagic/SerialReader;)V", matching the
                // Register attribute.
                string signature = "(L" + Android.Runtime.JNIEnv.GetJniName(GetType().DeclaringType) + ";)V";
                // Skip creation when a Java object is already bound, as when Java built the
                // instance first.
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    Java.Interop.JniArgumentValue* args = stackalloc Java.Interop.JniArgumentValue[1];
                    // A null enclosing reader is passed as a zero handle. Otherwise only the raw
                    // Java handle of __self goes into the buffer.
                    args[0] = new Java.Interop.JniArgumentValue(__self == null ? IntPtr.Zero : __self.Handle);
                    // Creation again follows start, SetHandle and finish, in that order, with the
                    // same argument buffer passed to both steps.
                    Java.Interop.JniObjectReference instance = _members.InstanceMethods.StartCreateInstance(signature, GetType(), args);
                    SetHandle(instance.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(signature, this, args);
                }
                finally
                {
                    // Only the raw handle was passed, so this keeps __self reachable until the JNI
                    // calls have finished with it.
                    GC.KeepAlive(__self);
                }
            }

            /// <summary>
            /// Named as the connector in the Register attribute on Value. The runtime calls it to
            /// get the native callback when binding Java GetValue to managed code.
            /// </summary>
            private static Delegate GetGetValueHandler()
            {
                if (cb_GetValue == null)
                    cb_GetValue = Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetValue));
                return cb_GetValue;
            }

            /// <summary>
            /// Entry point from Java. DoNotTransfer leaves native__this with the calling JNI frame,
            /// because this callback does not own that reference.
            /// </summary>
            private static IntPtr n_GetValue(IntPtr jnienv, IntPtr native__this)
            {
                var self = Java.Lang.Object.GetObject<SerialReader.ZENSAVIO_DataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
                // Reads the managed Value, so a managed override answers the Java call. The result
                // is returned to Java as a new local reference.
                return Android.Runtime.JNIEnv.ToLocalJniHandle(self.Value);
            }

            /// <summary>
            /// Virtual, so managed subclasses can override it and have Java callers reach the
            /// override through n_GetValue.
            /// </summary>
            public virtual unsafe Java.Lang.Object Value
            {
                [Android.Runtime.Register("GetValue", "()Ljava/lang/Object;", "GetGetValueHandler")]
                get
                {
                    // A virtual Java call to GetValue()Ljava/lang/Object;. The method name starts
                    // with a capital G, exactly as the Java class declares it.
                    Java.Interop.JniObjectReference result = _members.InstanceMethods.InvokeVirtualObjectMethod("GetValue.()Ljava/lang/Object;", this, null);
                    // Wraps the returned object as a plain Java.Lang.Object, so callers must cast
                    // it to a more specific type themselves.
                    return Java.Lang.Object.GetObject<Java.Lang.Object>(result.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// Member table for the ZENSAVIO_DataCmdReturn Java class.
            /// </summary>
            private static readonly Java.Interop.JniPeerMembers _members = new Android.Runtime.XAPeerMembers("com/thingmagic/SerialReader$ZENSAVIO_DataCmdReturn", typeof(SerialReader.ZENSAVIO_DataCmdReturn));
        }

        [Android.Runtime.Register("com/thingmagic/SerialReader$Message", DoNotGenerateAcw = true)]
        public partial class Message : Java.Lang.Object
    {
            private static Delegate cb_ErrisOverAllow;
            private static Delegate cb_Reset;
            private static Delegate cb_Settimeout_I;

            /// <summary>
            /// Live view of the Java int field ErrAllowCount. Each get or set goes straight to the
            /// Java object.
            /// </summary>
            [Android.Runtime.Register("ErrAllowCount")]
            public int ErrAllowCount
            {
                get { return _members.InstanceFields.GetInt32Value("ErrAllowCount.I", this); }
                set { _members.InstanceFields.SetValue("ErrAllowCount.I", this, value); }
            }

            /// <summary>
            /// Int field ErrAllowSecs, read and written on the Java object without caching.
            /// </summary>
            [Android.Runtime.Register("ErrAllowSecs")]
            public int ErrAllowSecs
            {
                get { return _members.InstanceFields.GetInt32Value("ErrAllowSecs.I", this); }
                set { _members.InstanceFields.SetValue("ErrAllowSecs.I", this, value); }
            }

            /// <summary>
            /// Int field whose Java name is spelled ErrCurrrentCount. The key must keep that exact
            /// spelling for the field lookup to succeed.
            /// </summary>
            [Android.Runtime.Register("ErrCurrrentCount")]
            public int ErrCurrrentCount
            {
                get { return _members.InstanceFields.GetInt32Value("ErrCurrrentCount.I", this); }
                set { _members.InstanceFields.SetValue("ErrCurrrentCount.I", this, value); }
            }

            /// <summary>
            /// Type code Z is a Java boolean. The Java field name keeps its underscore, and only
            /// the managed property name differs.
            /// </summary>
            [Android.Runtime.Register("ErrisAllowdata_v")]
            public bool ErrisAllowdataV
            {
                get { return _members.InstanceFields.GetBooleanValue("ErrisAllowdata_v.Z", this); }
                set { _members.InstanceFields.SetValue("ErrisAllowdata_v.Z", this, value); }
            }

            /// <summary>
            /// Type code J is a 64-bit Java long, so the value maps to a C# long without
            /// truncation.
            /// </summary>
            [Android.Runtime.Register("ErrTimestart")]
            public long ErrTimestart
            {
                get { return _members.InstanceFields.GetInt64Value("ErrTimestart.J", this); }
                set { _members.InstanceFields.SetValue("ErrTimestart.J", this, value); }
            }

            /// <summary>
            /// Handle of the Message Java class.
            /// </summary>
            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Member table the runtime uses for Message.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            public override Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// Reports the Message Java class as the threshold class.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Reports the managed type bound to _members.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java Message. Protected so managed subclasses can chain to it.
            /// </summary>
            protected Message(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates a Java Message with its no-argument constructor.
            /// </summary>
            [Android.Runtime.Register(".ctor", "()V", "")]
            public unsafe Message() : base(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                // No new Java object is made when the runtime has already bound one to this
                // wrapper.
                if (Handle != IntPtr.Zero)
                    return;

                Java.Interop.JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                SetHandle(instance.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            }

            /// <summary>
            /// Calls the Java (II)V constructor. type and size go in as two Java ints, and the
            /// order of the slots must match that signature.
            /// </summary>
            [Android.Runtime.Register(".ctor", "(II)V", "")]
            public unsafe Message(int type, int size) : base(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer)
            {
                if (Handle != IntPtr.Zero)
                    return;

                // Two stack slots: type first, then size. Swapping them would silently pass each
                // value to the other parameter.
                Java.Interop.JniArgumentValue* args = stackalloc Java.Interop.JniArgumentValue[2];
                args[0] = new Java.Interop.JniArgumentValue(type);
                args[1] = new Java.Interop.JniArgumentValue(size);
                // The same buffer is given to both the start and the finish steps, so both see
                // identical arguments.
                Java.Interop.JniObjectReference instance = _members.InstanceMethods.StartCreateInstance("(II)V", GetType(), args);
                SetHandle(instance.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance("(II)V", this, args);
            }
        }
    }
}
