/*
 * Lets C# code create and call Java objects nested inside a Java command class, and read the
 * constants of its nested Java enums, through JNI. Each wrapper holds a handle to its Java peer.
 * Constructors build that peer by passing the outer command instance first, then the marshalled
 * arguments, and they copy any byte arrays back afterwards. Instance methods find Java methods by
 * name-and-signature strings through a per-class JniPeerMembers cache. The static n_ callbacks and
 * their lazily created delegates let calls from Java reach overrides in managed subclasses, while
 * the enum wrappers fetch constants and call Java static methods on every access.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza
{
	public partial class R902Command
	{
		public partial class R902TagMeta : Java.Lang.Object
		{
			/// <summary>
			/// The JNI signature lists the outer command object first, then two byte arrays and two
			/// Java bytes. The managed parameters must keep this order because they are packed by
			/// position into the argument buffer below.
			/// </summary>
			[Register (".ctor", "(Lcom/garveza/r902Command;[B[BBB)V", "")]
			public unsafe R902TagMeta (R902Command __self, byte[] fre, byte[] tag, sbyte rsi, sbyte ant) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The signature is rebuilt at run time from the declaring type's registered JNI
				// name, so the outer-class parameter always matches the name that type is
				// registered under.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B[BBB)V";
				// A non-zero handle means a Java peer already exists and is bound to this wrapper.
				// Going on would create a second Java object and replace the first binding.
				if (Handle != IntPtr.Zero)
					return;
				// Both byte arrays are copied into new Java arrays held as local references. For
				// each non-null managed array, the finally block releases its local reference on
				// every exit path, including an exception from the Java constructor.
				IntPtr native_fre = JNIEnv.NewArray (fre);
				IntPtr native_tag = JNIEnv.NewArray (tag);
				try {
					// There is one stack slot per JNI parameter. An sbyte maps directly to a
					// signed Java byte, so rsi and ant pass through unchanged; for example, sbyte
					// -56 arrives in Java as byte -56.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					// A null outer object becomes a null Java reference instead of a managed
					// exception.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_fre);
					__args [2] = new JniArgumentValue (native_tag);
					__args [3] = new JniArgumentValue (rsi);
					__args [4] = new JniArgumentValue (ant);
					// StartCreateInstance produces the new Java object and SetHandle binds it to
					// this wrapper, taking over the local reference. FinishCreateInstance then
					// completes construction with the same argument buffer, so the wrapper is
					// already paired with its Java object when construction completes.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copying back makes any changes the Java constructor made to the array
					// visible in the caller's managed array. The local reference is then deleted
					// so that repeated constructions do not fill the JNI local reference table.
					if (fre != null) {
						JNIEnv.CopyArray (native_fre, fre);
						JNIEnv.DeleteLocalRef (native_fre);
					}
					if (tag != null) {
						JNIEnv.CopyArray (native_tag, tag);
						JNIEnv.DeleteLocalRef (native_tag);
					}
					// Only raw handles crossed into JNI, so these calls keep the managed objects
					// reachable until the Java call has returned.
					GC.KeepAlive (__self);
					GC.KeepAlive (fre);
					GC.KeepAlive (tag);
				}
			}

			/// <summary>
			/// One lookup object is shared per wrapper class, keyed by the Java class name with $
			/// separating the nested class. It caches the method and field IDs resolved from the
			/// __id strings.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902TagMeta", typeof (R902TagMeta));
		}

		/// <summary>
		/// The Java class already exists, so no Java-side wrapper class is emitted for this type
		/// itself. Managed subclasses still reach their overrides through the n_ callbacks below.
		/// </summary>
		[Register ("com/garveza/r902Command$R902TagsInvenInfo", DoNotGenerateAcw = true)]
		public class R902TagsInvenInfo : Java.Lang.Object
		{
			/// <summary>
			/// Each delegate is created by its Get...Handler method on first request and reused for
			/// later requests.
			/// </summary>
			static Delegate cb_Count;
			static Delegate cb_SendLast;
			static Delegate cb_ToTagReadData;

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902TagsInvenInfo", typeof (R902TagsInvenInfo));

			/// <summary>
			/// Raw handle of the Java class, shared by all instances of this wrapper.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Handed to the base class so that its calls resolve through this class's lookup cache
			/// rather than the base type's.
			/// </summary>
			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when the runtime wraps a Java object that already exists, such as the instance
			/// handed to n_Count. The ownership flag says whether this wrapper takes over the
			/// incoming reference.
			/// </summary>
			protected R902TagsInvenInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{		
			}

			/// <summary>
			/// Follows the same creation sequence as the R902TagMeta constructor, with only the
			/// outer object and one byte array as arguments.
			/// </summary>
			[Register (".ctor", "(Lcom/garveza/r902Command;[B)V", "")]
			public unsafe R902TagsInvenInfo (R902Command __self, byte[] data) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";
				if (Handle != IntPtr.Zero)
					return;
				IntPtr native_data = JNIEnv.NewArray (data);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_data);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (data != null) {
						JNIEnv.CopyArray (native_data, data);
						JNIEnv.DeleteLocalRef (native_data);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (data);
				}
			}

			/// <summary>
			/// Named in the Register attribute on Count, so the runtime calls it when binding the
			/// Java method Count to a managed override.
			/// </summary>
			static Delegate GetCountHandler ()
			{
				if (cb_Count == null)
					cb_Count = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_I (n_Count));
				return cb_Count;
			}

			/// <summary>
			/// Java enters here with its own reference to the object. DoNotTransfer leaves that
			/// reference owned by the Java caller while the managed wrapper is found or made, and
			/// the virtual call lets a subclass override supply the answer.
			/// </summary>
			static int n_Count (IntPtr jnienv, IntPtr native__this)
			{
				var __this = Java.Lang.Object.GetObject<R902TagsInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Count ();
			}

			[Register ("Count", "()I", "GetCountHandler")]
			public virtual unsafe int Count ()
			{
				const string __id = "Count.()I";
				// No arguments are passed. For an instance of a managed subclass, the call
				// dispatches non-virtually to the Java implementation, so a base call from an
				// override does not loop back into itself.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}

			static Delegate GetSendLastHandler ()
			{
				if (cb_SendLast == null)
					cb_SendLast = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_SendLast));
				return cb_SendLast;
			}

			static bool n_SendLast (IntPtr jnienv, IntPtr native__this)
			{
				var __this = Java.Lang.Object.GetObject<R902TagsInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SendLast ();
			}

			[Register ("SendLast", "()Z", "GetSendLastHandler")]
			public virtual unsafe bool SendLast ()
			{
				const string __id = "SendLast.()Z";
				// The Java boolean result is converted to a managed bool through the same dispatch
				// rule as Count.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}

			static Delegate GetToTagReadDataHandler ()
			{
				if (cb_ToTagReadData == null)
					cb_ToTagReadData = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_ToTagReadData));
				return cb_ToTagReadData;
			}

			static IntPtr n_ToTagReadData (IntPtr jnienv, IntPtr native__this)
			{
				var __this = Java.Lang.Object.GetObject<R902TagsInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The managed result is copied into a new Java array of TagReadData references.
				// Its local reference becomes the value returned to Java.
				return JNIEnv.NewArray (__this.ToTagReadData ());
			}

			[Register ("ToTagReadData", "()[Lcom/garveza/TagReadData;", "GetToTagReadDataHandler")]
			public virtual unsafe TagReadData[] ToTagReadData ()
			{
				const string __id = "ToTagReadData.()[Lcom/garveza/TagReadData;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray builds a managed array of wrappers from the Java array. Because of
				// TransferLocalRef, it releases the returned local reference afterwards.
				return (TagReadData[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (TagReadData));
			}
		}

		/// <summary>
		/// Exposes two parameterless Java methods: one returns primitive bytes and the other
		/// returns boxed Java Byte objects.
		/// </summary>
		[Register ("com/garveza/r902Command$R902WriteFlashSendData", DoNotGenerateAcw = true)]
		public class R902WriteFlashSendData : Java.Lang.Object
		{
			static Delegate cb_To_CmdData;
			static Delegate cb_To_CmdData_Byte;

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902WriteFlashSendData", typeof (R902WriteFlashSendData));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected R902WriteFlashSendData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Two Java ints come after the outer object and before the byte array, matching the
			/// signature order.
			/// </summary>
			[Register (".ctor", "(Lcom/garveza/r902Command;II[B)V", "")]
			public unsafe R902WriteFlashSendData (R902Command __self, int wflag, int address, byte[] flashdata) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";II[B)V";
				if (Handle != IntPtr.Zero)
					return;
				// Only flashdata needs a Java array and cleanup; wflag and address are passed by
				// value.
				IntPtr native_flashdata = JNIEnv.NewArray (flashdata);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (wflag);
					__args [2] = new JniArgumentValue (address);
					__args [3] = new JniArgumentValue (native_flashdata);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (flashdata != null) {
						// Any changes Java made to the array are copied back before the local
						// reference is released, as in the other constructors.
						JNIEnv.CopyArray (native_flashdata, flashdata);
						JNIEnv.DeleteLocalRef (native_flashdata);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (flashdata);
				}
			}

			static Delegate GetTo_CmdDataHandler ()
			{
				if (cb_To_CmdData == null)
					cb_To_CmdData = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_To_CmdData));
				return cb_To_CmdData;
			}

			static IntPtr n_To_CmdData (IntPtr jnienv, IntPtr native__this)
			{
				var __this = Java.Lang.Object.GetObject<R902WriteFlashSendData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns a new Java byte[] local reference built from the managed bytes.
				return JNIEnv.NewArray (__this.To_CmdData ());
			}

			[Register ("To_CmdData", "()[B", "GetTo_CmdDataHandler")]
			public virtual unsafe byte[] To_CmdData ()
			{
				const string __id = "To_CmdData.()[B";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the Java byte[] to a managed byte[] and releases the local reference.
				// Java bytes are signed but C# bytes are not, so a Java -1 arrives as 255.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

			static Delegate GetTo_CmdData_ByteHandler ()
			{
				if (cb_To_CmdData_Byte == null)
					cb_To_CmdData_Byte = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_To_CmdData_Byte));
				return cb_To_CmdData_Byte;
			}

			static IntPtr n_To_CmdData_Byte (IntPtr jnienv, IntPtr native__this)
			{
				var __this = Java.Lang.Object.GetObject<R902WriteFlashSendData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The boxed elements go back to Java as an array of Java Byte objects rather than
				// primitive bytes.
				return JNIEnv.NewArray (__this.To_CmdData_Byte ());
			}

			[Register ("To_CmdData_Byte", "()[Ljava/lang/Byte;", "GetTo_CmdData_ByteHandler")]
			public virtual unsafe Java.Lang.Byte[] To_CmdData_Byte ()
			{
				const string __id = "To_CmdData_Byte.()[Ljava/lang/Byte;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Each element comes back as a Java.Lang.Byte wrapper, so reading a value takes a
				// call per element instead of the bulk copy that To_CmdData uses.
				return (Java.Lang.Byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Java.Lang.Byte));
			}
		}

		/// <summary>
		/// Only a constructor is bound here. An instance can be created and passed to Java, but
		/// this wrapper exposes no Java methods.
		/// </summary>
		[Register ("com/garveza/r902Command$R902WriteOpRevData", DoNotGenerateAcw = true)]
		public class R902WriteOpRevData : Java.Lang.Object
		{
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902WriteOpRevData", typeof (R902WriteOpRevData));

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected R902WriteOpRevData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register (".ctor", "(Lcom/garveza/r902Command;[B)V", "")]
			public unsafe R902WriteOpRevData (R902Command __self, byte[] data) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Uses the same signature construction and early return as the other constructors,
				// so an existing peer is never replaced.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";
				if (Handle != IntPtr.Zero)
					return;
				IntPtr native_data = JNIEnv.NewArray (data);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					__args [1] = new JniArgumentValue (native_data);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (data != null) {
						JNIEnv.CopyArray (native_data, data);
						JNIEnv.DeleteLocalRef (native_data);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (data);
				}
			}
		}

		/// <summary>
		/// Wraps a Java enum. Each constant is fetched from a Java static field, and the class is
		/// sealed, so no managed subclass can change dispatch.
		/// </summary>
		[Register ("com/garveza/r902Command$R902_RegionE", DoNotGenerateAcw = true)]
		public sealed class R902_RegionE : Java.Lang.Enum
		{
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902_RegionE", typeof (R902_RegionE));

			[Register ("China")]
			public static R902_RegionE China {
				get {
					// Each read performs a JNI static field lookup and wraps the result; this
					// class caches no constant values.
					const string __id = "China.Lcom/garveza/r902Command$R902_RegionE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<R902_RegionE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("Custom")]
			public static R902_RegionE Custom {
				get {
					const string __id = "Custom.Lcom/garveza/r902Command$R902_RegionE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<R902_RegionE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("Europe3")]
			public static R902_RegionE Europe3 {
				get {
					const string __id = "Europe3.Lcom/garveza/r902Command$R902_RegionE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<R902_RegionE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("Korea")]
			public static R902_RegionE Korea {
				get {
					const string __id = "Korea.Lcom/garveza/r902Command$R902_RegionE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<R902_RegionE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The Java constant is spelled NA while the managed property is Na. The Register
			/// attribute and the __id must keep the Java spelling for the field lookup to succeed.
			/// </summary>
			[Register ("NA")]
			public static R902_RegionE Na {
				get {
					const string __id = "NA.Lcom/garveza/r902Command$R902_RegionE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<R902_RegionE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so instances are made only from existing Java handles, never by creating
			/// new Java constants.
			/// </summary>
			internal R902_RegionE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Calls the Java static getEnumItem with value as a Java int and wraps whichever
			/// constant it returns.
			/// </summary>
			[Register ("getEnumItem", "(I)Lcom/garveza/r902Command$R902_RegionE;", "")]
			public static unsafe R902_RegionE GetEnumItem (int value)
			{
				const string __id = "getEnumItem.(I)Lcom/garveza/r902Command$R902_RegionE;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Java.Lang.Object.GetObject<R902_RegionE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/r902Command$R902_RegionE;", "")]
			public static unsafe R902_RegionE ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/garveza/r902Command$R902_RegionE;";
				// The name becomes a Java string local reference, which the finally block deletes
				// even when valueOf throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return Java.Lang.Object.GetObject<R902_RegionE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[Register ("values", "()[Lcom/garveza/r902Command$R902_RegionE;", "")]
			public static unsafe R902_RegionE[] Values ()
			{
				const string __id = "values.()[Lcom/garveza/r902Command$R902_RegionE;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Each call gets a new array from Java values() and turns it into a new managed
				// array, so callers can change the array without affecting the constants.
				return (R902_RegionE[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (R902_RegionE));
			}
		}

		[Register ("com/garveza/r902Command$RFLASH_StatusE", DoNotGenerateAcw = true)]
		public sealed class RFLASH_StatusE : Java.Lang.Enum
		{
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$RFLASH_StatusE", typeof (RFLASH_StatusE));

			/// <summary>
			/// Each access performs a JNI static field lookup, the same way the region constants
			/// are read.
			/// </summary>
			[Register ("ADDRESS_ERROR")]
			public static RFLASH_StatusE AddressError {
				get {
					const string __id = "ADDRESS_ERROR.Lcom/garveza/r902Command$RFLASH_StatusE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<RFLASH_StatusE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("READLENGTH_ERROR")]
			public static RFLASH_StatusE ReadlengthError {
				get {
					const string __id = "READLENGTH_ERROR.Lcom/garveza/r902Command$RFLASH_StatusE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<RFLASH_StatusE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal RFLASH_StatusE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Same static-call pattern as R902_RegionE.GetEnumItem; the int is passed as a Java
			/// int and the returned constant is wrapped.
			/// </summary>
			[Register ("getEnumItem", "(I)Lcom/garveza/r902Command$RFLASH_StatusE;", "")]
			public static unsafe RFLASH_StatusE GetEnumItem (int value)
			{
				const string __id = "getEnumItem.(I)Lcom/garveza/r902Command$RFLASH_StatusE;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return Java.Lang.Object.GetObject<RFLASH_StatusE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/r902Command$RFLASH_StatusE;", "")]
			public static unsafe RFLASH_StatusE ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/garveza/r902Command$RFLASH_StatusE;";
				// The Java string is released in the finally block whether or not the name matches
				// a constant.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return Java.Lang.Object.GetObject<RFLASH_StatusE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[Register ("values", "()[Lcom/garveza/r902Command$RFLASH_StatusE;", "")]
			public static unsafe RFLASH_StatusE[] Values ()
			{
				const string __id = "values.()[Lcom/garveza/r902Command$RFLASH_StatusE;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Returns a new managed array on each call, converted from the Java array and
				// released through TransferLocalRef.
				return (RFLASH_StatusE[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (RFLASH_StatusE));
			}
		}

		[Register ("com/garveza/r902Command$SaveDiskWayE", DoNotGenerateAcw = true)]
		public sealed partial class SaveDiskWayE : Java.Lang.Enum
		{
			/// <summary>
			/// Read from the Java static field on each access; the constant is not stored on the
			/// managed side.
			/// </summary>
			[Register ("LessTags")]
			public static SaveDiskWayE LessTags {
				get {
					const string __id = "LessTags.Lcom/garveza/r902Command$SaveDiskWayE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<SaveDiskWayE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("MoreTags")]
			public static SaveDiskWayE MoreTags {
				get {
					const string __id = "MoreTags.Lcom/garveza/r902Command$SaveDiskWayE;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return Java.Lang.Object.GetObject<SaveDiskWayE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal SaveDiskWayE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/r902Command$SaveDiskWayE;", "")]
			public static unsafe SaveDiskWayE ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/garveza/r902Command$SaveDiskWayE;";
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return Java.Lang.Object.GetObject<SaveDiskWayE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}
		}
	}
}
