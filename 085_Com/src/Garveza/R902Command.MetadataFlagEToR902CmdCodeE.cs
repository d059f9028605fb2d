/*
 * Lets managed code use nested Java types of the com/garveza/r902Command class through JNI: three
 * Java enums (MetadataFlagE, OpType, R902CmdCodeE) and two Java helper classes (R902AntsUse,
 * R902CheckFlashSendData). Each type keeps one static JniPeerMembers table keyed by its JNI class
 * name, and every member routes through it. Static field reads fetch enum constants, static method
 * calls run valueOf and values, and instance calls invoke Java methods and marshal the returned
 * arrays into managed arrays. The class constructors create the Java peer with the outer
 * R902Command instance as the first JNI argument. Java calls into managed overrides through the n_
 * callbacks that each Register attribute names by its handler.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {

	public partial class R902Command : global::Java.Lang.Object {

		public sealed partial class MetadataFlagE : global::Java.Lang.Enum {

			/// <summary>
			/// Binds the JNI class name to this managed type, and every member below resolves its
			/// Java fields and methods through it. The string must equal the Java binary name
			/// exactly, including the $ that separates the nested class from its outer class, or
			/// every lookup fails.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$MetadataFlagE", typeof (MetadataFlagE));

			/// <summary>
			/// Hands the shared lookup table to the Java.Lang.Object base, so inherited members
			/// such as ToString and Equals resolve against this Java class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// ThresholdClass and ThresholdType let the runtime tell an instance of exactly this
			/// bound type from a managed subclass.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java enum constant that already exists; transfer says whether the wrapper
			/// takes over the JNI reference. The constructor is internal, so the runtime makes
			/// instances from references that Java returns, and callers get constants only through
			/// ValueOf or Values.
			/// </summary>
			internal MetadataFlagE (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/r902Command$MetadataFlagE;", "")]
			public static unsafe global::Com.Garveza.R902Command.MetadataFlagE ValueOf (string? name)
			{
				// Makes a JNI local string reference from the managed name. The finally block
				// below releases it even when the Java call throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					// A one-slot argument buffer on the stack matches the single String parameter
					// in the JNI descriptor.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Calls Java's static valueOf. If the name matches no constant, the Java
					// method throws, and that surfaces as a managed exception after the finally
					// block has run.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/r902Command$MetadataFlagE;", __args);
					// TransferLocalRef gives the returned local reference to the wrapper, so it is
					// not deleted here.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.MetadataFlagE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases only the argument string. The result's reference now belongs to the
					// wrapper.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[global::Android.Runtime.Register ("values", "()[Lcom/garveza/r902Command$MetadataFlagE;", "")]
			public static unsafe global::Com.Garveza.R902Command.MetadataFlagE[]? Values ()
			{
				// Java's values() returns a new array of the constants in declaration order.
				// GetArray turns it into a managed array of wrappers and takes over the local
				// reference, so a change to the returned array does not affect the enum.
				return (global::Com.Garveza.R902Command.MetadataFlagE[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/r902Command$MetadataFlagE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R902Command.MetadataFlagE));
			}
		}

		/// <summary>
		/// DoNotGenerateAcw=true tells the build to make no Java callable wrapper, because the Java
		/// class is expected to exist already in the Java library.
		/// </summary>
		[Register ("com/garveza/r902Command$OpType", DoNotGenerateAcw=true)]
		public sealed class OpType : global::Java.Lang.Enum {

			/// <summary>
			/// Lookup table for OpType. The nested-class name must stay byte-for-byte equal to the
			/// Java one.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$OpType", typeof (OpType));

			/// <summary>
			/// Each constant property does a JNI static field read on every access, with no managed
			/// cache. The lookup string is the Java field name, a dot, then the field's type
			/// descriptor.
			/// </summary>
			[Register ("KillTag")]
			public static global::Com.Garveza.R902Command.OpType KillTag {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.OpType> (_members.StaticFields.GetObjectValue ("KillTag.Lcom/garveza/r902Command$OpType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("LockBank")]
			public static global::Com.Garveza.R902Command.OpType LockBank {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.OpType> (_members.StaticFields.GetObjectValue ("LockBank.Lcom/garveza/r902Command$OpType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("ReadBank")]
			public static global::Com.Garveza.R902Command.OpType ReadBank {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.OpType> (_members.StaticFields.GetObjectValue ("ReadBank.Lcom/garveza/r902Command$OpType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("WriteEPC")]
			public static global::Com.Garveza.R902Command.OpType WriteEPC {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.OpType> (_members.StaticFields.GetObjectValue ("WriteEPC.Lcom/garveza/r902Command$OpType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The field name in the attribute and in the lookup string must stay spelled exactly
			/// as written, because both are matched against the Java field name. Renaming either
			/// one makes the lookup fail at run time.
			/// </summary>
			[Register ("WrtieBank")]
			public static global::Com.Garveza.R902Command.OpType WrtieBank {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.OpType> (_members.StaticFields.GetObjectValue ("WrtieBank.Lcom/garveza/r902Command$OpType;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Raw JNI class handle for OpType, for code in this assembly that needs the jclass
			/// itself.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// Returns the same class handle as class_ref.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Only the runtime wraps OpType references. Managed code cannot create new constants.
			/// </summary>
			internal OpType (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/r902Command$OpType;", "")]
			public static unsafe global::Com.Garveza.R902Command.OpType ValueOf (string? name)
			{
				// Same marshalling as MetadataFlagE.ValueOf: the string's local reference is
				// released in the finally block whatever happens.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/r902Command$OpType;", __args);
					// Names that are not constants fail in Java before this line is reached.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.OpType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[global::Android.Runtime.Register ("values", "()[Lcom/garveza/r902Command$OpType;", "")]
			public static unsafe global::Com.Garveza.R902Command.OpType[]? Values ()
			{
				// Converts the Java array returned by values() into wrappers in declaration order.
				return (global::Com.Garveza.R902Command.OpType[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/r902Command$OpType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R902Command.OpType));
			}
		}

		/// <summary>
		/// Not sealed, so managed code can subclass it and override Ants or To_CmdData. Java then
		/// reaches those overrides through the n_ callbacks below.
		/// </summary>
		[Register ("com/garveza/r902Command$R902AntsUse", DoNotGenerateAcw=true)]
		public class R902AntsUse : global::Java.Lang.Object {

			/// <summary>
			/// Lookup table for R902AntsUse, used by the constructors and both instance methods.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902AntsUse", typeof (R902AntsUse));

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Lets the runtime and subclasses wrap an existing Java R902AntsUse reference without
			/// creating a new Java object.
			/// </summary>
			protected R902AntsUse (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Builds the Java object from a byte array. __self is the outer R902Command, passed
			/// first as Java's inner-class constructor requires.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;[B)V", "")]
			public unsafe R902AntsUse (global::Com.Garveza.R902Command __self, byte[]? antbyte) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Builds the constructor descriptor at run time from the JNI name of the declaring
				// type. For a declaring type registered as com/garveza/r902Command this gives the
				// descriptor in the Register attribute above, "(Lcom/garveza/r902Command;[B)V".
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (((global::System.Type)GetType ().DeclaringType )) + ";[B)V";
				// A non-zero Handle means a Java peer is already bound (for example, set up by a
				// subclass path), so no second Java object is made.
				if (Handle != IntPtr.Zero)
					return;

				// Copies the managed bytes into a new Java byte array. The finally block copies
				// back and releases it only when antbyte is not null.
				IntPtr native_antbyte = JNIEnv.NewArray (antbyte);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// A null outer instance is passed as a null JNI reference rather than throwing
					// here.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_antbyte);
					// Starts creation with the runtime type of this, so a managed subclass gets
					// its own Java class and not the base one.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// The new Java reference is bound to this object before FinishCreateInstance
					// runs, so the managed object is registered as the peer before the Java
					// constructor completes.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (antbyte != null) {
						// Copies the Java array back into the caller's array, so any change the
						// Java constructor made to it shows in antbyte afterwards.
						JNIEnv.CopyArray (native_antbyte, antbyte);
						JNIEnv.DeleteLocalRef (native_antbyte);
					}
					// Keeps __self and the array reachable until the native calls are done with
					// their handles.
					GC.KeepAlive (__self);
					GC.KeepAlive (antbyte);
				}
			}

			/// <summary>
			/// The same construction sequence as the byte-array overload, but it marshals an int
			/// array and uses the "[I" descriptor.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;[I)V", "")]
			public unsafe R902AntsUse (global::Com.Garveza.R902Command __self, int[]? useants) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// For the declaring type above, this gives "(Lcom/garveza/r902Command;[I)V".
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (((global::System.Type)GetType ().DeclaringType )) + ";[I)V";
				if (Handle != IntPtr.Zero)
					return;

				// Makes a Java int array holding a copy of useants. It is copied back and released
				// below only when useants is not null.
				IntPtr native_useants = JNIEnv.NewArray (useants);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_useants);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (useants != null) {
						// Writes back any change the Java constructor made to the int array.
						JNIEnv.CopyArray (native_useants, useants);
						JNIEnv.DeleteLocalRef (native_useants);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (useants);
				}
			}

			/// <summary>
			/// Caches the callback delegate so the runtime creates it at most once per type after
			/// the first request.
			/// </summary>
			static Delegate? cb_Ants;
#pragma warning disable 0169
			/// <summary>
			/// The Register attribute on Ants names this method, and the runtime calls it when it
			/// registers native methods for a managed subclass.
			/// </summary>
			static Delegate GetAntsHandler ()
			{
				if (cb_Ants == null)
					cb_Ants = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Ants);
				return cb_Ants;
			}

			/// <summary>
			/// Entry point when Java calls Ants on a subclass instance. It finds the wrapper
			/// without taking the reference, calls the managed virtual, and returns a new local
			/// Java int array. A null result comes back to Java as a null reference.
			/// </summary>
			static IntPtr n_Ants (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902AntsUse __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902AntsUse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.Ants ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Maps the managed method to Java's Ants with descriptor ()[I, meaning no arguments
			/// and an int array result, and to its connector GetAntsHandler.
			/// </summary>
			[global::Android.Runtime.Register ("Ants", "()[I", "GetAntsHandler")]
			public virtual unsafe int[]? Ants ()
			{
				const string __id = "Ants.()[I";
				try {
					// InvokeVirtualObjectMethod uses the threshold type to decide the dispatch. A
					// base.Ants() call from a managed override runs the Java method instead of
					// looping back into the override. The Java int array is copied into a new
					// managed int[].
					return (int[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
				} finally {
				}
			}

			/// <summary>
			/// Cached callback delegate for To_CmdData, made lazily like cb_Ants.
			/// </summary>
			static Delegate? cb_To_CmdData;
#pragma warning disable 0169
			static Delegate GetTo_CmdDataHandler ()
			{
				if (cb_To_CmdData == null)
					cb_To_CmdData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_CmdData);
				return cb_To_CmdData;
			}

			/// <summary>
			/// Java reaches a managed To_CmdData override here. The managed byte[] result is copied
			/// into a new Java byte array returned as a local reference.
			/// </summary>
			static IntPtr n_To_CmdData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902AntsUse __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902AntsUse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.To_CmdData ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Binds to Java's To_CmdData with descriptor ()[B, a method with no arguments
			/// returning a primitive byte array.
			/// </summary>
			[global::Android.Runtime.Register ("To_CmdData", "()[B", "GetTo_CmdDataHandler")]
			public virtual unsafe byte[]? To_CmdData ()
			{
				const string __id = "To_CmdData.()[B";
				try {
					// The Java byte array is copied into a managed byte[], so changes to the
					// result do not reach the Java side.
					return (byte[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
				} finally {
				}
			}

		}

		/// <summary>
		/// Java inner class built from an address and a data buffer. Like R902AntsUse it can be
		/// subclassed, and its To_CmdData methods can be overridden.
		/// </summary>
		[Register ("com/garveza/r902Command$R902CheckFlashSendData", DoNotGenerateAcw=true)]
		public class R902CheckFlashSendData : global::Java.Lang.Object {

			/// <summary>
			/// Lookup table for R902CheckFlashSendData. The name must stay equal to the Java
			/// nested-class name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902CheckFlashSendData", typeof (R902CheckFlashSendData));

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java reference, for use by the runtime and subclasses.
			/// </summary>
			protected R902CheckFlashSendData (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;I[B)V", "")]
			public unsafe R902CheckFlashSendData (global::Com.Garveza.R902Command __self, int address, byte[]? data) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Descriptor for (outer R902Command, int, byte[]). For the declaring type above it
				// is "(Lcom/garveza/r902Command;I[B)V".
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (((global::System.Type)GetType ().DeclaringType )) + ";I[B)V";
				if (Handle != IntPtr.Zero)
					return;

				// The data array goes to Java as a copy, then is copied back and released below
				// only when data is not null.
				IntPtr native_data = JNIEnv.NewArray (data);
				try {
					// Three argument slots, in descriptor order: outer instance, address, data.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// The int address is passed by value as a JNI int, with no conversion or range
					// check.
					__args [1] = new JniArgumentValue (address);
					__args [2] = new JniArgumentValue (native_data);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (data != null) {
						// Changes the Java constructor made to the buffer are copied back into the
						// caller's data array.
						JNIEnv.CopyArray (native_data, data);
						JNIEnv.DeleteLocalRef (native_data);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (data);
				}
			}

			/// <summary>
			/// Callback delegate cache for this class's To_CmdData, kept apart from R902AntsUse's
			/// field of the same name.
			/// </summary>
			static Delegate? cb_To_CmdData;
#pragma warning disable 0169
			static Delegate GetTo_CmdDataHandler ()
			{
				if (cb_To_CmdData == null)
					cb_To_CmdData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_CmdData);
				return cb_To_CmdData;
			}

			/// <summary>
			/// Java reaches a managed To_CmdData override on this class here. The result is
			/// returned as a new Java byte array.
			/// </summary>
			static IntPtr n_To_CmdData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902CheckFlashSendData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CheckFlashSendData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.To_CmdData ());
			}
#pragma warning restore 0169

			[global::Android.Runtime.Register ("To_CmdData", "()[B", "GetTo_CmdDataHandler")]
			public virtual unsafe byte[]? To_CmdData ()
			{
				const string __id = "To_CmdData.()[B";
				try {
					// Returns a managed copy of the Java primitive byte array.
					return (byte[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
				} finally {
				}
			}

			/// <summary>
			/// Callback cache for To_CmdData_Byte, which returns boxed bytes instead of primitives.
			/// </summary>
			static Delegate? cb_To_CmdData_Byte;
#pragma warning disable 0169
			static Delegate GetTo_CmdData_ByteHandler ()
			{
				if (cb_To_CmdData_Byte == null)
					cb_To_CmdData_Byte = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_CmdData_Byte);
				return cb_To_CmdData_Byte;
			}

			/// <summary>
			/// Calls the managed To_CmdData_Byte override and packs the Java.Lang.Byte wrappers
			/// into a new Java object array for the caller.
			/// </summary>
			static IntPtr n_To_CmdData_Byte (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902CheckFlashSendData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CheckFlashSendData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.To_CmdData_Byte ());
			}
#pragma warning restore 0169

			/// <summary>
			/// The descriptor ()[Ljava/lang/Byte; returns an array of java.lang.Byte objects, not a
			/// primitive byte[] as To_CmdData does.
			/// </summary>
			[global::Android.Runtime.Register ("To_CmdData_Byte", "()[Ljava/lang/Byte;", "GetTo_CmdData_ByteHandler")]
			public virtual unsafe global::Java.Lang.Byte[]? To_CmdData_Byte ()
			{
				const string __id = "To_CmdData_Byte.()[Ljava/lang/Byte;";
				try {
					// Each element comes back as a Java.Lang.Byte wrapper around a Java object, so
					// reading values needs a per-element call rather than direct byte access.
					return (global::Java.Lang.Byte[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Java.Lang.Byte));
				} finally {
				}
			}

		}

		[Register ("com/garveza/r902Command$R902CmdCodeE", DoNotGenerateAcw=true)]
		public sealed partial class R902CmdCodeE : global::Java.Lang.Enum {

			/// <summary>
			/// Command-code constants, each read through _members from the Java static field of the
			/// same name. The descriptor after the dot is this enum's own type.
			/// </summary>
			[Register ("CarrytoProgram")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE CarrytoProgram {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("CarrytoProgram.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("CheckFlash")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE CheckFlash {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("CheckFlash.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("ClosePwdElarger")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE ClosePwdElarger {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("ClosePwdElarger.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("CustomFrequencySelect")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE CustomFrequencySelect {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("CustomFrequencySelect.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("FetchTag")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE FetchTag {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("FetchTag.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("FrequencySelect")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE FrequencySelect {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("FrequencySelect.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("GetAntSetVal")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE GetAntSetVal {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("GetAntSetVal.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The field name string must stay spelled exactly as written, because it is matched
			/// against the Java field name.
			/// </summary>
			[Register ("GetConnetedAnt")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE GetConnetedAnt {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("GetConnetedAnt.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("GetCurrentFrequency")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE GetCurrentFrequency {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("GetCurrentFrequency.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("GetCurrentSession")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE GetCurrentSession {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("GetCurrentSession.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("GetIOStatus")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE GetIOStatus {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("GetIOStatus.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("GetModulePwdElarger")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE GetModulePwdElarger {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("GetModulePwdElarger.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("GetRFPower")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE GetRFPower {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("GetRFPower.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("GetVersion")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE GetVersion {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("GetVersion.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("KillTag")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE KillTag {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("KillTag.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("LockTag")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE LockTag {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("LockTag.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("ModuleReset")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE ModuleReset {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("ModuleReset.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The same spelling rule applies here: the property and the lookup string must keep
			/// the Java field's spelling.
			/// </summary>
			[Register ("MuliteTagInventry")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE MuliteTagInventry {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("MuliteTagInventry.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("OpenPwdElarger")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE OpenPwdElarger {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("OpenPwdElarger.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("ReadFlash")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE ReadFlash {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("ReadFlash.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("ReadTagMem")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE ReadTagMem {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("ReadTagMem.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("ReadyWriteFlash")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE ReadyWriteFlash {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("ReadyWriteFlash.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("RFPwdSet")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE RFPwdSet {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("RFPwdSet.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// A constant added to the Java enum cannot be reached here until a property with a
			/// matching lookup string is added. Values() still returns it, though.
			/// </summary>
			[Register ("SetAnt")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE SetAnt {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("SetAnt.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Each access does a JNI static field read. Code that uses a constant repeatedly, for
			/// example in a polling loop, can keep the returned value in a local.
			/// </summary>
			[Register ("SetIO")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE SetIO {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("SetIO.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}
	}
}
