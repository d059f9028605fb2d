/*
 * Wraps a Java Android service class and its nested Java classes so that managed code can scan
 * for, connect to, read from and write to Bluetooth LE devices through JNI. Every managed member
 * forwards to the matching Java member through a static `_members` table, keyed by the member's
 * Java name and JNI signature. For calls from managed code, the arguments are turned into JNI
 * values, the Java member is invoked and the result is converted back. For calls from Java into
 * overridable methods, control enters through static `n_` methods, which are reached through
 * delegates that the `Get…Handler` methods build once and cache in the `cb_` fields. Byte arrays
 * are copied into Java before a call and copied back after it, and wrappers passed by raw handle
 * are kept alive until the Java call returns. Each nested class takes the enclosing service object
 * as the first argument of its constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welverex.Api.Cls
{
	/// <summary>
	/// <para>Java type: <c> com/welverex/api/cls/BlueTooth4_C</c></para>
	/// </summary>
	[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth4_C", DoNotGenerateAcw=true)]
	public class BlueTooth4_C : global::Android.App.Service {
		/// <summary>
		/// Each `cb_` field holds the marshalling delegate for one overridable Java method. It
		/// starts null, the matching `Get…Handler` method fills it the first time it is needed, and
		/// the same delegate is returned after that.
		/// </summary>
		static Delegate cb_getCurrentMode;
		static Delegate cb_setCurrentMode_I;
		static Delegate cb_getExpandCMDState;
		static Delegate cb_setExpandCMDState_Z;
		static Delegate cb_IsReset;
		static Delegate cb_getSupportedGattServices;
		static Delegate cb_CloseWelverex;
		static Delegate cb_ConnectWelverex_Ljava_lang_String_Z;
		static Delegate cb_DisconnectWelverex;
		static Delegate cb_FindService_I;
		static Delegate cb_HaveFind;
		static Delegate cb_OpenWelverex_Landroid_bluetooth_BluetoothManager_;
		static Delegate cb_ReConnect;
		static Delegate cb_ResetRevdDatacount;
		static Delegate cb_RevdWelverex_arrayBII;
		static Delegate cb_SendData_Landroid_bluetooth_BluetoothGattCharacteristic_arrayBII;
		static Delegate cb_SendData_Landroid_bluetooth_BluetoothGattDescriptor_arrayBII;
		static Delegate cb_StartFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_;
		static Delegate cb_StopFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_;
		static Delegate cb_onBind_Landroid_content_Intent_;
		static Delegate cb_readCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_;
		static Delegate cb_readCharacteristic_Ljava_util_UUID_Ljava_util_UUID_;
		static Delegate cb_readField_Ljava_lang_Object_Ljava_lang_String_;
		static Delegate cb_setCharacteristicNotification_Landroid_bluetooth_BluetoothGattCharacteristic_Z;
		static Delegate cb_setHoneyCallback_Lcom_honeywell_HoneyCallback_;
		static Delegate cb_waitForDeviceFree_J;
		static Delegate cb_writeCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_;
		static Delegate cb_writeReliableCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_;
		/// <summary>
		/// Reads and writes the static Java field `CLIENT_CHARACTERISTIC_CONFIG` on every access.
		/// Nothing is cached on the managed side, so a value set from Java is seen by the next get,
		/// and a value set here is seen by Java at once.
		/// </summary>
		[global::Android.Runtime.Register ("CLIENT_CHARACTERISTIC_CONFIG")]
		public static string ClientCharacteristicConfig {
			get {
				// The lookup key is the field name and its JNI type descriptor joined by a dot.
				// `TransferLocalRef` lets `GetString` release the local reference from the field
				// read once the characters have been copied into the managed string.
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("CLIENT_CHARACTERISTIC_CONFIG.Ljava/lang/String;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The Java string is created before the `try`, so the `finally` only deletes a
				// reference that exists. The static field keeps its own reference to the string,
				// so the local one can be deleted as soon as `SetValue` returns.
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("CLIENT_CHARACTERISTIC_CONFIG.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// An instance field of the Java service that holds its event source object. The getter
		/// asks JNI for the current field value on every read, so a value replaced on the Java side
		/// shows up here without any refresh.
		/// </summary>
		[global::Android.Runtime.Register ("eobject")]
		public global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject Eobject {
			get {
				// `GetObject` turns the field's Java reference into a `BLEEventSourceObject`
				// wrapper and takes over the local reference. If the field is null in Java, the
				// result is null.
				return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject> (_members.InstanceFields.GetObjectValue ("eobject.Lcom/welverex/api/cls/BlueTooth4_C$BLEEventSourceObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// `ToLocalJniHandle` makes a new local reference to the assigned wrapper's Java
				// object. The `finally` deletes it after the field has taken its own reference, so
				// repeated sets do not fill the JNI local reference table.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("eobject.Lcom/welverex/api/cls/BlueTooth4_C$BLEEventSourceObject;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A static Java string field, read and written on each access in the same way as
		/// `ClientCharacteristicConfig`. There is no managed copy, so Java and managed code always
		/// see the same value.
		/// </summary>
		[global::Android.Runtime.Register ("STATE_CONNECTED")]
		public static string StateConnected {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("STATE_CONNECTED.Ljava/lang/String;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("STATE_CONNECTED.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A static Java string field with the same read-through and write-through behaviour.
		/// Changing it changes the shared static value for every service instance in the process.
		/// </summary>
		[global::Android.Runtime.Register ("STATE_DISCONNECTED")]
		public static string StateDisconnected {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("STATE_DISCONNECTED.Ljava/lang/String;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("STATE_DISCONNECTED.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A static Java string field handled like the two state fields above it. The descriptor
		/// `Ljava/lang/String;` in the key must match the Java declaration, or the field lookup
		/// fails at run time.
		/// </summary>
		[global::Android.Runtime.Register ("STATE_WRITESUS")]
		public static string StateWritesus {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("STATE_WRITESUS.Ljava/lang/String;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue ("STATE_WRITESUS.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A static `java.util.UUID` field. Each read returns a wrapper around the Java `UUID`
		/// object currently stored in the field, and a set stores a reference to the given
		/// wrapper's Java object.
		/// </summary>
		[global::Android.Runtime.Register ("UUID_BLH_COMMUNICATIONDATANOTITY_PASS")]
		public static global::Java.Util.UUID UuidBlhCommunicationdatanotityPass {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("UUID_BLH_COMMUNICATIONDATANOTITY_PASS.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// For an object-typed field, `ToLocalJniHandle` produces the local reference to
				// the wrapper's Java object. A null value becomes a Java null, which clears the
				// static field.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("UUID_BLH_COMMUNICATIONDATANOTITY_PASS.Ljava/util/UUID;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A static `UUID` field. It is reached through the same `StaticFields` table and works the
		/// same way as the other `UUID` fields.
		/// </summary>
		[global::Android.Runtime.Register ("UUID_BLH_COMMUNICATIONDATANOTITY_READ")]
		public static global::Java.Util.UUID UuidBlhCommunicationdatanotityRead {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("UUID_BLH_COMMUNICATIONDATANOTITY_READ.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("UUID_BLH_COMMUNICATIONDATANOTITY_READ.Ljava/util/UUID;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Unlike the neighbouring `UUID` fields, this `List` is an instance field, so each service
		/// object has its own. The getter wraps the Java `List` the field holds, and the setter
		/// turns a managed `IList` into a Java list reference before storing it.
		/// </summary>
		[global::Android.Runtime.Register ("UUID_BLH_COMMUNICATIONDATANOTITY_READ_List")]
		public global::System.Collections.IList UUIDBLHCOMMUNICATIONDATANOTITYREADList {
			get {
				return global::Android.Runtime.JavaList.FromJniHandle (_members.InstanceFields.GetObjectValue ("UUID_BLH_COMMUNICATIONDATANOTITY_READ_List.Ljava/util/List;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// `JavaList.ToLocalJniHandle` produces a local reference to a Java list for the
				// managed value. The `finally` deletes that reference once the field holds its
				// own.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("UUID_BLH_COMMUNICATIONDATANOTITY_READ_List.Ljava/util/List;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A static `UUID` field, read and written through JNI like the others. There is no local
		/// cache to keep in step.
		/// </summary>
		[global::Android.Runtime.Register ("UUID_BLH_COMMUNICATIONDATANOTITY_WRITE")]
		public static global::Java.Util.UUID UuidBlhCommunicationdatanotityWrite {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("UUID_BLH_COMMUNICATIONDATANOTITY_WRITE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("UUID_BLH_COMMUNICATIONDATANOTITY_WRITE.Ljava/util/UUID;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A static `UUID` field for the communication service, handled with the same get and set
		/// pattern as the other `UUID` fields.
		/// </summary>
		[global::Android.Runtime.Register ("UUID_BLH_COMMUNICATIONDATASEVICE")]
		public static global::Java.Util.UUID UuidBlhCommunicationdatasevice {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("UUID_BLH_COMMUNICATIONDATASEVICE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("UUID_BLH_COMMUNICATIONDATASEVICE.Ljava/util/UUID;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// A static `UUID` field, read and written through JNI. Assigning null stores a Java null
		/// in the shared static field.
		/// </summary>
		[global::Android.Runtime.Register ("UUID_HEART_RATE_MEASUREMENT")]
		public static global::Java.Util.UUID UuidHeartRateMeasurement {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("UUID_HEART_RATE_MEASUREMENT.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.StaticFields.SetValue ("UUID_HEART_RATE_MEASUREMENT.Ljava/util/UUID;", new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The JNI handle of the Java class, taken from `_members`. Each nested class declares its
		/// own `class_ref` with `new` so that it returns its own Java class rather than this one.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type registered in `_members`, which is `BlueTooth4_C`. The runtime
			// compares it with the runtime type of an instance to tell a plain wrapper from a
			// managed subclass.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists, such as one returned by a
		/// Java call. `transfer` says whether this wrapper takes ownership of the given reference.
		/// </summary>
		protected BlueTooth4_C (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates a new Java service object from the adapter. `StartCreateInstance` produces the
		/// Java object, `SetHandle` binds it to this wrapper and takes over its local reference,
		/// and `FinishCreateInstance` completes construction. All three steps use the same
		/// signature and argument block, and they must stay in this order.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/bluetooth/BluetoothAdapter;)V", "")]
		public unsafe BlueTooth4_C (global::Android.Bluetooth.BluetoothAdapter ba) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero `Handle` means this wrapper is already bound to a Java object, as happens
			// when the Java side created the object and the runtime is building its managed peer.
			// In that case no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null adapter is passed to Java as a null reference. Only the raw handle
				// crosses JNI, which is why the `finally` keeps the wrapper alive.
				__args [0] = new JniArgumentValue ((ba == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ba).Handle);
				// The runtime type of `this` is passed, not the declared type, so creation takes a
				// managed subclass into account when there is one.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/bluetooth/BluetoothAdapter;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/bluetooth/BluetoothAdapter;)V", this, __args);
			} finally {
				// Keeps the adapter wrapper reachable until Java has finished with its raw handle.
				// Without this, the collector could finalize the wrapper in mid-call and release
				// the reference.
				global::System.GC.KeepAlive (ba);
			}
		}

		/// <summary>
		/// The same creation sequence as the adapter-only constructor, with the context as a second
		/// argument. Either argument may be null, and a null becomes a Java null.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Landroid/bluetooth/BluetoothAdapter;Landroid/content/Context;)V", "")]
		public unsafe BlueTooth4_C (global::Android.Bluetooth.BluetoothAdapter ba, global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Two slots, in the order of the JNI signature. Swapping the adapter and the
				// context here would pass the wrong types to the Java constructor.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((ba == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ba).Handle);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/bluetooth/BluetoothAdapter;Landroid/content/Context;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/bluetooth/BluetoothAdapter;Landroid/content/Context;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (ba);
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// This method is named in the `Register` attribute of `getCurrentMode`. The runtime calls
		/// it when a managed subclass overrides `CurrentMode`, and Java then invokes the delegate
		/// it returns in place of its own method.
		/// </summary>
		static Delegate GetGetCurrentModeHandler ()
		{
			if (cb_getCurrentMode == null)
				cb_getCurrentMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCurrentMode);
			return cb_getCurrentMode;
		}

		/// <summary>
		/// The entry point from Java. It resolves the managed peer for the Java `this` with
		/// `DoNotTransfer`, because the caller still owns that reference, then reads the virtual
		/// property so that an override supplies the value.
		/// </summary>
		static int n_GetCurrentMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CurrentMode;
		}

		static Delegate GetSetCurrentMode_IHandler ()
		{
			if (cb_setCurrentMode_I == null)
				cb_setCurrentMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCurrentMode_I);
			return cb_setCurrentMode_I;
		}

		/// <summary>
		/// Java's `setCurrentMode` call arrives here with the raw int. Assigning to the virtual
		/// property runs a managed override if there is one, or forwards the value back to Java.
		/// </summary>
		static void n_SetCurrentMode_I (IntPtr jnienv, IntPtr native__this, int mode)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CurrentMode = mode;
		}

		/// <summary>
		/// The mode value lives only in the Java object, and every get and set is a JNI call.
		/// Because access goes through `InvokeVirtual…`, a base call from an override reaches the
		/// Java implementation instead of calling the override again.
		/// </summary>
		public virtual unsafe int CurrentMode {
			[global::Android.Runtime.Register ("getCurrentMode", "()I", "GetGetCurrentModeHandler")]
			get {
				// `__id` joins the Java method name and its JNI signature with a dot. `()I` means
				// no arguments and an int result.
				const string __id = "getCurrentMode.()I";
				try {
					// Passing null for the arguments matches the empty parameter list. The empty
					// `finally` has nothing to release, because no reference was created.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setCurrentMode", "(I)V", "GetSetCurrentMode_IHandler")]
			set {
				// `(I)V` takes one int and returns nothing. The value is placed in a one-slot
				// argument block on the stack, so no heap allocation or reference cleanup is
				// needed.
				const string __id = "setCurrentMode.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Supplies the cached delegate that lets Java's `getExpandCMDState` be routed into a
		/// managed override. It is only used when such an override is registered.
		/// </summary>
		static Delegate GetGetExpandCMDStateHandler ()
		{
			if (cb_getExpandCMDState == null)
				cb_getExpandCMDState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetExpandCMDState);
			return cb_getExpandCMDState;
		}

		/// <summary>
		/// Resolves the managed peer without taking ownership, then returns its `ExpandCMDState`. A
		/// JNI `jboolean` is returned as a managed `bool`.
		/// </summary>
		static bool n_GetExpandCMDState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ExpandCMDState;
		}

		static Delegate GetSetExpandCMDState_ZHandler ()
		{
			if (cb_setExpandCMDState_Z == null)
				cb_setExpandCMDState_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetExpandCMDState_Z);
			return cb_setExpandCMDState_Z;
		}

		/// <summary>
		/// The boolean that Java passes to `setExpandCMDState` is handed to the property setter
		/// unchanged, so an override sees exactly the value Java gave.
		/// </summary>
		static void n_SetExpandCMDState_Z (IntPtr jnienv, IntPtr native__this, bool state)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ExpandCMDState = state;
		}

		/// <summary>
		/// A Java-backed flag that is read through `getExpandCMDState` and written through
		/// `setExpandCMDState`. The flag has no managed field, so its value is whatever the Java
		/// object currently holds.
		/// </summary>
		public virtual unsafe bool ExpandCMDState {
			[global::Android.Runtime.Register ("getExpandCMDState", "()Z", "GetGetExpandCMDStateHandler")]
			get {
				const string __id = "getExpandCMDState.()Z";
				try {
					// `Z` in the signature is the JNI code for boolean, so the boolean invoke
					// variant must be used. The int variant would not match the Java method.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setExpandCMDState", "(Z)V", "GetSetExpandCMDState_ZHandler")]
			set {
				const string __id = "setExpandCMDState.(Z)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Builds and caches the delegate for `IsReset`, so that Java can reach a managed override
		/// of the getter.
		/// </summary>
		static Delegate GetIsResetHandler ()
		{
			if (cb_IsReset == null)
				cb_IsReset = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsReset);
			return cb_IsReset;
		}

		static bool n_IsReset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsReset;
		}

		/// <summary>
		/// There is only a getter, which matches a Java method named `IsReset` that has no setter
		/// counterpart. Each read asks Java again, so the result reflects the Java state at the
		/// moment of the call.
		/// </summary>
		public virtual unsafe bool IsReset {
			[global::Android.Runtime.Register ("IsReset", "()Z", "GetIsResetHandler")]
			get {
				const string __id = "IsReset.()Z";
				try {
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}

		/// <summary>
		/// Supplies the cached delegate for `getSupportedGattServices`, through which a managed
		/// override can supply the service list to Java.
		/// </summary>
		static Delegate GetGetSupportedGattServicesHandler ()
		{
			if (cb_getSupportedGattServices == null)
				cb_getSupportedGattServices = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetSupportedGattServices);
			return cb_getSupportedGattServices;
		}

		static IntPtr n_GetSupportedGattServices (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The override's managed list is turned into a new local Java `List` reference, which
			// is handed to the Java caller as the return value.
			return global::Android.Runtime.JavaList<global::Android.Bluetooth.BluetoothGattService>.ToLocalJniHandle (__this.SupportedGattServices);
		}

		/// <summary>
		/// Each read calls Java again and wraps the `java.util.List` of GATT services that it
		/// returns. The list is not stored on the managed side.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Android.Bluetooth.BluetoothGattService> SupportedGattServices {
			[global::Android.Runtime.Register ("getSupportedGattServices", "()Ljava/util/List;", "GetGetSupportedGattServicesHandler")]
			get {
				const string __id = "getSupportedGattServices.()Ljava/util/List;";
				try {
					 // `TransferLocalRef` gives the wrapper ownership of the returned local
					 // reference, so the list reference is released when the wrapper no longer
					 // needs it.
					 return global::Android.Runtime.JavaList<global::Android.Bluetooth.BluetoothGattService>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Caches the delegate for `CloseWelverex`, so that a Java call can reach a managed
		/// override.
		/// </summary>
		static Delegate GetCloseWelverexHandler ()
		{
			if (cb_CloseWelverex == null)
				cb_CloseWelverex = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_CloseWelverex);
			return cb_CloseWelverex;
		}

		/// <summary>
		/// Forwards Java's call to the virtual method on the managed peer and returns its int
		/// result to Java as is.
		/// </summary>
		static int n_CloseWelverex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CloseWelverex ();
		}

		/// <summary>
		/// Calls the Java `CloseWelverex` and returns its int result unchanged. The meaning of the
		/// value is set by the Java implementation.
		/// </summary>
		[global::Android.Runtime.Register ("CloseWelverex", "()I", "GetCloseWelverexHandler")]
		public virtual unsafe int CloseWelverex ()
		{
			const string __id = "CloseWelverex.()I";
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Static, so it needs no service instance and has no override hook. The managed list
		/// becomes a local Java `List`, Java converts it, and the Java byte array it returns is
		/// copied into a new managed `byte[]`.
		/// </summary>
		[global::Android.Runtime.Register ("CollectionTobyteArray", "(Ljava/util/List;)[B", "")]
		public static unsafe byte[] CollectionTobyteArray (global::System.Collections.IList list)
		{
			IntPtr native_list = global::Android.Runtime.JavaList.ToLocalJniHandle (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("CollectionTobyteArray.(Ljava/util/List;)[B", __args);
				// `TransferLocalRef` lets `GetArray` release the Java array's local reference
				// after copying, so the returned `byte[]` no longer points at Java memory.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Deleted in the `finally`, so the list reference is released even when the Java
				// call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_list);
				// Keeps the managed list reachable through both the conversion and the Java call.
				global::System.GC.KeepAlive (list);
			}
		}

		/// <summary>
		/// The same flow as `CollectionTobyteArray`, except that the Java method returns an int
		/// array, which `GetArray` copies into a managed `int[]`.
		/// </summary>
		[global::Android.Runtime.Register ("CollectionTointArray", "(Ljava/util/List;)[I", "")]
		public static unsafe int[] CollectionTointArray (global::System.Collections.IList list)
		{
			IntPtr native_list = global::Android.Runtime.JavaList.ToLocalJniHandle (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("CollectionTointArray.(Ljava/util/List;)[I", __args);
				return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_list);
				global::System.GC.KeepAlive (list);
			}
		}

		/// <summary>
		/// Caches the delegate through which Java's `ConnectWelverex` reaches a managed override.
		/// The marshal type `PPLZ_I` stands for the JNI env, `this`, one object, one boolean and an
		/// int result.
		/// </summary>
		static Delegate GetConnectWelverex_Ljava_lang_String_ZHandler ()
		{
			if (cb_ConnectWelverex_Ljava_lang_String_Z == null)
				cb_ConnectWelverex_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_I) n_ConnectWelverex_Ljava_lang_String_Z);
			return cb_ConnectWelverex_Ljava_lang_String_Z;
		}

		static int n_ConnectWelverex_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_address, bool newGtt)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// `DoNotTransfer` is used because the string reference belongs to the Java caller.
			// `GetString` only copies its characters into a managed string.
			string address = JNIEnv.GetString (native_address, JniHandleOwnership.DoNotTransfer);
			return __this.ConnectWelverex (address, newGtt);
		}

		/// <summary>
		/// The address is sent as a new Java string, and `newGtt` goes across as a JNI boolean. The
		/// int result is returned unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("ConnectWelverex", "(Ljava/lang/String;Z)I", "GetConnectWelverex_Ljava_lang_String_ZHandler")]
		public virtual unsafe int ConnectWelverex (string address, bool newGtt)
		{
			IntPtr native_address = global::Android.Runtime.JNIEnv.NewString (address);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_address);
				__args [1] = new JniArgumentValue (newGtt);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("ConnectWelverex.(Ljava/lang/String;Z)I", this, __args);
				return __rm;
			} finally {
				// The Java copy of the address is deleted in the `finally`, so it is freed whether
				// the call returns or throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_address);
			}
		}

		/// <summary>
		/// Caches the delegate for `DisconnectWelverex`.
		/// </summary>
		static Delegate GetDisconnectWelverexHandler ()
		{
			if (cb_DisconnectWelverex == null)
				cb_DisconnectWelverex = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DisconnectWelverex);
			return cb_DisconnectWelverex;
		}

		static int n_DisconnectWelverex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisconnectWelverex ();
		}

		/// <summary>
		/// Calls the Java `DisconnectWelverex` with no arguments and passes its int result through.
		/// </summary>
		[global::Android.Runtime.Register ("DisconnectWelverex", "()I", "GetDisconnectWelverexHandler")]
		public virtual unsafe int DisconnectWelverex ()
		{
			const string __id = "DisconnectWelverex.()I";
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for `FindService`. It is created with the `PPI_L` marshal type: one
		/// int in and one object reference out.
		/// </summary>
		static Delegate GetFindService_IHandler ()
		{
			if (cb_FindService_I == null)
				cb_FindService_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_FindService_I);
			return cb_FindService_I;
		}

		/// <summary>
		/// Runs the managed `FindService` with Java's timeout value. The managed list it returns is
		/// handed back to Java as a new local `List` reference.
		/// </summary>
		static IntPtr n_FindService_I (IntPtr jnienv, IntPtr native__this, int timeout)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Android.Bluetooth.BluetoothGattService>.ToLocalJniHandle (__this.FindService (timeout));
		}

		/// <summary>
		/// `timeout` is passed to Java unchanged; its unit and the waiting behaviour belong to the
		/// Java method. The returned Java `List` of GATT services is wrapped as a managed list.
		/// </summary>
		[global::Android.Runtime.Register ("FindService", "(I)Ljava/util/List;", "GetFindService_IHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Android.Bluetooth.BluetoothGattService> FindService (int timeout)
		{
			const string __id = "FindService.(I)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (timeout);
				 return global::Android.Runtime.JavaList<global::Android.Bluetooth.BluetoothGattService>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for `HaveFind`.
		/// </summary>
		static Delegate GetHaveFindHandler ()
		{
			if (cb_HaveFind == null)
				cb_HaveFind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HaveFind);
			return cb_HaveFind;
		}

		static bool n_HaveFind (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HaveFind ();
		}

		/// <summary>
		/// Asks Java for a boolean state through `HaveFind`. Nothing is stored on the managed side,
		/// so repeated calls query Java each time.
		/// </summary>
		[global::Android.Runtime.Register ("HaveFind", "()Z", "GetHaveFindHandler")]
		public virtual unsafe bool HaveFind ()
		{
			const string __id = "HaveFind.()Z";
			try {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for `OpenWelverex`, which Java uses to reach a managed override
		/// taking a `BluetoothManager`.
		/// </summary>
		static Delegate GetOpenWelverex_Landroid_bluetooth_BluetoothManager_Handler ()
		{
			if (cb_OpenWelverex_Landroid_bluetooth_BluetoothManager_ == null)
				cb_OpenWelverex_Landroid_bluetooth_BluetoothManager_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_OpenWelverex_Landroid_bluetooth_BluetoothManager_);
			return cb_OpenWelverex_Landroid_bluetooth_BluetoothManager_;
		}

		static int n_OpenWelverex_Landroid_bluetooth_BluetoothManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bm)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The manager wrapper is looked up with `DoNotTransfer`, so it shares the Java
			// caller's reference instead of taking ownership of it.
			global::Android.Bluetooth.BluetoothManager bm = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothManager> (native_bm, JniHandleOwnership.DoNotTransfer);
			return __this.OpenWelverex (bm);
		}

		/// <summary>
		/// Passes the `BluetoothManager` to Java by handle and returns the int result unchanged. A
		/// null manager is sent as a Java null.
		/// </summary>
		[global::Android.Runtime.Register ("OpenWelverex", "(Landroid/bluetooth/BluetoothManager;)I", "GetOpenWelverex_Landroid_bluetooth_BluetoothManager_Handler")]
		public virtual unsafe int OpenWelverex (global::Android.Bluetooth.BluetoothManager bm)
		{
			const string __id = "OpenWelverex.(Landroid/bluetooth/BluetoothManager;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The manager wrapper is kept alive by the finally block until OpenWelverex returns,
				// since only its handle is passed.
				__args [0] = new JniArgumentValue ((bm == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bm).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (bm);
			}
		}

		/// <summary>
		/// Caches the delegate for `ReConnect`.
		/// </summary>
		static Delegate GetReConnectHandler ()
		{
			if (cb_ReConnect == null)
				cb_ReConnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ReConnect);
			return cb_ReConnect;
		}

		static int n_ReConnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReConnect ();
		}

		/// <summary>
		/// Calls the Java `ReConnect` with no arguments and returns its int result.
		/// </summary>
		[global::Android.Runtime.Register ("ReConnect", "()I", "GetReConnectHandler")]
		public virtual unsafe int ReConnect ()
		{
			const string __id = "ReConnect.()I";
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for `ResetRevdDatacount`. It uses the `PP_V` marshal type, because
		/// the method takes nothing and returns nothing.
		/// </summary>
		static Delegate GetResetRevdDatacountHandler ()
		{
			if (cb_ResetRevdDatacount == null)
				cb_ResetRevdDatacount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResetRevdDatacount);
			return cb_ResetRevdDatacount;
		}

		static void n_ResetRevdDatacount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetRevdDatacount ();
		}

		/// <summary>
		/// A void call with no arguments. It only changes state held on the Java side, and there is
		/// nothing to convert or release afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("ResetRevdDatacount", "()V", "GetResetRevdDatacountHandler")]
		public virtual unsafe void ResetRevdDatacount ()
		{
			const string __id = "ResetRevdDatacount.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for `RevdWelverex`. The signature `([BII)I` stands for a byte array,
		/// two ints and an int result.
		/// </summary>
		static Delegate GetRevdWelverex_arrayBIIHandler ()
		{
			if (cb_RevdWelverex_arrayBII == null)
				cb_RevdWelverex_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_RevdWelverex_arrayBII);
			return cb_RevdWelverex_arrayBII;
		}

		static int n_RevdWelverex_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_buffer, int offset, int length)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// `GetArray` copies the Java array into a new managed `byte[]`, so the override works
			// on a copy and not on Java memory.
			byte[] buffer = (byte[]) JNIEnv.GetArray (native_buffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.RevdWelverex (buffer, offset, length);
			// Changes the managed override made to the copy are written back into the caller's
			// Java array. Without this, a managed RevdWelverex that fills the buffer would return a
			// count while the Java caller still sees the old bytes.
			if (buffer != null)
				JNIEnv.CopyArray (buffer, native_buffer);
			return __ret;
		}

		/// <summary>
		/// Passes `buffer` as a copy, together with `offset` and `length`, and returns Java's int
		/// result. For example, with a 20-byte buffer, offset 4 and length 8, any bytes Java writes
		/// at indexes 4 to 11 are in `buffer` once the call returns.
		/// </summary>
		[global::Android.Runtime.Register ("RevdWelverex", "([BII)I", "GetRevdWelverex_arrayBIIHandler")]
		public virtual unsafe int RevdWelverex (byte[] buffer, int offset, int length)
		{
			// `NewArray` copies the whole managed buffer, not just the window from `offset` to
			// `offset + length`, into a new Java array.
			IntPtr native_buffer = global::Android.Runtime.JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_buffer);
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("RevdWelverex.([BII)I", this, __args);
				return __rm;
			} finally {
				if (buffer != null) {
					// The copy back runs in the `finally`, so the managed buffer reflects what
					// Java wrote even if the Java call throws.
					JNIEnv.CopyArray (native_buffer, buffer);
					JNIEnv.DeleteLocalRef (native_buffer);
				}
				// Keeps the managed array reachable until the copy back has finished.
				global::System.GC.KeepAlive (buffer);
			}
		}

		/// <summary>
		/// Caches the delegate for the characteristic overload of `SendData`. The handler name
		/// includes the Java parameter types, so that it is distinct from the descriptor overload's
		/// handler.
		/// </summary>
		static Delegate GetSendData_Landroid_bluetooth_BluetoothGattCharacteristic_arrayBIIHandler ()
		{
			if (cb_SendData_Landroid_bluetooth_BluetoothGattCharacteristic_arrayBII == null)
				cb_SendData_Landroid_bluetooth_BluetoothGattCharacteristic_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLII_Z) n_SendData_Landroid_bluetooth_BluetoothGattCharacteristic_arrayBII);
			return cb_SendData_Landroid_bluetooth_BluetoothGattCharacteristic_arrayBII;
		}

		static bool n_SendData_Landroid_bluetooth_BluetoothGattCharacteristic_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_CurBGC, IntPtr native_sendata, int offset, int length)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The characteristic wrapper shares the Java caller's reference (`DoNotTransfer`). The
			// byte array on the next line is copied so the override can work on it.
			global::Android.Bluetooth.BluetoothGattCharacteristic CurBGC = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothGattCharacteristic> (native_CurBGC, JniHandleOwnership.DoNotTransfer);
			byte[] sendata = (byte[]) JNIEnv.GetArray (native_sendata, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.SendData (CurBGC, sendata, offset, length);
			// Bytes that the override changed in its copy are written back into the caller's Java
			// array before returning, so that Java sees them.
			if (sendata != null)
				JNIEnv.CopyArray (sendata, native_sendata);
			return __ret;
		}

		/// <summary>
		/// Sends `sendata` against the given characteristic, passing `offset` and `length`
		/// unchanged to Java. The result is Java's boolean.
		/// </summary>
		[global::Android.Runtime.Register ("SendData", "(Landroid/bluetooth/BluetoothGattCharacteristic;[BII)Z", "GetSendData_Landroid_bluetooth_BluetoothGattCharacteristic_arrayBIIHandler")]
		public virtual unsafe bool SendData (global::Android.Bluetooth.BluetoothGattCharacteristic CurBGC, byte[] sendata, int offset, int length)
		{
			// The payload travels the same way as `RevdWelverex`'s buffer: it is copied to a Java
			// array, passed with `offset` and `length`, and copied back afterwards.
			IntPtr native_sendata = global::Android.Runtime.JNIEnv.NewArray (sendata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((CurBGC == null) ? IntPtr.Zero : ((global::Java.Lang.Object) CurBGC).Handle);
				__args [1] = new JniArgumentValue (native_sendata);
				__args [2] = new JniArgumentValue (offset);
				__args [3] = new JniArgumentValue (length);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("SendData.(Landroid/bluetooth/BluetoothGattCharacteristic;[BII)Z", this, __args);
				return __rm;
			} finally {
				if (sendata != null) {
					// If Java changed the payload array during the call, those changes reach
					// `sendata`. A caller that reuses the array sees the bytes as Java left them.
					JNIEnv.CopyArray (native_sendata, sendata);
					JNIEnv.DeleteLocalRef (native_sendata);
				}
				global::System.GC.KeepAlive (CurBGC);
				global::System.GC.KeepAlive (sendata);
			}
		}

		/// <summary>
		/// Caches the delegate for the descriptor overload of `SendData`, which is kept separate
		/// from the characteristic overload's delegate.
		/// </summary>
		static Delegate GetSendData_Landroid_bluetooth_BluetoothGattDescriptor_arrayBIIHandler ()
		{
			if (cb_SendData_Landroid_bluetooth_BluetoothGattDescriptor_arrayBII == null)
				cb_SendData_Landroid_bluetooth_BluetoothGattDescriptor_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLII_Z) n_SendData_Landroid_bluetooth_BluetoothGattDescriptor_arrayBII);
			return cb_SendData_Landroid_bluetooth_BluetoothGattDescriptor_arrayBII;
		}

		static bool n_SendData_Landroid_bluetooth_BluetoothGattDescriptor_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_CurBGC, IntPtr native_sendata, int offset, int length)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.BluetoothGattDescriptor CurBGC = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothGattDescriptor> (native_CurBGC, JniHandleOwnership.DoNotTransfer);
			byte[] sendata = (byte[]) JNIEnv.GetArray (native_sendata, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.SendData (CurBGC, sendata, offset, length);
			if (sendata != null)
				JNIEnv.CopyArray (sendata, native_sendata);
			return __ret;
		}

		/// <summary>
		/// The overload for a GATT descriptor. Java chooses between the two `SendData` methods by
		/// the JNI signature, not by the shared C# parameter name `CurBGC`.
		/// </summary>
		[global::Android.Runtime.Register ("SendData", "(Landroid/bluetooth/BluetoothGattDescriptor;[BII)Z", "GetSendData_Landroid_bluetooth_BluetoothGattDescriptor_arrayBIIHandler")]
		public virtual unsafe bool SendData (global::Android.Bluetooth.BluetoothGattDescriptor CurBGC, byte[] sendata, int offset, int length)
		{
			IntPtr native_sendata = global::Android.Runtime.JNIEnv.NewArray (sendata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((CurBGC == null) ? IntPtr.Zero : ((global::Java.Lang.Object) CurBGC).Handle);
				__args [1] = new JniArgumentValue (native_sendata);
				__args [2] = new JniArgumentValue (offset);
				__args [3] = new JniArgumentValue (length);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("SendData.(Landroid/bluetooth/BluetoothGattDescriptor;[BII)Z", this, __args);
				return __rm;
			} finally {
				if (sendata != null) {
					JNIEnv.CopyArray (native_sendata, sendata);
					JNIEnv.DeleteLocalRef (native_sendata);
				}
				global::System.GC.KeepAlive (CurBGC);
				global::System.GC.KeepAlive (sendata);
			}
		}

		/// <summary>
		/// Caches the delegate for `StartFindWelverex`, so that a managed override can receive
		/// Java's scan-start calls.
		/// </summary>
		static Delegate GetStartFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_Handler ()
		{
			if (cb_StartFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_ == null)
				cb_StartFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_StartFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_);
			return cb_StartFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_;
		}

		static bool n_StartFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_scanCallback)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The scan callback is resolved as an `ILeScanCallback` wrapper around the caller's
			// reference, without taking ownership of it.
			global::Android.Bluetooth.BluetoothAdapter.ILeScanCallback scanCallback = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothAdapter.ILeScanCallback> (native_scanCallback, JniHandleOwnership.DoNotTransfer);
			return __this.StartFindWelverex (scanCallback);
		}

		/// <summary>
		/// Starts a scan with the given `LeScanCallback` and returns Java's boolean result. A null
		/// callback is passed to Java as a null reference.
		/// </summary>
		[global::Android.Runtime.Register ("StartFindWelverex", "(Landroid/bluetooth/BluetoothAdapter$LeScanCallback;)Z", "GetStartFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_Handler")]
		public virtual unsafe bool StartFindWelverex (global::Android.Bluetooth.BluetoothAdapter.ILeScanCallback scanCallback)
		{
			const string __id = "StartFindWelverex.(Landroid/bluetooth/BluetoothAdapter$LeScanCallback;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The same callback object must be passed to StopFindWelverex to stop this scan. Its
				// Java handle is what identifies it.
				__args [0] = new JniArgumentValue ((scanCallback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scanCallback).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (scanCallback);
			}
		}

		/// <summary>
		/// Caches the delegate for `StopFindWelverex`.
		/// </summary>
		static Delegate GetStopFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_Handler ()
		{
			if (cb_StopFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_ == null)
				cb_StopFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_StopFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_);
			return cb_StopFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_;
		}

		static bool n_StopFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_scanCallback)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.BluetoothAdapter.ILeScanCallback scanCallback = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothAdapter.ILeScanCallback> (native_scanCallback, JniHandleOwnership.DoNotTransfer);
			return __this.StopFindWelverex (scanCallback);
		}

		/// <summary>
		/// Passes the callback by handle and returns Java's boolean. To stop the scan, pass the
		/// same callback object that was used to start it.
		/// </summary>
		[global::Android.Runtime.Register ("StopFindWelverex", "(Landroid/bluetooth/BluetoothAdapter$LeScanCallback;)Z", "GetStopFindWelverex_Landroid_bluetooth_BluetoothAdapter_LeScanCallback_Handler")]
		public virtual unsafe bool StopFindWelverex (global::Android.Bluetooth.BluetoothAdapter.ILeScanCallback scanCallback)
		{
			const string __id = "StopFindWelverex.(Landroid/bluetooth/BluetoothAdapter$LeScanCallback;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((scanCallback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) scanCallback).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (scanCallback);
			}
		}

		/// <summary>
		/// Caches the delegate for `onBind`, so that the Android framework's bind request can reach
		/// a managed override.
		/// </summary>
		static Delegate GetOnBind_Landroid_content_Intent_Handler ()
		{
			if (cb_onBind_Landroid_content_Intent_ == null)
				cb_onBind_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_OnBind_Landroid_content_Intent_);
			return cb_onBind_Landroid_content_Intent_;
		}

		static IntPtr n_OnBind_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			// `ToLocalJniHandle` gives Java a new local reference to the binder returned by the
			// override. A null binder becomes a Java null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.OnBind (intent));
			return __ret;
		}

		/// <summary>
		/// Overrides the Android `Service` hook. Unless a subclass overrides it again, the Java
		/// implementation supplies the binder that clients receive when they bind.
		/// </summary>
		[global::Android.Runtime.Register ("onBind", "(Landroid/content/Intent;)Landroid/os/IBinder;", "GetOnBind_Landroid_content_Intent_Handler")]
		public override unsafe global::Android.OS.IBinder OnBind (global::Android.Content.Intent intent)
		{
			const string __id = "onBind.(Landroid/content/Intent;)Landroid/os/IBinder;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// `TransferLocalRef` makes the returned binder wrapper the owner of the local
				// reference that came back from the call.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (intent);
			}
		}

		/// <summary>
		/// Caches the delegate for the `readCharacteristic` overload that takes a characteristic
		/// object and returns nothing.
		/// </summary>
		static Delegate GetReadCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_Handler ()
		{
			if (cb_readCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_ == null)
				cb_readCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ReadCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_);
			return cb_readCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_;
		}

		static void n_ReadCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_ (IntPtr jnienv, IntPtr native__this, IntPtr native_characteristic)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.BluetoothGattCharacteristic characteristic = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothGattCharacteristic> (native_characteristic, JniHandleOwnership.DoNotTransfer);
			__this.ReadCharacteristic (characteristic);
		}

		[global::Android.Runtime.Register ("readCharacteristic", "(Landroid/bluetooth/BluetoothGattCharacteristic;)V", "GetReadCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_Handler")]
		public virtual unsafe void ReadCharacteristic (global::Android.Bluetooth.BluetoothGattCharacteristic characteristic)
		{
			const string __id = "readCharacteristic.(Landroid/bluetooth/BluetoothGattCharacteristic;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((characteristic == null) ? IntPtr.Zero : ((global::Java.Lang.Object) characteristic).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (characteristic);
			}
		}

		/// <summary>
		/// Caches the delegate for the `readCharacteristic` overload that takes two UUIDs, one for
		/// the service and one for the characteristic.
		/// </summary>
		static Delegate GetReadCharacteristic_Ljava_util_UUID_Ljava_util_UUID_Handler ()
		{
			if (cb_readCharacteristic_Ljava_util_UUID_Ljava_util_UUID_ == null)
				cb_readCharacteristic_Ljava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ReadCharacteristic_Ljava_util_UUID_Ljava_util_UUID_);
			return cb_readCharacteristic_Ljava_util_UUID_Ljava_util_UUID_;
		}

		static IntPtr n_ReadCharacteristic_Ljava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serivceUUID, IntPtr native_characterUUID)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID serivceUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_serivceUUID, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID characterUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_characterUUID, JniHandleOwnership.DoNotTransfer);
			// The override's list of boxed bytes is turned into a local Java `List` for the Java
			// caller.
			return global::Android.Runtime.JavaList<global::Java.Lang.Byte>.ToLocalJniHandle (__this.ReadCharacteristic (serivceUUID, characterUUID));
		}

		[global::Android.Runtime.Register ("readCharacteristic", "(Ljava/util/UUID;Ljava/util/UUID;)Ljava/util/List;", "GetReadCharacteristic_Ljava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Byte> ReadCharacteristic (global::Java.Util.UUID serivceUUID, global::Java.Util.UUID characterUUID)
		{
			const string __id = "readCharacteristic.(Ljava/util/UUID;Ljava/util/UUID;)Ljava/util/List;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((serivceUUID == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serivceUUID).Handle);
				__args [1] = new JniArgumentValue ((characterUUID == null) ? IntPtr.Zero : ((global::Java.Lang.Object) characterUUID).Handle);
				 // The Java `List` that comes back is wrapped, not copied. The wrapper owns its
				 // local reference.
				 return global::Android.Runtime.JavaList<global::Java.Lang.Byte>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (serivceUUID);
				global::System.GC.KeepAlive (characterUUID);
			}
		}

		/// <summary>
		/// Caches the delegate for `readField`.
		/// </summary>
		static Delegate GetReadField_Ljava_lang_Object_Ljava_lang_String_Handler ()
		{
			if (cb_readField_Ljava_lang_Object_Ljava_lang_String_ == null)
				cb_readField_Ljava_lang_Object_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ReadField_Ljava_lang_Object_Ljava_lang_String_);
			return cb_readField_Ljava_lang_Object_Ljava_lang_String_;
		}

		static IntPtr n_ReadField_Ljava_lang_Object_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native__object, IntPtr native_name)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object _object = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native__object, JniHandleOwnership.DoNotTransfer);
			// The name is copied out of the caller's Java string. The object arrives as a plain
			// `Java.Lang.Object` wrapper, so a managed override sees no more specific type.
			string name = JNIEnv.GetString (native_name, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ReadField (_object, name));
			return __ret;
		}

		/// <summary>
		/// Takes any Java object and a name and returns whatever Java returns, as an untyped
		/// `Java.Lang.Object`. Callers have to cast the result themselves.
		/// </summary>
		[global::Android.Runtime.Register ("readField", "(Ljava/lang/Object;Ljava/lang/String;)Ljava/lang/Object;", "GetReadField_Ljava_lang_Object_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object ReadField (global::Java.Lang.Object @object, string name)
		{
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((@object == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @object).Handle);
				__args [1] = new JniArgumentValue (native_name);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("readField.(Ljava/lang/Object;Ljava/lang/String;)Ljava/lang/Object;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The Java copy of `name` is deleted after the call, whether the call returned or
				// threw.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				global::System.GC.KeepAlive (@object);
			}
		}

		/// <summary>
		/// Caches the delegate for `setCharacteristicNotification`. The marshal type `PPLZ_V`
		/// stands for one object, one boolean and no result.
		/// </summary>
		static Delegate GetSetCharacteristicNotification_Landroid_bluetooth_BluetoothGattCharacteristic_ZHandler ()
		{
			if (cb_setCharacteristicNotification_Landroid_bluetooth_BluetoothGattCharacteristic_Z == null)
				cb_setCharacteristicNotification_Landroid_bluetooth_BluetoothGattCharacteristic_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_SetCharacteristicNotification_Landroid_bluetooth_BluetoothGattCharacteristic_Z);
			return cb_setCharacteristicNotification_Landroid_bluetooth_BluetoothGattCharacteristic_Z;
		}

		static void n_SetCharacteristicNotification_Landroid_bluetooth_BluetoothGattCharacteristic_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_characteristic, bool enabled)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.BluetoothGattCharacteristic characteristic = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothGattCharacteristic> (native_characteristic, JniHandleOwnership.DoNotTransfer);
			__this.SetCharacteristicNotification (characteristic, enabled);
		}

		/// <summary>
		/// Passes the characteristic and the `enabled` flag to Java. The method returns nothing, so
		/// success cannot be checked through this call.
		/// </summary>
		[global::Android.Runtime.Register ("setCharacteristicNotification", "(Landroid/bluetooth/BluetoothGattCharacteristic;Z)V", "GetSetCharacteristicNotification_Landroid_bluetooth_BluetoothGattCharacteristic_ZHandler")]
		public virtual unsafe void SetCharacteristicNotification (global::Android.Bluetooth.BluetoothGattCharacteristic characteristic, bool enabled)
		{
			const string __id = "setCharacteristicNotification.(Landroid/bluetooth/BluetoothGattCharacteristic;Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((characteristic == null) ? IntPtr.Zero : ((global::Java.Lang.Object) characteristic).Handle);
				__args [1] = new JniArgumentValue (enabled);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (characteristic);
			}
		}

		/// <summary>
		/// Caches the delegate for `setHoneyCallback`.
		/// </summary>
		static Delegate GetSetHoneyCallback_Lcom_honeywell_HoneyCallback_Handler ()
		{
			if (cb_setHoneyCallback_Lcom_honeywell_HoneyCallback_ == null)
				cb_setHoneyCallback_Lcom_honeywell_HoneyCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetHoneyCallback_Lcom_honeywell_HoneyCallback_);
			return cb_setHoneyCallback_Lcom_honeywell_HoneyCallback_;
		}

		static void n_SetHoneyCallback_Lcom_honeywell_HoneyCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback argument is resolved to its managed wrapper type, so that an override
			// receives a typed object instead of a raw handle.
			global::Com.Honeywell.HoneyCallback _callback = global::Java.Lang.Object.GetObject<global::Com.Honeywell.HoneyCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.SetHoneyCallback (_callback);
		}

		/// <summary>
		/// Hands a callback object to Java by handle. If Java keeps it, Java holds its own
		/// reference, so the managed wrapper only has to stay alive for the duration of this call.
		/// </summary>
		[global::Android.Runtime.Register ("setHoneyCallback", "(Lcom/honeywell/HoneyCallback;)V", "GetSetHoneyCallback_Lcom_honeywell_HoneyCallback_Handler")]
		public virtual unsafe void SetHoneyCallback (global::Com.Honeywell.HoneyCallback callback)
		{
			const string __id = "setHoneyCallback.(Lcom/honeywell/HoneyCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Caches the delegate for `waitForDeviceFree`. `PPJ_Z` stands for one long argument and a
		/// boolean result.
		/// </summary>
		static Delegate GetWaitForDeviceFree_JHandler ()
		{
			if (cb_waitForDeviceFree_J == null)
				cb_waitForDeviceFree_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_Z) n_WaitForDeviceFree_J);
			return cb_waitForDeviceFree_J;
		}

		static bool n_WaitForDeviceFree_J (IntPtr jnienv, IntPtr native__this, long enterTime)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.WaitForDeviceFree (enterTime);
		}

		/// <summary>
		/// `enterTime` is a Java long passed unchanged. Its unit and the rule for when the wait
		/// ends belong to the Java method.
		/// </summary>
		[global::Android.Runtime.Register ("waitForDeviceFree", "(J)Z", "GetWaitForDeviceFree_JHandler")]
		public virtual unsafe bool WaitForDeviceFree (long enterTime)
		{
			const string __id = "waitForDeviceFree.(J)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (enterTime);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for `writeCharacteristic`. Its three object arguments are a byte
		/// array and two UUIDs.
		/// </summary>
		static Delegate GetWriteCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_Handler ()
		{
			if (cb_writeCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_ == null)
				cb_writeCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_Z) n_WriteCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_);
			return cb_writeCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_;
		}

		static bool n_WriteCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value, IntPtr native_serivceUUID, IntPtr native_characterUUID)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The bytes are copied out of the caller's Java array. The two UUID wrappers on the
			// following lines share the caller's references.
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Java.Util.UUID serivceUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_serivceUUID, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID characterUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_characterUUID, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.WriteCharacteristic (value, serivceUUID, characterUUID);
			// Whatever the override did to its copy of the bytes is written back into the Java
			// array before returning.
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
			return __ret;
		}

		/// <summary>
		/// Writes `value` to the characteristic identified by the service UUID and characteristic
		/// UUID, and returns Java's boolean.
		/// </summary>
		[global::Android.Runtime.Register ("writeCharacteristic", "([BLjava/util/UUID;Ljava/util/UUID;)Z", "GetWriteCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe bool WriteCharacteristic (byte[] value, global::Java.Util.UUID serivceUUID, global::Java.Util.UUID characterUUID)
		{
			// `NewArray` copies the entire `value` array into Java. There is no offset or length
			// here, so every byte is sent.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_value);
				__args [1] = new JniArgumentValue ((serivceUUID == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serivceUUID).Handle);
				__args [2] = new JniArgumentValue ((characterUUID == null) ? IntPtr.Zero : ((global::Java.Lang.Object) characterUUID).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod ("writeCharacteristic.([BLjava/util/UUID;Ljava/util/UUID;)Z", this, __args);
				return __rm;
			} finally {
				if (value != null) {
					// After the call, the Java array is copied back into `value`, and then the
					// local reference is released.
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				global::System.GC.KeepAlive (value);
				global::System.GC.KeepAlive (serivceUUID);
				global::System.GC.KeepAlive (characterUUID);
			}
		}

		/// <summary>
		/// Caches the delegate for `writeReliableCharacteristic`.
		/// </summary>
		static Delegate GetWriteReliableCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_Handler ()
		{
			if (cb_writeReliableCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_ == null)
				cb_writeReliableCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_WriteReliableCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_);
			return cb_writeReliableCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_;
		}

		static bool n_WriteReliableCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_ (IntPtr jnienv, IntPtr native__this, IntPtr native_CurBGC)
		{
			global::Com.Welverex.Api.Cls.BlueTooth4_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Bluetooth.BluetoothGattCharacteristic CurBGC = global::Java.Lang.Object.GetObject<global::Android.Bluetooth.BluetoothGattCharacteristic> (native_CurBGC, JniHandleOwnership.DoNotTransfer);
			return __this.WriteReliableCharacteristic (CurBGC);
		}

		/// <summary>
		/// Passes only the characteristic object. Any value to write has to be set on it before the
		/// call, because no bytes are passed separately.
		/// </summary>
		[global::Android.Runtime.Register ("writeReliableCharacteristic", "(Landroid/bluetooth/BluetoothGattCharacteristic;)Z", "GetWriteReliableCharacteristic_Landroid_bluetooth_BluetoothGattCharacteristic_Handler")]
		public virtual unsafe bool WriteReliableCharacteristic (global::Android.Bluetooth.BluetoothGattCharacteristic CurBGC)
		{
			const string __id = "writeReliableCharacteristic.(Landroid/bluetooth/BluetoothGattCharacteristic;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((CurBGC == null) ? IntPtr.Zero : ((global::Java.Lang.Object) CurBGC).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (CurBGC);
			}
		}

		/// <summary>
		/// The static table of Java member lookups for `com/welverex/api/cls/BlueTooth4_C`. It is
		/// initialized with the class, before any static property or method here can use it. Every
		/// `__id` and field key in this class is resolved through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth4_C", typeof (BlueTooth4_C));

		/// <summary>
		/// The managed face of the Java inner class `BLECharater`. It is built from a uuid string
		/// and an info string, and returns them through `UUID` and `INFO`.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth4_C$BLECharater", DoNotGenerateAcw=true)]
		public class BLECharater : global::Java.Lang.Object {
			static Delegate cb_INFO;
			static Delegate cb_UUID;
			/// <summary>
			/// `new` hides the outer class's `class_ref`, so inside this type the name refers to
			/// the inner Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returns the inner class's own `_members`, so lookups resolve against
				// `BlueTooth4_C$BLECharater` and not the outer class.
				get { return _members; }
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
			/// Wraps an existing Java `BLECharater` reference, for example one taken from a
			/// `BLElist` result.
			/// </summary>
			protected BLECharater (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Creates a Java `BLECharater` for the given enclosing service. `__self` becomes the
			/// hidden outer-instance argument, and the uuid and info text are sent as new local
			/// Java strings.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lcom/welverex/api/cls/BlueTooth4_C;Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe BLECharater (global::Com.Welverex.Api.Cls.BlueTooth4_C __self, string uuid, string info) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Inner Java classes take the enclosing instance as a hidden first constructor
				// parameter. The signature is built from the declaring type's JNI name so it names
				// that outer class, giving
				// "(Lcom/welverex/api/cls/BlueTooth4_C;Ljava/lang/String;Ljava/lang/String;)V".
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Ljava/lang/String;Ljava/lang/String;)V";
				// Already bound to a Java object, so construction stops here, after only the
				// signature string has been built.
				if (Handle != IntPtr.Zero)
					return;

				// Both strings are created before the `try`, so the deletes in the `finally` only
				// ever act on references that were made.
				var native_uuid = JNIEnv.NewString (uuid);
				var native_info = JNIEnv.NewString (info);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_uuid);
					__args [2] = new JniArgumentValue (native_info);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// The local strings can be freed once construction has returned, because the
					// new Java object keeps its own references if it stores the text.
					JNIEnv.DeleteLocalRef (native_uuid);
					JNIEnv.DeleteLocalRef (native_info);
					global::System.GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Caches the delegate for `INFO`.
			/// </summary>
			static Delegate GetINFOHandler ()
			{
				if (cb_INFO == null)
					cb_INFO = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_INFO);
				return cb_INFO;
			}

			static IntPtr n_INFO (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// `NewString` gives Java a new local reference to the override's string. JNI
				// releases that reference when the native call returns.
				return JNIEnv.NewString (__this.INFO ());
			}

			/// <summary>
			/// Returns the info string held by the Java object. Each call crosses JNI and copies
			/// the text into a new managed string.
			/// </summary>
			[global::Android.Runtime.Register ("INFO", "()Ljava/lang/String;", "GetINFOHandler")]
			public virtual unsafe string INFO ()
			{
				const string __id = "INFO.()Ljava/lang/String;";
				try {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Caches the delegate for `UUID`. This `cb_UUID` is separate from the field of the
			/// same name in `BLEServices`.
			/// </summary>
			static Delegate GetUUIDHandler ()
			{
				if (cb_UUID == null)
					cb_UUID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_UUID);
				return cb_UUID;
			}

			static IntPtr n_UUID (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.UUID ());
			}

			/// <summary>
			/// Returns the uuid as a string, not as a `java.util.UUID`. To compare it with the
			/// static `UUID` fields, one side has to be converted.
			/// </summary>
			[global::Android.Runtime.Register ("UUID", "()Ljava/lang/String;", "GetUUIDHandler")]
			public virtual unsafe string UUID ()
			{
				const string __id = "UUID.()Ljava/lang/String;";
				try {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// The lookup table for `BlueTooth4_C$BLECharater`. The `$` in the name is how JNI
			/// spells an inner class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth4_C$BLECharater", typeof (global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater));
		}

		/// <summary>
		/// A Java `EventObject` subclass carrying an event source. It is created with the enclosing
		/// service and an initial source, and `setSource` replaces the source later.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth4_C$BLEDataEvent", DoNotGenerateAcw=true)]
		public class BLEDataEvent : global::Java.Util.EventObject {
			static Delegate cb_setSource_Ljava_lang_Object_;
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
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

			protected BLEDataEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lcom/welverex/api/cls/BlueTooth4_C;Ljava/lang/Object;)V", "")]
			public unsafe BLEDataEvent (global::Com.Welverex.Api.Cls.BlueTooth4_C __self, global::Java.Lang.Object source) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Builds the constructor signature from the outer class's JNI name. The result is
				// `(Lcom/welverex/api/cls/BlueTooth4_C;Ljava/lang/Object;)V`, where the first
				// parameter is the enclosing instance.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Ljava/lang/Object;)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// The source can be any Java object, and null is passed as a Java null. Both
					// wrappers are kept alive in the `finally`.
					__args [1] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (source);
				}
			}

			/// <summary>
			/// Caches the delegate through which Java's `setSource` reaches a managed override.
			/// </summary>
			static Delegate GetSetSource_Ljava_lang_Object_Handler ()
			{
				if (cb_setSource_Ljava_lang_Object_ == null)
					cb_setSource_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSource_Ljava_lang_Object_);
				return cb_setSource_Ljava_lang_Object_;
			}

			static void n_SetSource_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_source)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Object source = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_source, JniHandleOwnership.DoNotTransfer);
				__this.SetSource (source);
			}

			/// <summary>
			/// Replaces the event's source on the Java object. The source is passed by handle and
			/// kept alive only for the call.
			/// </summary>
			[global::Android.Runtime.Register ("setSource", "(Ljava/lang/Object;)V", "GetSetSource_Ljava_lang_Object_Handler")]
			public virtual unsafe void SetSource (global::Java.Lang.Object source)
			{
				const string __id = "setSource.(Ljava/lang/Object;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (source);
				}
			}

			/// <summary>
			/// The lookup table for `BlueTooth4_C$BLEDataEvent`.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth4_C$BLEDataEvent", typeof (global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent));
		}

		/// <summary>
		/// A listener type that implements `java.util.EventListener`. Java delivers a
		/// `BLEDataEvent` by calling `fireCusEvent`, and a managed subclass that overrides
		/// `FireCusEvent` receives it through `n_FireCusEvent_…`.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth4_C$BleDataEventListener", DoNotGenerateAcw=true)]
		public class BleDataEventListener : global::Java.Lang.Object, global::Java.Util.IEventListener {
			static Delegate cb_fireCusEvent_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_;
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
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

			protected BleDataEventListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lcom/welverex/api/cls/BlueTooth4_C;)V", "")]
			public unsafe BleDataEventListener (global::Com.Welverex.Api.Cls.BlueTooth4_C __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// This builds the constructor signature with the enclosing class as its only
				// parameter, giving "(Lcom/welverex/api/cls/BlueTooth4_C;)V".
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Caches the delegate that routes Java's `fireCusEvent` calls into a managed override
			/// of `FireCusEvent`.
			/// </summary>
			static Delegate GetFireCusEvent_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_Handler ()
			{
				if (cb_fireCusEvent_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_ == null)
					cb_fireCusEvent_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_FireCusEvent_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_);
				return cb_fireCusEvent_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_;
			}

			static void n_FireCusEvent_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The event is wrapped as a `BLEDataEvent` over the caller's reference. The
				// wrapper does not own that reference, so nothing is freed here.
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent e = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent> (native_e, JniHandleOwnership.DoNotTransfer);
				__this.FireCusEvent (e);
			}

			/// <summary>
			/// Calls the Java `fireCusEvent` directly with the given event. Through virtual
			/// dispatch, a Java subclass's version of the method runs if there is one.
			/// </summary>
			[global::Android.Runtime.Register ("fireCusEvent", "(Lcom/welverex/api/cls/BlueTooth4_C$BLEDataEvent;)V", "GetFireCusEvent_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_Handler")]
			public virtual unsafe void FireCusEvent (global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent e)
			{
				const string __id = "fireCusEvent.(Lcom/welverex/api/cls/BlueTooth4_C$BLEDataEvent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((e == null) ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (e);
				}
			}

			/// <summary>
			/// The lookup table for `BlueTooth4_C$BleDataEventListener`.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth4_C$BleDataEventListener", typeof (global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener));
		}

		/// <summary>
		/// Registers and removes `BleDataEventListener` objects, and takes `BLEDataEvent` objects
		/// through its protected `Notifies`. The service's `Eobject` field holds an instance of
		/// this type.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth4_C$BLEEventSourceObject", DoNotGenerateAcw=true)]
		public class BLEEventSourceObject : global::Java.Lang.Object {
			static Delegate cb_addBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_;
			static Delegate cb_delBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_;
			static Delegate cb_notifies_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_;
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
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

			protected BLEEventSourceObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lcom/welverex/api/cls/BlueTooth4_C;)V", "")]
			public unsafe BLEEventSourceObject (global::Com.Welverex.Api.Cls.BlueTooth4_C __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Caches the delegate for `addBleDataEventListener`.
			/// </summary>
			static Delegate GetAddBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_Handler ()
			{
				if (cb_addBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_ == null)
					cb_addBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_);
				return cb_addBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_;
			}

			static void n_AddBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cel)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener cel = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener> (native_cel, JniHandleOwnership.DoNotTransfer);
				__this.AddBleDataEventListener (cel);
			}

			/// <summary>
			/// Passes a listener to Java for registration. A null listener is sent as a Java null.
			/// </summary>
			[global::Android.Runtime.Register ("addBleDataEventListener", "(Lcom/welverex/api/cls/BlueTooth4_C$BleDataEventListener;)V", "GetAddBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_Handler")]
			public virtual unsafe void AddBleDataEventListener (global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener cel)
			{
				const string __id = "addBleDataEventListener.(Lcom/welverex/api/cls/BlueTooth4_C$BleDataEventListener;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((cel == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cel).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (cel);
				}
			}

			/// <summary>
			/// Caches the delegate for `delBleDataEventListener`.
			/// </summary>
			static Delegate GetDelBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_Handler ()
			{
				if (cb_delBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_ == null)
					cb_delBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_DelBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_);
				return cb_delBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_;
			}

			static void n_DelBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cel)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener cel = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener> (native_cel, JniHandleOwnership.DoNotTransfer);
				__this.DelBleDataEventListener (cel);
			}

			/// <summary>
			/// Passes a listener to Java for removal. To match the entry that was added, it has to
			/// wrap the same Java object that was registered.
			/// </summary>
			[global::Android.Runtime.Register ("delBleDataEventListener", "(Lcom/welverex/api/cls/BlueTooth4_C$BleDataEventListener;)V", "GetDelBleDataEventListener_Lcom_welverex_api_cls_BlueTooth4_C_BleDataEventListener_Handler")]
			public virtual unsafe void DelBleDataEventListener (global::Com.Welverex.Api.Cls.BlueTooth4_C.BleDataEventListener cel)
			{
				const string __id = "delBleDataEventListener.(Lcom/welverex/api/cls/BlueTooth4_C$BleDataEventListener;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((cel == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cel).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (cel);
				}
			}

			/// <summary>
			/// Caches the delegate for `notifies`, which is reached even though the managed method
			/// is protected.
			/// </summary>
			static Delegate GetNotifies_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_Handler ()
			{
				if (cb_notifies_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_ == null)
					cb_notifies_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Notifies_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_);
				return cb_notifies_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_;
			}

			static void n_Notifies_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tes)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent tes = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent> (native_tes, JniHandleOwnership.DoNotTransfer);
				__this.Notifies (tes);
			}

			/// <summary>
			/// Protected, so only subclasses can call it from managed code. An override in a
			/// subclass is still reached from Java through `n_Notifies_…`.
			/// </summary>
			[global::Android.Runtime.Register ("notifies", "(Lcom/welverex/api/cls/BlueTooth4_C$BLEDataEvent;)V", "GetNotifies_Lcom_welverex_api_cls_BlueTooth4_C_BLEDataEvent_Handler")]
			protected virtual unsafe void Notifies (global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEDataEvent tes)
			{
				const string __id = "notifies.(Lcom/welverex/api/cls/BlueTooth4_C$BLEDataEvent;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((tes == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tes).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (tes);
				}
			}

			/// <summary>
			/// The lookup table for `BlueTooth4_C$BLEEventSourceObject`.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth4_C$BLEEventSourceObject", typeof (global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEEventSourceObject));
		}

		/// <summary>
		/// Pairs a service uuid string with a list of `BLECharater` entries. `BLElist` and `UUID`
		/// read them back from Java.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth4_C$BLEServices", DoNotGenerateAcw=true)]
		public class BLEServices : global::Java.Lang.Object {
			static Delegate cb_BLElist;
			static Delegate cb_UUID;
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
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

			protected BLEServices (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lcom/welverex/api/cls/BlueTooth4_C;Ljava/lang/String;Ljava/util/List;)V", "")]
			public unsafe BLEServices (global::Com.Welverex.Api.Cls.BlueTooth4_C __self, string uuid, global::System.Collections.Generic.IList<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater> lbles) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";Ljava/lang/String;Ljava/util/List;)V";
				if (Handle != IntPtr.Zero)
					return;

				var native_uuid = JNIEnv.NewString (uuid);
				// The managed `BLECharater` list becomes a local Java `List` reference. The
				// `finally` deletes it once the Java constructor has run.
				var native_lbles = global::Android.Runtime.JavaList<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater>.ToLocalJniHandle (lbles);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_uuid);
					__args [2] = new JniArgumentValue (native_lbles);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_uuid);
					// Only the local list reference is deleted here. The new Java object keeps its
					// own reference if it stores the list.
					JNIEnv.DeleteLocalRef (native_lbles);
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (lbles);
				}
			}

			/// <summary>
			/// Caches the delegate for `BLElist`.
			/// </summary>
			static Delegate GetBLElistHandler ()
			{
				if (cb_BLElist == null)
					cb_BLElist = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BLElist);
				return cb_BLElist;
			}

			static IntPtr n_BLElist (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEServices __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The override's managed list is sent back to Java as a new local `List` of
				// `BLECharater` objects.
				return global::Android.Runtime.JavaList<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater>.ToLocalJniHandle (__this.BLElist ());
			}

			/// <summary>
			/// Returns the characteristic entries as a managed view over the Java `List`. Each
			/// element is a `BLECharater` wrapper.
			/// </summary>
			[global::Android.Runtime.Register ("BLElist", "()Ljava/util/List;", "GetBLElistHandler")]
			public virtual unsafe global::System.Collections.Generic.IList<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater> BLElist ()
			{
				const string __id = "BLElist.()Ljava/util/List;";
				try {
					 return global::Android.Runtime.JavaList<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLECharater>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Caches the delegate for this class's own `UUID` method. It does not share a delegate
			/// with `BLECharater.UUID`.
			/// </summary>
			static Delegate GetUUIDHandler ()
			{
				if (cb_UUID == null)
					cb_UUID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_UUID);
				return cb_UUID;
			}

			static IntPtr n_UUID (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEServices __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEServices> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.UUID ());
			}

			/// <summary>
			/// Returns the service uuid as text, copied out of the Java string on each call.
			/// </summary>
			[global::Android.Runtime.Register ("UUID", "()Ljava/lang/String;", "GetUUIDHandler")]
			public virtual unsafe string UUID ()
			{
				const string __id = "UUID.()Ljava/lang/String;";
				try {
					return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// The lookup table for `BlueTooth4_C$BLEServices`.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth4_C$BLEServices", typeof (global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEServices));
		}

		/// <summary>
		/// A `Binder` subclass whose `Service` property asks Java for the `BlueTooth4_C` object it
		/// was created with. A client holding this binder can use it to reach that service object.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth4_C$LocalBinder", DoNotGenerateAcw=true)]
		public class LocalBinder : global::Android.OS.Binder {
			static Delegate cb_getService;
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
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

			protected LocalBinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lcom/welverex/api/cls/BlueTooth4_C;)V", "")]
			public unsafe LocalBinder (global::Com.Welverex.Api.Cls.BlueTooth4_C __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Caches the delegate for `getService`.
			/// </summary>
			static Delegate GetGetServiceHandler ()
			{
				if (cb_getService == null)
					cb_getService = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetService);
				return cb_getService;
			}

			static IntPtr n_GetService (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Welverex.Api.Cls.BlueTooth4_C.LocalBinder __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C.LocalBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns a new local reference to the override's service object, or a Java null
				// if the override returns null.
				return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Service);
			}

			public virtual unsafe global::Com.Welverex.Api.Cls.BlueTooth4_C Service {
				[global::Android.Runtime.Register ("getService", "()Lcom/welverex/api/cls/BlueTooth4_C;", "GetGetServiceHandler")]
				get {
					const string __id = "getService.()Lcom/welverex/api/cls/BlueTooth4_C;";
					try {
						// `GetObject` returns the existing managed peer when the service object
						// already has one, so callers get the same `BlueTooth4_C` wrapper instead
						// of a second one.
						return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth4_C> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			/// <summary>
			/// The lookup table for `BlueTooth4_C$LocalBinder`.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth4_C$LocalBinder", typeof (global::Com.Welverex.Api.Cls.BlueTooth4_C.LocalBinder));
		}

		/// <summary>
		/// Holds two Java string fields, `devaddr` and `devname`, which are read and written
		/// through JNI on every access. The constructor only needs the enclosing service.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth4_C$NearBlueToothInfo", DoNotGenerateAcw=true)]
		public class NearBlueToothInfo : global::Java.Lang.Object {

			[global::Android.Runtime.Register ("devaddr")]
			public string Devaddr {
				get {
					// Each read copies the current Java string into a new managed string. A null
					// field gives null.
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("devaddr.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// The new Java string is stored in the field, then the local reference is
					// deleted, because the field holds its own.
					IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("devaddr.Ljava/lang/String;", this, new JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			[global::Android.Runtime.Register ("devname")]
			public string Devname {
				get {
					// Reads `devname` the same way as `devaddr`: a new managed copy of whatever
					// the Java field holds at that moment.
					return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("devname.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Stores a new Java string in `devname` and frees the temporary local
					// reference afterwards.
					IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue ("devname.Ljava/lang/String;", this, new JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}
			/// <summary>
			/// Hides the outer `class_ref` so that, inside this type, the handle belongs to
			/// `BlueTooth4_C$NearBlueToothInfo`.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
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

			protected NearBlueToothInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "(Lcom/welverex/api/cls/BlueTooth4_C;)V", "")]
			public unsafe NearBlueToothInfo (global::Com.Welverex.Api.Cls.BlueTooth4_C __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The signature has the enclosing service as its only parameter, so both fields
				// start with whatever values the Java constructor gives them.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// The lookup table for `BlueTooth4_C$NearBlueToothInfo`. Both field keys above are
			/// resolved through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth4_C$NearBlueToothInfo", typeof (global::Com.Welverex.Api.Cls.BlueTooth4_C.NearBlueToothInfo));
		}
	}
}
