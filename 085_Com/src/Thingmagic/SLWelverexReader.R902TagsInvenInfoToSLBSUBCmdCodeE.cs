/*
 * Exposes several inner Java classes of com.thingmagic.SLWelverexReader to C# as managed peers:
 * two tag-list holders, two Java enums of command codes, and a command-reply holder. Instance
 * methods forward to the Java method named in their Register attribute through the class's static
 * _members table, and enum properties read Java static fields the same way. Where a Register
 * attribute names a handler, a static n_ callback carries calls the other way: Java calling a
 * managed override looks up the peer for its this reference and re-enters the virtual managed
 * method. Byte arrays cross as copies and are copied back after each call, so Java can fill
 * buffers the caller passes in.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic
{
    public partial class SLWelverexReader : global::Java.Lang.Object
    {

        public partial class R902TagsInvenInfo : global::Java.Lang.Object
        {

            /// <summary>
            /// Connector named in Count's Register attribute; the runtime asks for it when a
            /// managed subclass overrides Count and Java needs a native entry point. CreateDelegate
            /// wraps n_Count so a managed exception is passed back to Java rather than unwinding
            /// through native frames.
            /// </summary>
            static Delegate GetCountHandler()
            {
                // Only the first request builds the wrapper; each later request returns the
                // delegate cached in cb_Count.
                if(cb_Count == null)
                    cb_Count = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_Count);

                return cb_Count;
            }

            /// <summary>
            /// Entry point Java reaches through the registered native method. GetObject finds or
            /// creates the managed peer for native__this with DoNotTransfer, because that reference
            /// belongs to the JNI call frame and not to the peer.
            /// </summary>
            static int n_Count(IntPtr jnienv, IntPtr native__this)
            {
                // Count() is virtual, so this runs a managed override when one exists.
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.R902TagsInvenInfo>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).Count();
            }


            /// <summary>
            /// Maps to the Java method Count with JNI signature ()I, meaning no arguments and an
            /// int result; the third argument names the connector above.
            /// </summary>
            [global::Android.Runtime.Register("Count", "()I", "GetCountHandler")]
            public unsafe virtual int Count()
            {
                // The key "Count.()I" is name plus signature, which _members uses to find and
                // cache the method ID. For an instance of a managed subclass the Java
                // implementation is called non-virtually, so an override that calls base.Count()
                // does not loop back into itself.
                return _members.InstanceMethods.InvokeVirtualInt32Method("Count.()I", this, null);
            }

            /// <summary>
            /// Same lazy connector pattern as GetCountHandler, for SendLast.
            /// </summary>
            static Delegate GetSendLastHandler()
            {
                if(cb_SendLast == null)
                    cb_SendLast = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, bool>)n_SendLast);

                return cb_SendLast;
            }

            /// <summary>
            /// Java-to-managed path for SendLast; the managed bool is returned to Java as a JNI
            /// boolean.
            /// </summary>
            static bool n_SendLast(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.R902TagsInvenInfo>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).SendLast();
            }


            /// <summary>
            /// ()Z is the JNI form of a method with no arguments returning boolean.
            /// </summary>
            [global::Android.Runtime.Register("SendLast", "()Z", "GetSendLastHandler")]
            public unsafe virtual bool SendLast()
            {
                return _members.InstanceMethods.InvokeVirtualBooleanMethod("SendLast.()Z", this, null);
            }

            /// <summary>
            /// The _I suffix marks the int-parameter overload; the delegate type lists JNIEnv*, the
            /// Java this, the index and the returned object reference, matching the native method
            /// shape.
            /// </summary>
            static Delegate GetGetTag_IHandler()
            {
                if(cb_getTag_I == null)
                    cb_getTag_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, IntPtr>)n_GetTag_I);

                return cb_getTag_I;
            }

            /// <summary>
            /// Java-to-managed path for getTag: the managed GetTag result goes back to Java through
            /// ToLocalJniHandle.
            /// </summary>
            static IntPtr n_GetTag_I(IntPtr jnienv, IntPtr native__this, int index)
            {
                // ToLocalJniHandle gives Java a new local reference to the tag's Java object; a
                // null tag becomes a null reference.
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.R902TagsInvenInfo>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).GetTag(index));
            }


            /// <summary>
            /// (I)L…$R902Taginfo; takes an int index and returns the inner class R902Taginfo; the
            /// '$' is how JNI names inner classes.
            /// </summary>
            [global::Android.Runtime.Register("getTag", "(I)Lcom/thingmagic/SLWelverexReader$R902Taginfo;", "GetGetTag_IHandler")]
            public unsafe virtual global::Com.Thingmagic.SLWelverexReader.R902Taginfo GetTag(int index)
            {
                // Name plus signature together form the lookup key, so overloads of getTag with
                // other parameters would not collide.
                const string __id = "getTag.(I)Lcom/thingmagic/SLWelverexReader$R902Taginfo;";
                try
                {
                    // stackalloc keeps the single argument on the stack for the length of the
                    // call; JniArgumentValue wraps the int as a JNI jvalue.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(index);
                    // No range check happens here: an index such as -1 or Count() reaches the Java
                    // method as is, and any Java exception it throws surfaces as a managed
                    // exception.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    // TransferLocalRef hands the returned local reference to the peer, which
                    // releases it; a null Java result yields null.
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.R902Taginfo>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            /// <summary>
            /// Binds this wrapper to the Java class SLWelverexReader$R902TagsInvenInfo. The string must
            /// match the Java binary name exactly, including the '$' for the inner class.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/SLWelverexReader$R902TagsInvenInfo", typeof(global::Com.Thingmagic.SLWelverexReader.R902TagsInvenInfo));
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader$RevdQuicklyInfo']"
        [global::Android.Runtime.Register("com/thingmagic/SLWelverexReader$RevdQuicklyInfo", DoNotGenerateAcw = true)]
        public partial class RevdQuicklyInfo : global::Java.Lang.Object
        {

            /// <summary>
            /// Connector delegates for this class, each filled on first request by its Get…Handler
            /// method below and reused afterwards.
            /// </summary>
            static Delegate cb_Count;
            static Delegate cb_getTag_I;
            /// <summary>
            /// JNI class handle for com/thingmagic/SLWelverexReader$RevdQuicklyInfo, resolved
            /// through _members; 'new' hides the base class's class_ref so code in this class gets
            /// its own Java class, not java.lang.Object.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Returns this class's member table, so base-class helpers resolve methods and fields
            /// against RevdQuicklyInfo rather than java.lang.Object.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// ThresholdClass and ThresholdType both report this bound class, the boundary the
            /// runtime uses when telling a managed subclass instance from a plain wrapper.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java object: the runtime uses this when GetObject meets a
            /// RevdQuicklyInfo reference that has no managed peer yet, and transfer says whether
            /// the peer takes over that reference.
            /// </summary>
            protected RevdQuicklyInfo(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Java constructor signature: the enclosing SLWelverexReader first, then a byte array,
            /// returning void.
            /// </summary>
            [global::Android.Runtime.Register(".ctor", "(Lcom/thingmagic/SLWelverexReader;[B)V", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The constructor's use of GetType().ToString() can cause the native constructor to be collected by the trimmer.")]
            public unsafe RevdQuicklyInfo(global::Com.Thingmagic.SLWelverexReader __self, byte[] data) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The signature is built from the declaring type's JNI name because the Java
                // constructor of this inner class takes the enclosing SLWelverexReader as its first
                // argument.
                string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName(GetType().DeclaringType) + ";[B)V";
                // A non-zero Handle means this peer is already bound to a Java object, for
                // instance by a subclass constructor, so no second Java instance is created.
                if (Handle != IntPtr.Zero)
                    return;

                // NewArray copies data into a new Java byte[] held as a local reference; Java
                // works on that copy, not on the managed array.
                IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray(data);			
                try
                {
                    // Two slots: the outer reader first, as the Java inner-class constructor
                    // expects, then the array.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    // A null reader is passed to Java as a null reference rather than rejected
                    // here.
                    __args [0] = new JniArgumentValue((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
                    __args [1] = new JniArgumentValue(native_data);
                    // StartCreateInstance creates the Java object for GetType(), SetHandle binds
                    // this peer to it, and FinishCreateInstance completes construction; keep this
                    // order so the peer is linked before construction ends.
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // Runs even if the constructor threw. For non-null data the Java array's
                    // current bytes are copied back into data, so any changes Java made reach the
                    // caller, and the local reference is deleted.
                    if (data != null) {
				        global::Android.Runtime.JNIEnv.CopyArray(native_data, data);
				        global::Android.Runtime.JNIEnv.DeleteLocalRef(native_data);
                    }

		// KeepAlive keeps __self and data reachable until the JNI work is done, so the reader's
		// Java handle is not released while Java is still using it.
		global::System.GC.KeepAlive(__self);
		global::System.GC.KeepAlive(data);
                }
            }

            /// <summary>
            /// Second Java constructor: the enclosing reader, then a SerialReader$Message object
            /// instead of raw bytes.
            /// </summary>
            [global::Android.Runtime.Register(".ctor", "(Lcom/thingmagic/SLWelverexReader;Lcom/thingmagic/SerialReader$Message;)V", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The constructor's use of GetType().ToString() can cause the native constructor to be collected by the trimmer.")]
            public unsafe RevdQuicklyInfo(global::Com.Thingmagic.SLWelverexReader __self, global::Com.Thingmagic.SerialReader.Message qm) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The outer class's JNI name is looked up at run time from the declaring type and
                // spliced into the signature, as in the byte[] constructor.
                string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName(GetType().DeclaringType) + ";Lcom/thingmagic/SerialReader$Message;)V";
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                    __args [0] = new JniArgumentValue((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
                    // qm is passed by handle, not copied, so Java works on the same Java object
                    // the caller holds; a null qm becomes a null reference.
                    __args [1] = new JniArgumentValue((qm == null) ? IntPtr.Zero : ((global::Java.Lang.Object) qm).Handle);
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                	// Keeps both peers alive until the constructor call has returned; nothing is
                	// copied back here because no array was passed.
                	global::System.GC.KeepAlive(__self);
                	global::System.GC.KeepAlive(qm);
                }
            }

            /// <summary>
            /// Same lazy connector pattern as R902TagsInvenInfo.GetCountHandler, bound to this
            /// class's cb_Count.
            /// </summary>
            static Delegate GetCountHandler()
            {
                if(cb_Count == null)
                    cb_Count = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_Count);

                return cb_Count;
            }

            /// <summary>
            /// Java-to-managed entry for Count on a RevdQuicklyInfo; the peer lookup uses this
            /// class as the target type.
            /// </summary>
            static int n_Count(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.RevdQuicklyInfo>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).Count();
            }


            /// <summary>
            /// ()I: no arguments, int result, the same Java method shape as the Count on
            /// R902TagsInvenInfo.
            /// </summary>
            [global::Android.Runtime.Register("Count", "()I", "GetCountHandler")]
            public unsafe virtual int Count()
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("Count.()I", this, null);
            }

            /// <summary>
            /// Connector for the managed GetTag override, created once and cached in cb_getTag_I.
            /// </summary>
            static Delegate GetGetTag_IHandler()
            {
                if(cb_getTag_I == null)
                    cb_getTag_I = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int, IntPtr>)n_GetTag_I);

                return cb_getTag_I;
            }

            /// <summary>
            /// Converts the managed SLBTaginfo result back into a local reference Java owns; a null
            /// result becomes a null reference.
            /// </summary>
            static IntPtr n_GetTag_I(IntPtr jnienv, IntPtr native__this, int index)
            {
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.RevdQuicklyInfo>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).GetTag(index));
            }


            /// <summary>
            /// Same index lookup shape as R902TagsInvenInfo.GetTag, but the Java method returns
            /// SLBTaginfo, as the signature shows.
            /// </summary>
            [global::Android.Runtime.Register("getTag", "(I)Lcom/thingmagic/SLWelverexReader$SLBTaginfo;", "GetGetTag_IHandler")]
            public unsafe virtual global::Com.Thingmagic.SLWelverexReader.SLBTaginfo GetTag(int index)
            {
                const string __id = "getTag.(I)Lcom/thingmagic/SLWelverexReader$SLBTaginfo;";
                try
                {
                    // One stack slot for the int index, valid only during the call.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(index);
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                    // The peer takes over the returned local reference; a null Java result yields
                    // null.
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            /// <summary>
            /// The JNI binary name, with '$' for the inner class, paired with the managed Type;
            /// every method, field and constructor lookup in this class goes through it.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/SLWelverexReader$RevdQuicklyInfo", typeof(global::Com.Thingmagic.SLWelverexReader.RevdQuicklyInfo));
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader$SLBCmdCodeE']"
        [global::Android.Runtime.Register("com/thingmagic/SLWelverexReader$SLBCmdCodeE", DoNotGenerateAcw = true)]
        public sealed partial class SLBCmdCodeE : global::Java.Lang.Enum
        {

            /// <summary>
            /// Member table whose StaticFields and StaticMethods back the constant properties and
            /// the valueOf and values calls below.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/SLWelverexReader$SLBCmdCodeE", typeof(global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE));

            /// <summary>
            /// Each constant property reads the Java static field on every access rather than
            /// caching it; the result wraps the single Java enum constant of that name.
            /// </summary>
            [global::Android.Runtime.Register("BOOLOADORAPP")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE Booloadorapp
            {
                get {
                    // Field key is the Java name plus the field's type descriptor; BOOLOADORAPP is
                    // the Java spelling, which ValueOf(string) also expects.
                    const string __id = "BOOLOADORAPP.Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    // The peer takes over the local reference produced by the field read.
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register("BOOTLOADER")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE Bootloader
            {
                get {
                    // Java name BOOTLOADER; the managed property name differs only in case.
                    const string __id = "BOOTLOADER.Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register("CarrytoProgram")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE CarrytoProgram
            {
                get {
                    // CarrytoProgram keeps its Java mixed-case spelling in both the field key and
                    // the managed name.
                    const string __id = "CarrytoProgram.Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register("CHECKFIRMWARE")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE Checkfirmware
            {
                get {
                    // Same field read as the constants above, keyed by the Java name
                    // CHECKFIRMWARE.
                    const string __id = "CHECKFIRMWARE.Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register("READFLASH")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE Readflash
            {
                get {
                    // Same field read, keyed by the Java name READFLASH.
                    const string __id = "READFLASH.Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register("SLRMO_OP")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE SlrmoOp
            {
                get {
                    // The field key keeps the underscore of SLRMO_OP, while the managed name
                    // SlrmoOp drops it; use the Java form with ValueOf(string).
                    const string __id = "SLRMO_OP.Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            [global::Android.Runtime.Register("WRITEFLASH")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE Writeflash
            {
                get {
                    // Same field read, keyed by the Java name WRITEFLASH.
                    const string __id = "WRITEFLASH.Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            /// <summary>
            /// JNI class handle for the enum, resolved through _members; 'new' hides the base
            /// Java.Lang.Enum class_ref.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Points base-class helpers at this enum's member table.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// ThresholdClass and ThresholdType mark this bound Java class as the dispatch
            /// boundary, as in the classes above.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Internal constructor on a sealed class: code outside the assembly can neither
            /// construct nor subclass the enum, and instances arise when the runtime wraps Java
            /// constants.
            /// </summary>
            internal SLBCmdCodeE(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBCmdCodeE'][@abstract='false']/method[@name='value' and count(parameter)=0]"
            [global::Android.Runtime.Register("value", "()I", "")]
            public unsafe int Value()
            {
                // Empty connector in the Register attribute, so there is no Java-to-managed
                // override path for value().
                const string __id = "value.()I";
                // InvokeAbstractInt32Method calls value() through Java's virtual dispatch, so a
                // constant that supplies its own body answers for itself.
                var __rm = _members.InstanceMethods.InvokeAbstractInt32Method(__id, this, null);
                return __rm;
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBCmdCodeE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
            [global::Android.Runtime.Register("valueOf", "(I)Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that it it intended that all methods on the preserved static type that are annotated with attributes are to be correct.")]
            public static unsafe global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE ValueOf(int value)
            {
                // Static lookup of a constant by int; the Java method decides which int maps to
                // which constant.
                const string __id = "valueOf.(I)Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    // The int goes into the single stack slot.
                    __args [0] = new JniArgumentValue(value);
                    var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                    // A null Java result yields null here, and any Java exception surfaces as a
                    // managed exception.
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBCmdCodeE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
            [global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that it it intended that all methods on the preserved static type that are annotated with attributes are to be correct.")]
            public static unsafe global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE ValueOf(string name)
            {
                // The standard Java enum valueOf(String) matches the exact constant name:
                // ValueOf("BOOTLOADER") returns Bootloader, while ValueOf("Bootloader") makes Java
                // throw IllegalArgumentException, surfaced as a managed exception.
                const string __id = "valueOf.(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                // NewString creates a Java string local reference from name, released in finally
                // whether or not the call throws.
                IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args [0] = new JniArgumentValue(native_name);
                    var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                    // The returned local reference is handed to the peer.
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
                finally
                {
			global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBCmdCodeE']/method[@name='values' and count(parameter)=0]"
            [global::Android.Runtime.Register("values", "()[Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that it it intended that all methods on the preserved static type that are annotated with attributes are to be correct.")]
            public static unsafe global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE[] Values()
            {
                // Java's values() returns a new array on each call, in declaration order.
                const string __id = "values.()[Lcom/thingmagic/SLWelverexReader$SLBCmdCodeE;";
                try
                {
                    var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                    // GetArray builds a managed array of peers and takes over the Java array's
                    // local reference; changing the managed array does not affect the enum.
                    return (global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE[]) JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Com.Thingmagic.SLWelverexReader.SLBCmdCodeE));
                }
                finally
                {
                }
            }
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader$SLBDataCmdReturn']"
        [global::Android.Runtime.Register("com/thingmagic/SLWelverexReader$SLBDataCmdReturn", DoNotGenerateAcw = true)]
        public partial class SLBDataCmdReturn : global::Java.Lang.Object
        {

            /// <summary>
            /// One cached connector delegate per overridable member below, each filled on first
            /// request by its Get…Handler method.
            /// </summary>
            static Delegate cb_GetValue;
            static Delegate cb_Command;
            static Delegate cb_Data;
            static Delegate cb_DataLength;
            static Delegate cb_GetData_arrayB;
            static Delegate cb_GetData_mt100_arrayB;
            static Delegate cb_HeaderCode;
            static Delegate cb_Status;
            /// <summary>
            /// JNI class handle for SLWelverexReader$SLBDataCmdReturn, hiding the base class_ref.
            /// </summary>
            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            /// <summary>
            /// Points base-class helpers at this class's member table.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            /// <summary>
            /// ThresholdClass and ThresholdType mark this bound class as the virtual-dispatch
            /// boundary for managed subclasses.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that only a type that is preverved by the runtime will be used for Java interop.")]
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java SLBDataCmdReturn when the runtime meets one with no managed
            /// peer.
            /// </summary>
            protected SLBDataCmdReturn(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            /// <summary>
            /// Java constructor that takes only the enclosing reader.
            /// </summary>
            [global::Android.Runtime.Register(".ctor", "(Lcom/thingmagic/SLWelverexReader;)V", "")]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "The constructor's use of GetType().ToString() can cause the native constructor to be collected by the trimmer.")]
            public unsafe SLBDataCmdReturn(global::Com.Thingmagic.SLWelverexReader __self) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // The signature carries just the outer class, taken from the declaring type's JNI
                // name.
                string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName(GetType().DeclaringType) + ";)V";
                // Skips creation when this peer already holds a Java object.
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    // A single slot for the outer instance; a null reader is passed as a null
                    // reference.
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
                    // Start, then SetHandle, then Finish, the same order as the RevdQuicklyInfo
                    // constructors, so the peer is linked before construction completes.
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                	// Keeps the reader's peer alive until construction has finished.
                	global::System.GC.KeepAlive(__self);
                }
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBDataCmdReturn']/method[@name='GetValue' and count(parameter)=0]"
            public virtual unsafe Java.Lang.Object Value
            {
                // The Java method GetValue maps to a C# property, so the Register attribute sits
                // on the getter; the result is typed only as java.lang.Object and callers must
                // cast it.
                [global::Android.Runtime.Register("GetValue", "()Ljava/lang/Object;", "GetGetValueHandler")]
                [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
                get
                {

                    const string __id = "GetValue.()Ljava/lang/Object;";
                    // Virtual call with no arguments; a managed subclass instance gets the Java
                    // implementation called non-virtually.
                    var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                    // The peer takes over the local reference; a null Java result gives null.
                    return global::Java.Lang.Object.GetObject<Java.Lang.Object>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
                }
            }


            /// <summary>
            /// Connector for a managed override of the Value property, built once and cached in
            /// cb_GetValue.
            /// </summary>
            static Delegate GetGetValueHandler()
            {
                if (cb_GetValue == null)
                    cb_GetValue = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetValue);
                return cb_GetValue;
            }

            static IntPtr n_GetValue(IntPtr jnienv, IntPtr native__this)
            {
                // Reads Value on the peer and hands Java a new local reference to the result, or a
                // null reference for null.
                return global::Android.Runtime.JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).Value);
            }

            /// <summary>
            /// Lazy connector for Command, cached in cb_Command.
            /// </summary>
            static Delegate GetCommandHandler()
            {
                if(cb_Command == null)
                    cb_Command = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_Command);

                return cb_Command;
            }

            /// <summary>
            /// Java-to-managed entry that returns the managed Command() result as a JNI int.
            /// </summary>
            static int n_Command(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).Command();
            }


            /// <summary>
            /// ()I: no arguments, int result.
            /// </summary>
            [global::Android.Runtime.Register("Command", "()I", "GetCommandHandler")]
            public unsafe virtual int Command()
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("Command.()I", this, null);
            }

            /// <summary>
            /// Lazy connector for Data, cached in cb_Data.
            /// </summary>
            static Delegate GetDataHandler()
            {
                if(cb_Data == null)
                    cb_Data = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_Data);

                return cb_Data;
            }

            static IntPtr n_Data(IntPtr jnienv, IntPtr native__this)
            {
                // NewArray copies the byte[] returned by the managed Data() into a new Java array
                // whose local reference goes to Java.
                return global::Android.Runtime.JNIEnv.NewArray(global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).Data());
            }


            /// <summary>
            /// ()[B: no arguments, returns a Java byte array.
            /// </summary>
            [global::Android.Runtime.Register("Data", "()[B", "GetDataHandler")]
            public unsafe virtual byte[] Data()
            {
                // GetArray copies the Java bytes into a new managed array and releases the local
                // reference; later changes to that array do not reach Java.
                return (byte[]) JNIEnv.GetArray(_members.InstanceMethods.InvokeVirtualObjectMethod("Data.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
            }

            /// <summary>
            /// Lazy connector for DataLength, cached in cb_DataLength.
            /// </summary>
            static Delegate GetDataLengthHandler()
            {
                if(cb_DataLength == null)
                    cb_DataLength = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_DataLength);

                return cb_DataLength;
            }

            static int n_DataLength(IntPtr jnienv, IntPtr native__this)
            {
                // Java-to-managed entry that returns the managed DataLength() result as a JNI int.
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).DataLength();
            }


            /// <summary>
            /// DataLength is a separate Java call; nothing here compares it with Data().Length.
            /// </summary>
            [global::Android.Runtime.Register("DataLength", "()I", "GetDataLengthHandler")]
            public unsafe virtual int DataLength()
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("DataLength.()I", this, null);
            }

            /// <summary>
            /// Connector for the byte[] overload of GetData; the Action delegate shape reflects its
            /// void return.
            /// </summary>
            static Delegate GetGetData_arrayBHandler()
            {
                if(cb_GetData_arrayB == null)
                    cb_GetData_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_GetData_arrayB);

                return cb_GetData_arrayB;
            }

            /// <summary>
            /// Java calling a managed override of GetData: the Java array is copied into cmddata,
            /// the override works on it, and the bytes are copied back so Java sees what it wrote.
            /// </summary>
            static void n_GetData_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_cmddata)
            {
                global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
                // DoNotTransfer because the array reference stays owned by the Java caller;
                // GetArray only copies its contents.
                byte[] cmddata = (byte[]) JNIEnv.GetArray(native_cmddata, JniHandleOwnership.DoNotTransfer, typeof (byte));
                __this.GetData(cmddata);
                // A null Java array gives null cmddata, so there is nothing to copy back.
                if (cmddata != null)
                    JNIEnv.CopyArray(cmddata, native_cmddata);
            }


            /// <summary>
            /// ([B)V takes a byte array and returns nothing, so any output comes back only through
            /// the array the caller supplies.
            /// </summary>
            [global::Android.Runtime.Register("GetData", "([B)V", "GetGetData_arrayBHandler")]
            public unsafe virtual void GetData(byte[] cmddata)
            {
                // Java receives a copy of cmddata; the copy-back in finally makes its writes
                // visible. Example: pass new byte[16], and afterwards those 16 managed bytes hold
                // whatever Java wrote into its copy.
                IntPtr native_cmddata = JNIEnv.NewArray(cmddata);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue(native_cmddata);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("GetData.([B)V", this, __args);
                }
                finally {
                    // Runs even when the Java call throws; the copy-back and local-reference
                    // release happen only for a non-null array.
                    if (cmddata != null) {
                        global::Android.Runtime.JNIEnv.CopyArray (native_cmddata, cmddata);
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_cmddata);
                    }

                    // Keeps cmddata reachable until the copy-back has finished.
                    global::System.GC.KeepAlive (cmddata);
                }
            }

            /// <summary>
            /// Connector for GetData_mt100, cached in cb_GetData_mt100_arrayB.
            /// </summary>
            static Delegate GetGetData_mt100_arrayBHandler()
            {
                if(cb_GetData_mt100_arrayB == null)
                    cb_GetData_mt100_arrayB = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_GetData_mt100_arrayB);

                return cb_GetData_mt100_arrayB;
            }

            /// <summary>
            /// Same copy-in, override call, copy-back path as n_GetData_arrayB, aimed at
            /// GetData_mt100.
            /// </summary>
            static void n_GetData_mt100_arrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_cmddata)
            {
                global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer);
                byte[] cmddata = (byte[]) JNIEnv.GetArray(native_cmddata, JniHandleOwnership.DoNotTransfer, typeof (byte));
                __this.GetData_mt100(cmddata);
                // Skipped when Java passed a null array.
                if (cmddata != null)
                    JNIEnv.CopyArray(cmddata, native_cmddata);
            }


            /// <summary>
            /// Another void method filling a caller buffer: the same in/out array handling as
            /// GetData, but a different Java method.
            /// </summary>
            [global::Android.Runtime.Register("GetData_mt100", "([B)V", "GetGetData_mt100_arrayBHandler")]
            public unsafe virtual void GetData_mt100(byte[] cmddata)
            {
                // Java works on a copy; finally copies its bytes back into cmddata.
                IntPtr native_cmddata = JNIEnv.NewArray(cmddata);
                try {
                    JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                    __args [0] = new JniArgumentValue(native_cmddata);
                    _members.InstanceMethods.InvokeVirtualVoidMethod("GetData_mt100.([B)V", this, __args);
                }
                finally {
                    // The copy-back and delete happen only for non-null input, even after a Java
                    // exception.
                    if (cmddata != null) {
                        global::Android.Runtime.JNIEnv.CopyArray (native_cmddata, cmddata);
                        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_cmddata);
                    }

                    global::System.GC.KeepAlive (cmddata);
                }
            }

            /// <summary>
            /// Lazy connector for HeaderCode, cached in cb_HeaderCode.
            /// </summary>
            static Delegate GetHeaderCodeHandler()
            {
                if(cb_HeaderCode == null)
                    cb_HeaderCode = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_HeaderCode);

                return cb_HeaderCode;
            }

            /// <summary>
            /// Java-to-managed entry returning the managed HeaderCode() result.
            /// </summary>
            static int n_HeaderCode(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).HeaderCode();
            }


            /// <summary>
            /// ()I: no arguments, int result.
            /// </summary>
            [global::Android.Runtime.Register("HeaderCode", "()I", "GetHeaderCodeHandler")]
            public unsafe virtual int HeaderCode()
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("HeaderCode.()I", this, null);
            }

            /// <summary>
            /// Lazy connector for Status, cached in cb_Status.
            /// </summary>
            static Delegate GetStatusHandler()
            {
                if(cb_Status == null)
                    cb_Status = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, int>)n_Status);
                return cb_Status;
            }

            /// <summary>
            /// Java-to-managed entry returning the managed Status() result.
            /// </summary>
            static int n_Status(IntPtr jnienv, IntPtr native__this)
            {
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn>(jnienv, native__this, Android.Runtime.JniHandleOwnership.DoNotTransfer).Status();
            }


            /// <summary>
            /// ()I: no arguments, int result, dispatched like Command and HeaderCode.
            /// </summary>
            [global::Android.Runtime.Register("Status", "()I", "GetStatusHandler")]
            public unsafe virtual int Status()
            {
                return _members.InstanceMethods.InvokeVirtualInt32Method("Status.()I", this, null);
            }
            /// <summary>
            /// Lookup key for all members of this class: the JNI binary name with '$', paired with
            /// the managed Type.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("com/thingmagic/SLWelverexReader$SLBDataCmdReturn", typeof(global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn));
        }

        // Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader$SLBSUBCmdCodeE']"
        [global::Android.Runtime.Register("com/thingmagic/SLWelverexReader$SLBSUBCmdCodeE", DoNotGenerateAcw = true)]
        public sealed partial class SLBSUBCmdCodeE : global::Java.Lang.Enum
        {

            // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/field[@name='ZENSAVIO_ChangeAreaLock']"
            [global::Android.Runtime.Register("ZENSAVIO_ChangeAreaLock")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE ZENSAVIOChangeAreaLock
            {
                // The trimming suppression sits on the getter because the getter is what performs
                // the reflective JNI field read.
                [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
                get
                {
                    // The field key keeps the Java name with its underscore, while the managed
                    // property name drops it.
                    const string __id = "ZENSAVIO_ChangeAreaLock.Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;";
                    // Reads the static field on each access; nothing is cached on the managed
                    // side.
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }

            // Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/field[@name='ZENSAVIO_ChangeAreaLockwithoutPwd']"
            [global::Android.Runtime.Register("ZENSAVIO_ChangeAreaLockwithoutPwd")]
            public static global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE ZENSAVIOChangeAreaLockwithoutPwd
            {
                [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is expected that ensuring the preserved static type's static methods is handled by the consumer.")]
                get
                {

                    // Same field read for the constant whose Java name ends in withoutPwd; pass
                    // that exact Java name to any name-based lookup.
                    const string __id = "ZENSAVIO_ChangeAreaLockwithoutPwd.Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;";
                    var __rm = _members.StaticFields.GetObjectValue(__id);
                    // The peer takes over the local reference from the field read.
                    return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE>(__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
                }
            }
        }
    }
}
