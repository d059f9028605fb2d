/*
 * Wraps a Java RFID manager object so .NET code can use it. Calls go one way through the
 * properties and methods: each packs its arguments as JNI values, calls the Java method by its
 * name-and-signature id through the shared member table, and turns the returned handle back into a
 * managed value or wrapper. Calls go the other way through the static n_* callbacks, each reached
 * through a handler getter named in a Register attribute, so Java can reach managed overrides when
 * a managed subclass is used. The five events are built on AddEventListener and
 * RemoveEventListener and share one listener implementor. Instances come from the static
 * GetInstance(Context).
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Rfidservice {
	/// <summary>
	/// <para>public class RfidManager extends Object<br></br></para>
	/// </summary>
	/// <java-name>
	/// com/honeywell/rfidservice/RfidManager
	/// </java-name>
	[global::Android.Runtime.Register ("com/honeywell/rfidservice/RfidManager", DoNotGenerateAcw=true)]
	public class RfidManager : global::Java.Lang.Object
	{
		/// <summary>
		/// Member table for the Java class this type is registered against. Every instance and
		/// static call in the class finds its Java method through it, by the "name.signature" id
		/// strings declared in each member.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/honeywell/rfidservice/RfidManager", typeof (RfidManager));

		/// <summary>
		/// JNI class handle of the Java type. The new modifier hides the member of the same name
		/// inherited from Java.Lang.Object, so code in this class resolves to this class's type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Overriding this makes the base Java.Lang.Object machinery use this class's member
			// table rather than the base one. Calls made from this type then resolve against its
			// own Java class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// The runtime compares against this class handle when deciding how to dispatch calls
			// on an instance whose managed type may be a subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Managed counterpart of ThresholdClass: the managed type recorded in the member table
			// for this wrapper.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference rather than creating a Java object. The transfer value
		/// says whether this wrapper takes over the handle, for example a local reference it must
		/// release. Callers get instances through GetInstance and GetObject, not through this
		/// constructor.
		/// </summary>
		protected RfidManager (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached callback delegate. It stays null until its handler getter is first asked for it,
		/// and is then reused for every later request.
		/// </summary>
		static Delegate cb_getBatteryChargeCycle;
#pragma warning disable 0169
		/// <summary>
		/// Named as a string in the Register attribute on the BatteryChargeCycle getter. The
		/// runtime calls it when binding native methods for a managed subclass.
		/// JNINativeWrapper.CreateDelegate wraps n_GetBatteryChargeCycle so that Java can invoke it
		/// through JNI.
		/// </summary>
		static Delegate GetGetBatteryChargeCycleHandler ()
		{
			if (cb_getBatteryChargeCycle == null)
				cb_getBatteryChargeCycle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBatteryChargeCycle);
			return cb_getBatteryChargeCycle;
		}

		/// <summary>
		/// Entry point for a call coming from Java. It finds the managed wrapper for native__this,
		/// using DoNotTransfer because the handle belongs to the calling JNI frame, then reads the
		/// managed property so that a subclass override runs.
		/// </summary>
		static int n_GetBatteryChargeCycle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BatteryChargeCycle;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to get the charge cycles of the battery</para>
		/// </summary>
		/// <returns>charge cycle count of Battery</returns>
		public virtual unsafe int BatteryChargeCycle {
			// Binds this getter to the Java method getBatteryChargeCycle with JNI signature ()I,
			// meaning no arguments and an int result. The third string names the handler getter
			// used for the reverse direction.
			[global::Android.Runtime.Register ("getBatteryChargeCycle", "()I", "GetGetBatteryChargeCycleHandler")]
			get {
				// The id must match the Java method name and signature exactly, or the lookup
				// fails at run time when the getter is first used.
				const string __id = "getBatteryChargeCycle.()I";
				try {
					// There are no arguments, so null is passed instead of an argument array, and
					// the Java int comes back directly as a C# int.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getBatteryLevel;
#pragma warning disable 0169
		static Delegate GetGetBatteryLevelHandler ()
		{
			if (cb_getBatteryLevel == null)
				cb_getBatteryLevel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBatteryLevel);
			return cb_getBatteryLevel;
		}

		static IntPtr n_GetBatteryLevel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed string into a new Java string local reference, which is handed
			// back to the Java caller as the return value.
			return JNIEnv.NewString (__this.BatteryLevel);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to retrieve the current level of the battery in percentage</para>
		/// </summary>
		/// <returns>string - current percent of Battery</returns>
		public virtual unsafe string BatteryLevel {
			[global::Android.Runtime.Register ("getBatteryLevel", "()Ljava/lang/String;", "GetGetBatteryLevelHandler")]
			get {
				const string __id = "getBatteryLevel.()Ljava/lang/String;";
				try {
					// The Java method returns a String object, so the object-returning call is
					// used and comes back as a reference that still has to be converted.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef lets GetString release the local reference after copying
					// the text. Repeated reads therefore do not pile up local references in the
					// current JNI frame.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getBatteryTemperature;
#pragma warning disable 0169
		static Delegate GetGetBatteryTemperatureHandler ()
		{
			if (cb_getBatteryTemperature == null)
				cb_getBatteryTemperature = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetBatteryTemperature);
			return cb_getBatteryTemperature;
		}

		static float n_GetBatteryTemperature (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BatteryTemperature;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to retrieve the battery temperature in Celsius</para>
		/// </summary>
		/// <returns>float - estimate value of battery temperature in Celsius</returns>
		public virtual unsafe float BatteryTemperature {
			[global::Android.Runtime.Register ("getBatteryTemperature", "()F", "GetGetBatteryTemperatureHandler")]
			get {
				const string __id = "getBatteryTemperature.()F";
				try {
					// A Java float ("F" in the signature) is 32-bit, so the Single variant is used
					// and maps directly to a C# float.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getBluetoothModuleHwVersion;
#pragma warning disable 0169
		static Delegate GetGetBluetoothModuleHwVersionHandler ()
		{
			if (cb_getBluetoothModuleHwVersion == null)
				cb_getBluetoothModuleHwVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBluetoothModuleHwVersion);
			return cb_getBluetoothModuleHwVersion;
		}

		static IntPtr n_GetBluetoothModuleHwVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same string marshalling as n_GetBatteryLevel: the managed result becomes a new Java
			// string local reference for the caller.
			return JNIEnv.NewString (__this.BluetoothModuleHwVersion);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to get the hardware version of the bluetooth module in ScanMate</para>
		/// </summary>
		/// <returns>string -  the hardware version of the bluetooth module</returns>
		public virtual unsafe string BluetoothModuleHwVersion {
			[global::Android.Runtime.Register ("getBluetoothModuleHwVersion", "()Ljava/lang/String;", "GetGetBluetoothModuleHwVersionHandler")]
			get {
				const string __id = "getBluetoothModuleHwVersion.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the Java string and releases its local reference, as the other string
					// getters do.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getBluetoothModuleSwVersion;
#pragma warning disable 0169
		static Delegate GetGetBluetoothModuleSwVersionHandler ()
		{
			if (cb_getBluetoothModuleSwVersion == null)
				cb_getBluetoothModuleSwVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBluetoothModuleSwVersion);
			return cb_getBluetoothModuleSwVersion;
		}

		static IntPtr n_GetBluetoothModuleSwVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.BluetoothModuleSwVersion);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to get the software version of the bluetooth module in ScanMate</para>
		/// </summary>
		/// <returns>string - the software version of the bluetooth module</returns>
		public virtual unsafe string BluetoothModuleSwVersion {
			[global::Android.Runtime.Register ("getBluetoothModuleSwVersion", "()Ljava/lang/String;", "GetGetBluetoothModuleSwVersionHandler")]
			get {
				const string __id = "getBluetoothModuleSwVersion.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Same conversion as BluetoothModuleHwVersion, differing only in the method
					// id.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getConnectionState;
#pragma warning disable 0169
		static Delegate GetGetConnectionStateHandler ()
		{
			if (cb_getConnectionState == null)
				cb_getConnectionState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConnectionState);
			return cb_getConnectionState;
		}

		static IntPtr n_GetConnectionState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ConnectionState is a Java-backed wrapper, so its Java reference is handed back to
			// Java as a local handle instead of building a new object.
			return JNIEnv.ToLocalJniHandle (__this.ConnectionState);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to get the current RFID device connection state</para>
		/// </summary>
		/// <returns>the connection state</returns>
		public virtual unsafe global::Com.Honeywell.Rfidservice.ConnectionState ConnectionState {
			[global::Android.Runtime.Register ("getConnectionState", "()Lcom/honeywell/rfidservice/ConnectionState;", "GetGetConnectionStateHandler")]
			get {
				const string __id = "getConnectionState.()Lcom/honeywell/rfidservice/ConnectionState;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject returns the managed wrapper already mapped to this Java object, or
					// creates one if there is none. TransferLocalRef gives it ownership of the
					// returned local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_isConnected;
#pragma warning disable 0169
		static Delegate GetIsConnectedHandler ()
		{
			if (cb_isConnected == null)
				cb_isConnected = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsConnected);
			return cb_isConnected;
		}

		static bool n_IsConnected (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java boolean ("Z") crosses JNI as a C# bool with no further conversion.
			return __this.IsConnected;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to check if the reader is connected</para>
		/// </summary>
		/// <returns>boolean value to indicate connected status</returns>
		public virtual unsafe bool IsConnected {
			[global::Android.Runtime.Register ("isConnected", "()Z", "GetIsConnectedHandler")]
			get {
				const string __id = "isConnected.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getTriggerMode;
#pragma warning disable 0169
		static Delegate GetGetTriggerModeHandler ()
		{
			if (cb_getTriggerMode == null)
				cb_getTriggerMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTriggerMode);
			return cb_getTriggerMode;
		}

		static IntPtr n_GetTriggerMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the Java reference behind the managed TriggerMode value, as the
			// ConnectionState callback does.
			return JNIEnv.ToLocalJniHandle (__this.TriggerMode);
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback delegate for the setter half of TriggerMode. It is kept separately from the
		/// getter's because Java sees them as two distinct methods.
		/// </summary>
		static Delegate cb_setTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_;
#pragma warning disable 0169
		static Delegate GetSetTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_Handler ()
		{
			if (cb_setTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_ == null)
				cb_setTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_);
			return cb_setTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_;
		}

		static void n_SetTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mode)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming mode handle is only borrowed from the JNI frame, so DoNotTransfer
			// leaves its ownership with Java.
			global::Com.Honeywell.Rfidservice.TriggerMode mode = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.TriggerMode> (native_mode, JniHandleOwnership.DoNotTransfer);
			// Assigning through the managed property runs any override of the setter in a
			// subclass.
			__this.TriggerMode = mode;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to retrieve the current trigger mode</para>
		/// <para>API to switch trigger mode between manual trigger mode and continuous scan trigger mode</para>
		/// </summary>
		/// <returns>trigger mode</returns>
		public virtual unsafe global::Com.Honeywell.Rfidservice.TriggerMode TriggerMode {
			[global::Android.Runtime.Register ("getTriggerMode", "()Lcom/honeywell/rfidservice/TriggerMode;", "GetGetTriggerModeHandler")]
			get {
				const string __id = "getTriggerMode.()Lcom/honeywell/rfidservice/TriggerMode;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.TriggerMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// The setter is registered separately, as setTriggerMode taking one TriggerMode and
			// returning void ("V").
			[global::Android.Runtime.Register ("setTriggerMode", "(Lcom/honeywell/rfidservice/TriggerMode;)V", "GetSetTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_Handler")]
			set {
				const string __id = "setTriggerMode.(Lcom/honeywell/rfidservice/TriggerMode;)V";
				try {
					// A one-slot argument array is allocated on the stack for the call. It is
					// valid only until this method returns, which is long enough for the
					// synchronous JNI call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is passed as IntPtr.Zero, which Java receives as null. Any
					// other value is cast to Java.Lang.Object to read its JNI handle.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps value reachable until the Java call has returned, so its wrapper
					// cannot be collected and its handle released while Java is still using it.
					// Placing it in finally keeps this true when the call throws.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Adding a handler goes through EventHelper. If weak_implementor_AddEventListener has no
		/// live implementor, EventHelper creates one with __CreateIEventListenerImplementor and
		/// registers it with Java through AddEventListener. The handler is then appended to that
		/// implementor's OnDeviceConnectedHandler.
		/// </summary>
		public event EventHandler<global::Com.Honeywell.Rfidservice.DeviceConnectedEventArgs> DeviceConnected {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						(__h) => __h.OnDeviceConnectedHandler += value);
			}
			// Removes the handler from the shared implementor. When
			// IEventListenerImplementor.__IsEmpty reports that no handlers remain on any of its
			// events, EventHelper unregisters the implementor through RemoveEventListener.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						(__h) => __h.OnDeviceConnectedHandler -= value);
			}
		}
		/// <summary>
		/// Weak reference to the one listener implementor shared by all five events. The manager
		/// does not keep it alive from the managed side; after registration, Java holds it through
		/// addEventListener. Because it is shared, adding handlers to several events still
		/// registers only one listener with Java.
		/// </summary>
		System.WeakReference weak_implementor_AddEventListener;

		/// <summary>
		/// Same add and remove pattern as DeviceConnected. It uses the same shared implementor and
		/// changes only OnDeviceDisconnectedHandler.
		/// </summary>
		public event EventHandler<global::Com.Honeywell.Rfidservice.DeviceDisconnectedEventArgs> DeviceDisconnected {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						(__h) => __h.OnDeviceDisconnectedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						(__h) => __h.OnDeviceDisconnectedHandler -= value);
			}
		}
		/// <summary>
		/// Shares the implementor with the other events and attaches to OnReaderCreatedHandler. Its
		/// first handler triggers Java registration only if no other event has already registered
		/// the implementor.
		/// </summary>
		public event EventHandler<global::Com.Honeywell.Rfidservice.ReaderCreatedEventArgs> ReaderCreated {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						(__h) => __h.OnReaderCreatedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						(__h) => __h.OnReaderCreatedHandler -= value);
			}
		}
		/// <summary>
		/// Attaches to OnRfidTriggeredHandler on the shared implementor, with the same registration
		/// and empty-check rules as the other events.
		/// </summary>
		public event EventHandler<global::Com.Honeywell.Rfidservice.RfidTriggeredEventArgs> RfidTriggered {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						(__h) => __h.OnRfidTriggeredHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						(__h) => __h.OnRfidTriggeredHandler -= value);
			}
		}
		/// <summary>
		/// Attaches to OnTriggerModeSwitchedHandler on the shared implementor. Removing the last
		/// handler here unregisters the implementor only if the other four events also have no
		/// handlers.
		/// </summary>
		public event EventHandler<global::Com.Honeywell.Rfidservice.TriggerModeSwitchedEventArgs> TriggerModeSwitched {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						(__h) => __h.OnTriggerModeSwitchedHandler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (
						ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						(__h) => __h.OnTriggerModeSwitchedHandler -= value);
			}
		}

		/// <summary>
		/// Factory that EventHelper calls when no live implementor exists. It builds the
		/// implementor around this manager instance.
		/// </summary>
		global::Com.Honeywell.Rfidservice.IEventListenerImplementor __CreateIEventListenerImplementor ()
		{
			return new global::Com.Honeywell.Rfidservice.IEventListenerImplementor (this);
		}

		static Delegate cb_addEventListener_Lcom_honeywell_rfidservice_EventListener_;
#pragma warning disable 0169
		static Delegate GetAddEventListener_Lcom_honeywell_rfidservice_EventListener_Handler ()
		{
			if (cb_addEventListener_Lcom_honeywell_rfidservice_EventListener_ == null)
				cb_addEventListener_Lcom_honeywell_rfidservice_EventListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddEventListener_Lcom_honeywell_rfidservice_EventListener_);
			return cb_addEventListener_Lcom_honeywell_rfidservice_EventListener_;
		}

		static void n_AddEventListener_Lcom_honeywell_rfidservice_EventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the Java listener handle to a managed IEventListener wrapper, borrowing the
			// handle, before forwarding to the managed method.
			global::Com.Honeywell.Rfidservice.IEventListener listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IEventListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.AddEventListener (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to register a listener so that it will notified for changes in reader</para>
		/// </summary>
		[global::Android.Runtime.Register ("addEventListener", "(Lcom/honeywell/rfidservice/EventListener;)V", "GetAddEventListener_Lcom_honeywell_rfidservice_EventListener_Handler")]
		public virtual unsafe void AddEventListener (global::Com.Honeywell.Rfidservice.IEventListener listener)
		{
			const string __id = "addEventListener.(Lcom/honeywell/rfidservice/EventListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The listener must be a Java.Lang.Object to have a JNI handle. A managed
				// IEventListener that does not derive from it fails at this cast with
				// InvalidCastException. A null listener is sent to Java as null.
				__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper alive until Java has received it, so its handle stays
				// valid during the call.
				global::System.GC.KeepAlive (listener);
			}
		}

		static Delegate cb_connect_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetConnect_Ljava_lang_Object_Handler ()
		{
			if (cb_connect_Ljava_lang_Object_ == null)
				cb_connect_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Connect_Ljava_lang_Object_);
			return cb_connect_Ljava_lang_Object_;
		}

		static bool n_Connect_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_arg)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is declared as a plain Java Object, so it is wrapped as
			// Java.Lang.Object with no narrower type.
			global::Java.Lang.Object arg = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_arg, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Connect (arg);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to connect to the RFID service remotely This method must be called to make other API calls in RfidManager work It will manage the life cycle for each listener, eg, using Weak reference to avoid memory lack, and works for both Activity and non-Activity listener (for background service)</para>
		/// </summary>
		/// <returns>result of connection</returns>
		[global::Android.Runtime.Register ("connect", "(Ljava/lang/Object;)Z", "GetConnect_Ljava_lang_Object_Handler")]
		public virtual unsafe bool Connect (global::Java.Lang.Object arg)
		{
			const string __id = "connect.(Ljava/lang/Object;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// No cast is needed because arg is already a Java.Lang.Object. Null becomes a Java
				// null, and what the argument means is left to the Java side.
				__args [0] = new JniArgumentValue (arg == null ? IntPtr.Zero : arg.Handle);
				// Returns the Java boolean result of connect unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps arg reachable until connect returns, even when the call throws.
				global::System.GC.KeepAlive (arg);
			}
		}

		static Delegate cb_createReader;
#pragma warning disable 0169
		static Delegate GetCreateReaderHandler ()
		{
			if (cb_createReader == null)
				cb_createReader = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CreateReader);
			return cb_createReader;
		}

		static void n_CreateReader (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the managed CreateReader so that a subclass override runs.
			__this.CreateReader ();
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to create a reader if there is an available one</para>
		/// </summary>
		[global::Android.Runtime.Register ("createReader", "()V", "GetCreateReaderHandler")]
		public virtual unsafe void CreateReader ()
		{
			const string __id = "createReader.()V";
			try {
				// Takes no arguments and returns nothing, so this call returns no result to the
				// caller.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_disconnect;
#pragma warning disable 0169
		static Delegate GetDisconnectHandler ()
		{
			if (cb_disconnect == null)
				cb_disconnect = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Disconnect);
			return cb_disconnect;
		}

		static bool n_Disconnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java-side call into Disconnect reaches the managed method, and any override, and
			// its result is passed back as a JNI boolean.
			bool __ret = __this.Disconnect ();
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to disconnect from Rfid Service to release resource</para>
		/// </summary>
		/// <returns>result of disconnection</returns>
		[global::Android.Runtime.Register ("disconnect", "()Z", "GetDisconnectHandler")]
		public virtual unsafe bool Disconnect ()
		{
			const string __id = "disconnect.()Z";
			try {
				// Returns the boolean from the Java disconnect call as is.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_enableBluetoothFota;
#pragma warning disable 0169
		static Delegate GetEnableBluetoothFotaHandler ()
		{
			if (cb_enableBluetoothFota == null)
				cb_enableBluetoothFota = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_EnableBluetoothFota);
			return cb_enableBluetoothFota;
		}

		static bool n_EnableBluetoothFota (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the managed EnableBluetoothFota and returns its result.
			bool __ret = __this.EnableBluetoothFota ();
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to enable bluetooth firmware ota for ScanMate</para>
		/// </summary>
		/// <returns>false when already in factory ota state, true otherwise</returns>
		[global::Android.Runtime.Register ("enableBluetoothFota", "()Z", "GetEnableBluetoothFotaHandler")]
		public virtual unsafe bool EnableBluetoothFota ()
		{
			const string __id = "enableBluetoothFota.()Z";
			try {
				// Returns the Java boolean directly. Its meaning follows the Java method's
				// documented return value.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_firmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
#pragma warning disable 0169
		static Delegate GetFirmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler ()
		{
			if (cb_firmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ == null)
				cb_firmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_FirmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_);
			return cb_firmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
		}

		static bool n_FirmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_path, IntPtr native_listener)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java path string into a managed string without taking over the handle,
			// which stays owned by the calling frame.
			string path = JNIEnv.GetString (native_path, JniHandleOwnership.DoNotTransfer);
			// Wraps the firmware-update listener handle as the managed interface, borrowing it,
			// before the managed FirmwareUpdate is called.
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.FirmwareUpdate (path, listener);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to enable apply bluetooth firmware update for ScanMate</para>
		/// </summary>
		/// <returns>result of apply firmware update</returns>
		[global::Android.Runtime.Register ("firmwareUpdate", "(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)Z", "GetFirmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
		public virtual unsafe bool FirmwareUpdate (string path, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener listener)
		{
			// Allocates the Java copy of path as a local reference before the try block, so the
			// finally block can always release it.
			IntPtr native_path = JNIEnv.NewString (path);
			const string __id = "firmwareUpdate.(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_path);
				// Argument order must match the signature: the path string first, then the
				// listener. A null listener goes to Java as null.
				__args [1] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Releases the Java string created for path, including when the call throws.
				// Without this, each call would leave one local reference behind in the current
				// frame.
				JNIEnv.DeleteLocalRef (native_path);
				// Keeps the listener wrapper alive until Java has received its handle.
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// The empty handler name reflects that this is static: static Java methods cannot be
		/// overridden, so there is no Java-to-managed callback for it.
		/// </summary>
		[global::Android.Runtime.Register ("getInstance", "(Landroid/content/Context;)Lcom/honeywell/rfidservice/RfidManager;", "")]
		public static unsafe global::Com.Honeywell.Rfidservice.RfidManager GetInstance (global::Android.Content.Context context)
		{
			const string __id = "getInstance.(Landroid/content/Context;)Lcom/honeywell/rfidservice/RfidManager;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A context that does not derive from Java.Lang.Object would fail at this cast. A
				// null context reaches Java as null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Uses the static-method table, so no instance is involved. The Java method
				// returns a manager object reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned reference and takes over its local reference. If a managed
				// wrapper is already mapped to that Java object, GetObject returns that wrapper
				// instead of a new one.
				return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context wrapper reachable until getInstance has returned.
				GC.KeepAlive (context);
			}
		}

		static Delegate cb_otaFileChecksum_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOtaFileChecksum_Ljava_lang_String_Handler ()
		{
			if (cb_otaFileChecksum_Ljava_lang_String_ == null)
				cb_otaFileChecksum_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OtaFileChecksum_Ljava_lang_String_);
			return cb_otaFileChecksum_Ljava_lang_String_;
		}

		static bool n_OtaFileChecksum_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_path)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the incoming path without taking over its handle before the managed
			// checksum method is called.
			string path = JNIEnv.GetString (native_path, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.OtaFileChecksum (path);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to check the checksum of the file for bluetooth ota</para>
		/// </summary>
		/// <returns>result of the checksum</returns>
		[global::Android.Runtime.Register ("otaFileChecksum", "(Ljava/lang/String;)Z", "GetOtaFileChecksum_Ljava_lang_String_Handler")]
		public virtual unsafe bool OtaFileChecksum (string path)
		{
			// Same local-reference handling as FirmwareUpdate: the string is created before try
			// and deleted in finally.
			IntPtr native_path = JNIEnv.NewString (path);
			const string __id = "otaFileChecksum.(Ljava/lang/String;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_path);
				// Returns the Java boolean from otaFileChecksum as is.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Releases the Java path string whether the checksum call returns or throws.
				JNIEnv.DeleteLocalRef (native_path);
			}
		}

		static Delegate cb_readerAvailable;
#pragma warning disable 0169
		static Delegate GetReaderAvailableHandler ()
		{
			if (cb_readerAvailable == null)
				cb_readerAvailable = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ReaderAvailable);
			return cb_readerAvailable;
		}

		static bool n_ReaderAvailable (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the managed ReaderAvailable so that an override in a subclass decides
			// the answer.
			bool __ret = __this.ReaderAvailable ();
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to check if a reader is available</para>
		/// </summary>
		/// <returns>boolean to indicate reader is available or not</returns>
		[global::Android.Runtime.Register ("readerAvailable", "()Z", "GetReaderAvailableHandler")]
		public virtual unsafe bool ReaderAvailable ()
		{
			const string __id = "readerAvailable.()Z";
			try {
				// Takes no arguments and returns the Java boolean directly.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_removeEventListener_Lcom_honeywell_rfidservice_EventListener_;
#pragma warning disable 0169
		static Delegate GetRemoveEventListener_Lcom_honeywell_rfidservice_EventListener_Handler ()
		{
			if (cb_removeEventListener_Lcom_honeywell_rfidservice_EventListener_ == null)
				cb_removeEventListener_Lcom_honeywell_rfidservice_EventListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveEventListener_Lcom_honeywell_rfidservice_EventListener_);
			return cb_removeEventListener_Lcom_honeywell_rfidservice_EventListener_;
		}

		static void n_RemoveEventListener_Lcom_honeywell_rfidservice_EventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the listener handle as the managed IEventListener before forwarding the
			// removal.
			global::Com.Honeywell.Rfidservice.IEventListener listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IEventListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.RemoveEventListener (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to unregister a listener so no more notification for changes in reader</para>
		/// </summary>
		[global::Android.Runtime.Register ("removeEventListener", "(Lcom/honeywell/rfidservice/EventListener;)V", "GetRemoveEventListener_Lcom_honeywell_rfidservice_EventListener_Handler")]
		public virtual unsafe void RemoveEventListener (global::Com.Honeywell.Rfidservice.IEventListener listener)
		{
			const string __id = "removeEventListener.(Lcom/honeywell/rfidservice/EventListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same cast and null handling as AddEventListener. The listener must be a
				// Java.Lang.Object, and null is sent as a Java null.
				__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper alive for the duration of the Java call.
				global::System.GC.KeepAlive (listener);
			}
		}

		static Delegate cb_setAutoReconnect_Z;
#pragma warning disable 0169
		static Delegate GetSetAutoReconnect_ZHandler ()
		{
			if (cb_setAutoReconnect_Z == null)
				cb_setAutoReconnect_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAutoReconnect_Z);
			return cb_setAutoReconnect_Z;
		}

		/// <summary>
		/// The JNI boolean arrives as a C# bool and is passed to the managed method unchanged.
		/// </summary>
		static void n_SetAutoReconnect_Z (IntPtr jnienv, IntPtr native__this, bool auto)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAutoReconnect (auto);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to set auto reconnect</para>
		/// </summary>
		[global::Android.Runtime.Register ("setAutoReconnect", "(Z)V", "GetSetAutoReconnect_ZHandler")]
		public virtual unsafe void SetAutoReconnect (bool auto)
		{
			const string __id = "setAutoReconnect.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A bool argument is packed straight into the JNI value, with no handle or
				// conversion involved.
				__args [0] = new JniArgumentValue (auto);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_setBeeper_ZII;
#pragma warning disable 0169
		static Delegate GetSetBeeper_ZIIHandler ()
		{
			if (cb_setBeeper_ZII == null)
				cb_setBeeper_ZII = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int, int, bool>) n_SetBeeper_ZII);
			return cb_setBeeper_ZII;
		}

		/// <summary>
		/// Receives the three primitive arguments in signature order (on, freq, vol) and forwards
		/// them in that order.
		/// </summary>
		static bool n_SetBeeper_ZII (IntPtr jnienv, IntPtr native__this, bool on, int freq, int vol)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetBeeper (on, freq, vol);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to turn on or turn off the beeper for a specified period</para>
		/// </summary>
		/// <returns>result of setting beeper</returns>
		[global::Android.Runtime.Register ("setBeeper", "(ZII)Z", "GetSetBeeper_ZIIHandler")]
		public virtual unsafe bool SetBeeper (bool on, int freq, int vol)
		{
			const string __id = "setBeeper.(ZII)Z";
			try {
				// The three slots must follow the (ZII) signature order: on, then freq, then vol.
				// freq and vol are both ints, so swapping them would still compile but would send
				// each value to the wrong Java parameter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (on);
				__args [1] = new JniArgumentValue (freq);
				__args [2] = new JniArgumentValue (vol);
				// Returns the Java boolean result of setBeeper unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_setLEDBlink_Z;
#pragma warning disable 0169
		static Delegate GetSetLEDBlink_ZHandler ()
		{
			if (cb_setLEDBlink_Z == null)
				cb_setLEDBlink_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_SetLEDBlink_Z);
			return cb_setLEDBlink_Z;
		}

		static bool n_SetLEDBlink_Z (IntPtr jnienv, IntPtr native__this, bool blink)
		{
			global::Com.Honeywell.Rfidservice.RfidManager __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards the blink flag to the managed SetLEDBlink and returns its result to Java.
			bool __ret = __this.SetLEDBlink (blink);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>API to let LED blinking/not blinking on ScanMate device continuously</para>
		/// </summary>
		/// <returns>result of setting LED</returns>
		[global::Android.Runtime.Register ("setLEDBlink", "(Z)Z", "GetSetLEDBlink_ZHandler")]
		public virtual unsafe bool SetLEDBlink (bool blink)
		{
			const string __id = "setLEDBlink.(Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One bool argument, matching the (Z)Z signature: one boolean in, one boolean out.
				__args [0] = new JniArgumentValue (blink);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

	}
}
