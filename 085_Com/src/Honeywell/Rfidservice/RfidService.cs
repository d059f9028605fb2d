/*
 * Exposes a Java Android service class and its nested binder class to .NET through JNI, so C# code
 * can bind to the service and drive an RFID reader through the binder. RfidService forwards State,
 * Disconnect and OnBind to Java, and MyBinder forwards connection, reader, battery, trigger-mode,
 * beeper, LED and firmware calls. Each managed call finds a Java method or field by the
 * name-and-signature text in its __id, using a static _members table per class, packs any
 * arguments into a stack array of JniArgumentValue, and wraps the result. The static n_ methods
 * carry calls the other way, from Java into managed overrides. MyBinder's five events share one
 * listener object, which the first subscription registers through AddEventListener.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Rfidservice
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/RfidService", DoNotGenerateAcw=true)]
	public class RfidService : global::Android.App.Service
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/field[@name='READ_CHAR_STR']"
		[Register ("READ_CHAR_STR")]
		public const string ReadCharStr = (string) "e093f3b5-00a3-a9e5-9eca-40026e0edc24";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/field[@name='SERVICE_STR']"
		[Register ("SERVICE_STR")]
		public const string ServiceStr = (string) "e093f3b5-00a3-a9e5-9eca-40016e0edc24";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/field[@name='WRITE_CHAR_STR']"
		[Register ("WRITE_CHAR_STR")]
		public const string WriteCharStr = (string) "e093f3b5-00a3-a9e5-9eca-40036e0edc24";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/field[@name='mComm_Bluetooth']"
		[Register ("mComm_Bluetooth")]
		public unsafe global::Com.Welverex.Api.Cls.Comm_Bluetooth MCommBluetooth {
			// Reads the Java instance field directly, without going through any getter method; the
			// __id text is the field name, a dot, then the field's JNI type signature, which
			// _members uses to find the field ID.
			get {
				const string __id = "mComm_Bluetooth.Lcom/welverex/api/cls/Comm_Bluetooth;";
		
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef gives the wrapper ownership of the local reference the field
				// read returned, so the wrapper releases it and it does not pile up in the current
				// JNI frame.
				return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Writes the Java field directly; the value is stored on the Java object, so later
			// getter calls read it back from there.
			set {
				const string __id = "mComm_Bluetooth.Lcom/welverex/api/cls/Comm_Bluetooth;";
		
				// ToLocalJniHandle makes a fresh local reference only for the duration of
				// SetValue; the finally block deletes it even if the write throws, since the
				// stored field holds its own reference once the write completes.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		/// <summary>
		/// Returns the JNI handle of the Java class that _members resolved; it is static, so it is
		/// the same for every instance.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base classes the same static member table every call in this class uses, so
		/// lookups made through the Service base type resolve against this Java class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1084:AvoidLosingExceptionInformation", Justification = "Deliberately hides original exception.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type at which this
		/// binding sits, for use by the base Java.Lang.Object machinery when it compares them with
		/// an object's actual type.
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
		/// Wraps a Java object that already exists; transfer says whether this wrapper takes over
		/// the given reference. No new Java object is created.
		/// </summary>
		protected RfidService (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static lookup table keyed by the Java class name and this managed type; it resolves and
		/// caches method and field IDs from the __id strings and is shared by every member of
		/// RfidService, while MyBinder keeps its own.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/honeywell/rfidservice/RfidService", typeof (global::Com.Honeywell.Rfidservice.RfidService));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/constructor[@name='RfidService' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RfidService () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the runtime is attaching this managed object to a Java instance that already
			// exists, Handle is already set, and returning here avoids creating a second Java
			// object.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// StartCreateInstance allocates using GetType (), so a managed subclass gets an
			// instance of its own Java counterpart; the handle is stored on this wrapper before
			// FinishCreateInstance runs the Java no-argument constructor, so calls made during
			// that constructor can already find this peer.
			var __v = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getState; it is built on first request and
		/// reused afterwards.
		/// </summary>
		static Delegate cb_getState;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the Register attribute on State's getter; the runtime asks it for a
		/// delegate when a managed subclass overrides State, so Java calls to getState are routed
		/// to n_GetState.
		/// </summary>
		static Delegate GetGetStateHandler ()
		{
			// Builds the delegate only once; JNINativeWrapper.CreateDelegate wraps n_GetState so
			// exceptions thrown in managed code are caught at the JNI boundary rather than
			// unwinding through native frames.
			if (cb_getState == null)
				cb_getState = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetState);
			return cb_getState;
		}

		/// <summary>
		/// Java calls this for getState on a managed subclass: it finds the managed peer with
		/// DoNotTransfer because the JNI caller still owns native__this, reads State, which may be
		/// the override, and returns a new local reference that Java takes over.
		/// </summary>
		static IntPtr n_GetState (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.State);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java-to-managed calls of setState; filled in once by the connector
		/// below.
		/// </summary>
		static Delegate cb_setState_Lcom_honeywell_rfidservice_ConnectionState_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named on State's setter; it supplies the delegate that routes Java setState
		/// calls into n_SetState_Lcom_honeywell_rfidservice_ConnectionState_.
		/// </summary>
		static Delegate GetSetState_Lcom_honeywell_rfidservice_ConnectionState_Handler ()
		{
			if (cb_setState_Lcom_honeywell_rfidservice_ConnectionState_ == null)
				cb_setState_Lcom_honeywell_rfidservice_ConnectionState_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetState_Lcom_honeywell_rfidservice_ConnectionState_);
			return cb_setState_Lcom_honeywell_rfidservice_ConnectionState_;
		}

		/// <summary>
		/// Both handles belong to the Java caller's frame, so neither wrapper takes ownership; the
		/// wrapped state is then handed to the State setter, which may be a managed override.
		/// </summary>
		static void n_SetState_Lcom_honeywell_rfidservice_ConnectionState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_state)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var state = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState> (native_state, JniHandleOwnership.DoNotTransfer);
			__this.State = state;
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter calls Java getState and setter calls Java setState; a managed subclass can
		/// override either, and the n_ callbacks above route Java calls to those overrides.
		/// </summary>
		public virtual unsafe global::Com.Honeywell.Rfidservice.ConnectionState State {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/method[@name='getState' and count(parameter)=0]"
			[Register ("getState", "()Lcom/honeywell/rfidservice/ConnectionState;", "GetGetStateHandler")]
			get {
				const string __id = "getState.()Lcom/honeywell/rfidservice/ConnectionState;";
				// When this object's type is exactly RfidService the call dispatches virtually;
				// for a managed subclass it calls the Java implementation non-virtually, so an
				// override that calls base.State does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef gives the returned local reference to the wrapper, which
				// releases it once it has been wrapped.
				return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/method[@name='setState' and count(parameter)=1 and parameter[1][@type='com.honeywell.rfidservice.ConnectionState']]"
			[Register ("setState", "(Lcom/honeywell/rfidservice/ConnectionState;)V", "GetSetState_Lcom_honeywell_rfidservice_ConnectionState_Handler")]
			set {
				// The __id is the Java method name, a dot, and its JNI signature; here one
				// ConnectionState parameter and a void (V) return.
				const string __id = "setState.(Lcom/honeywell/rfidservice/ConnectionState;)V";
				try {
					// stackalloc keeps the one-slot argument array on the stack, so it needs no
					// freeing; slot order must match the parameter order in the __id signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as IntPtr.Zero, which Java receives as null.
					__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps value's managed wrapper reachable until the Java call returns, so its
					// handle cannot be released by the collector while Java is still using it.
					GC.KeepAlive (value);
				}
			}
		}

		/// <summary>
		/// Callback cache for RfidService's own disconnect; MyBinder declares a separate field of
		/// the same name for its disconnect.
		/// </summary>
		static Delegate cb_disconnect;
#pragma warning disable 0169
		static Delegate GetDisconnectHandler ()
		{
			if (cb_disconnect == null)
				cb_disconnect = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Disconnect);
			return cb_disconnect;
		}

		/// <summary>
		/// Returns the managed bool from Disconnect, which may be an override, as the JNI boolean
		/// that the ()Z signature promises Java.
		/// </summary>
		static bool n_Disconnect (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Disconnect ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/method[@name='disconnect' and count(parameter)=0]"
		[Register ("disconnect", "()Z", "GetDisconnectHandler")]
		public virtual unsafe bool Disconnect ()
		{
			// Calls Java disconnect with no arguments, so null is passed for the argument array,
			// and returns its boolean result unchanged.
			const string __id = "disconnect.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		static Delegate cb_onBind_Landroid_content_Intent_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named on OnBind; it lets a managed subclass override of OnBind receive Java
		/// onBind calls through n_OnBind_Landroid_content_Intent_.
		/// </summary>
		static Delegate GetOnBind_Landroid_content_Intent_Handler ()
		{
			if (cb_onBind_Landroid_content_Intent_ == null)
				cb_onBind_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnBind_Landroid_content_Intent_);
			return cb_onBind_Landroid_content_Intent_;
		}

		/// <summary>
		/// Java calls this for onBind on a managed subclass; the incoming Intent is wrapped without
		/// taking ownership, and the returned binder goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_OnBind_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OnBind (intent));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService']/method[@name='onBind' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("onBind", "(Landroid/content/Intent;)Landroid/os/IBinder;", "GetOnBind_Landroid_content_Intent_Handler")]
		public override unsafe global::Android.OS.IBinder OnBind (global::Android.Content.Intent intent)
		{
			// Overrides the Service callback so managed code reaches the Java onBind; the intent's
			// handle is passed, or IntPtr.Zero when intent is null.
			const string __id = "onBind.(Landroid/content/Intent;)Landroid/os/IBinder;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (intent == null ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned object is wrapped as IBinder with TransferLocalRef, so the wrapper
				// owns and releases the local reference.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps intent alive until the Java call has returned, for the same reason as in
				// the State setter.
				GC.KeepAlive (intent);
			}
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']"
		[global::Android.Runtime.Register ("com/honeywell/rfidservice/RfidService$MyBinder", DoNotGenerateAcw=true)]
		public class MyBinder : global::Android.OS.Binder
		{
			/// <summary>
			/// MyBinder hides the outer class_ref with its own, taken from its own _members, so it
			/// returns the nested Java class and not RfidService's class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes MyBinder's own member table, so lookups resolve against the nested Java
			/// class rather than the outer service.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1084:AvoidLosingExceptionInformation", Justification = "Deliberately hides original exception.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Threshold values for MyBinder, mirroring those of RfidService but pointing at the
			/// nested class and type.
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
			/// Wraps an existing Java binder; used when the runtime needs a managed wrapper for a
			/// binder it received from Java.
			/// </summary>
			protected MyBinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for the nested Java class, whose JNI name uses $ between outer and
			/// inner class names; MyBinder members use only this table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/honeywell/rfidservice/RfidService$MyBinder", typeof (global::Com.Honeywell.Rfidservice.RfidService.MyBinder));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/constructor[@name='RfidService.MyBinder' and count(parameter)=1 and parameter[1][@type='com.honeywell.rfidservice.RfidService']]"
			[Register (".ctor", "(Lcom/honeywell/rfidservice/RfidService;)V", "")]
			public unsafe MyBinder (global::Com.Honeywell.Rfidservice.RfidService __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The signature is built at run time from the enclosing type's JNI name because
				// the Java inner-class constructor takes the outer instance as its only parameter;
				// for RfidService it reads (L, that JNI name, ;)V. It is built before the early
				// return, so it is computed even when not used.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				// As in the RfidService constructor: an already set handle means the Java binder
				// exists and only the managed side is being attached.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// __self fills the single argument slot; a null __self is passed as
					// IntPtr.Zero.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// Allocates the Java binder for GetType (), stores the handle, then runs the
					// Java constructor with the same argument array, in that order.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the outer service wrapper alive until both creation steps have
					// finished with its handle.
					GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Each MyBinder member below follows the same three-part shape: a cached delegate, a
			/// connector that builds it once, and an n_ method that Java calls when a managed
			/// subclass overrides the member.
			/// </summary>
			static Delegate cb_getBLEModuleHwVersion;
#pragma warning disable 0169
			static Delegate GetGetBLEModuleHwVersionHandler ()
			{
				if (cb_getBLEModuleHwVersion == null)
					cb_getBLEModuleHwVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBLEModuleHwVersion);
				return cb_getBLEModuleHwVersion;
			}

			/// <summary>
			/// String results go back to Java through JNIEnv.NewString, which makes a new
			/// java.lang.String local reference from the managed string the property returns.
			/// </summary>
			static IntPtr n_GetBLEModuleHwVersion (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.BLEModuleHwVersion);
			}
#pragma warning restore 0169

			public virtual unsafe string BLEModuleHwVersion {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='getBLEModuleHwVersion' and count(parameter)=0]"
				[Register ("getBLEModuleHwVersion", "()Ljava/lang/String;", "GetGetBLEModuleHwVersionHandler")]
				get {
					const string __id = "getBLEModuleHwVersion.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetString copies the Java string into a managed string and, with
					// TransferLocalRef, deletes the local reference afterwards.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			static Delegate cb_getBLEModuleSwVersion;
#pragma warning disable 0169
			static Delegate GetGetBLEModuleSwVersionHandler ()
			{
				if (cb_getBLEModuleSwVersion == null)
					cb_getBLEModuleSwVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetBLEModuleSwVersion);
				return cb_getBLEModuleSwVersion;
			}

			/// <summary>
			/// Same string path as the hardware version callback, but for the software version
			/// getter.
			/// </summary>
			static IntPtr n_GetBLEModuleSwVersion (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewString (__this.BLEModuleSwVersion);
			}
#pragma warning restore 0169

			public virtual unsafe string BLEModuleSwVersion {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='getBLEModuleSwVersion' and count(parameter)=0]"
				[Register ("getBLEModuleSwVersion", "()Ljava/lang/String;", "GetGetBLEModuleSwVersionHandler")]
				get {
					const string __id = "getBLEModuleSwVersion.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the Java result into a managed string and releases the local
					// reference, exactly as the hardware version getter does.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			static Delegate cb_getBatteryChargeCycle;
#pragma warning disable 0169
			static Delegate GetGetBatteryChargeCycleHandler ()
			{
				if (cb_getBatteryChargeCycle == null)
					cb_getBatteryChargeCycle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBatteryChargeCycle);
				return cb_getBatteryChargeCycle;
			}

			/// <summary>
			/// A primitive int needs no reference handling; the value of BatteryChargeCycle,
			/// possibly an override, is returned as is.
			/// </summary>
			static int n_GetBatteryChargeCycle (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.BatteryChargeCycle;
			}
#pragma warning restore 0169

			public virtual unsafe int BatteryChargeCycle {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='getBatteryChargeCycle' and count(parameter)=0]"
				[Register ("getBatteryChargeCycle", "()I", "GetGetBatteryChargeCycleHandler")]
				get {
					const string __id = "getBatteryChargeCycle.()I";
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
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
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The battery level is exchanged as text here, because the Java getter's signature
				// returns java.lang.String.
				return JNIEnv.NewString (__this.BatteryLevel);
			}
#pragma warning restore 0169

			public virtual unsafe string BatteryLevel {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='getBatteryLevel' and count(parameter)=0]"
				[Register ("getBatteryLevel", "()Ljava/lang/String;", "GetGetBatteryLevelHandler")]
				get {
					const string __id = "getBatteryLevel.()Ljava/lang/String;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Returns the battery level as a managed string; callers wanting a number have
					// to parse the text themselves.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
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

			/// <summary>
			/// The float returned to Java comes straight from BatteryTemperature; no conversion is
			/// needed for the JNI float type.
			/// </summary>
			static float n_GetBatteryTemperature (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.BatteryTemperature;
			}
#pragma warning restore 0169

			public virtual unsafe float BatteryTemperature {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='getBatteryTemperature' and count(parameter)=0]"
				[Register ("getBatteryTemperature", "()F", "GetGetBatteryTemperatureHandler")]
				get {
					const string __id = "getBatteryTemperature.()F";
					// InvokeVirtualSingleMethod maps the JNI F return of getBatteryTemperature
					// onto a C# float.
					return _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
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
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the ConnectionState wrapper to Java as a new local reference, which Java
				// takes over.
				return JNIEnv.ToLocalJniHandle (__this.ConnectionState);
			}
#pragma warning restore 0169

			/// <summary>
			/// Same ConnectionState type as RfidService.State, but read through the binder's own
			/// getConnectionState method.
			/// </summary>
			public virtual unsafe global::Com.Honeywell.Rfidservice.ConnectionState ConnectionState {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='getConnectionState' and count(parameter)=0]"
				[Register ("getConnectionState", "()Lcom/honeywell/rfidservice/ConnectionState;", "GetGetConnectionStateHandler")]
				get {
					const string __id = "getConnectionState.()Lcom/honeywell/rfidservice/ConnectionState;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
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

			/// <summary>
			/// Passes the managed IsConnected result, which may be an override, back to Java as a
			/// JNI boolean.
			/// </summary>
			static bool n_IsConnected (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.IsConnected;
			}
#pragma warning restore 0169

			public virtual unsafe bool IsConnected {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='isConnected' and count(parameter)=0]"
				[Register ("isConnected", "()Z", "GetIsConnectedHandler")]
				get {
					const string __id = "isConnected.()Z";
					// Calls Java isConnected and returns its boolean result with no argument
					// array.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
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
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.TriggerMode);
			}
#pragma warning restore 0169

			static Delegate cb_setTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_;
#pragma warning disable 0169
			static Delegate GetSetTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_Handler ()
			{
				if (cb_setTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_ == null)
					cb_setTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_);
				return cb_setTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_;
			}

			/// <summary>
			/// Both the binder and the mode arrive from Java's frame and are wrapped without taking
			/// ownership before the TriggerMode setter is called.
			/// </summary>
			static void n_SetTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mode)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var mode = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.TriggerMode> (native_mode, JniHandleOwnership.DoNotTransfer);
				__this.TriggerMode = mode;
			}
#pragma warning restore 0169

			/// <summary>
			/// Getter and setter map to getTriggerMode and setTriggerMode; each can be overridden
			/// separately, and each has its own n_ callback.
			/// </summary>
			public virtual unsafe global::Com.Honeywell.Rfidservice.TriggerMode TriggerMode {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='getTriggerMode' and count(parameter)=0]"
				[Register ("getTriggerMode", "()Lcom/honeywell/rfidservice/TriggerMode;", "GetGetTriggerModeHandler")]
				get {
					const string __id = "getTriggerMode.()Lcom/honeywell/rfidservice/TriggerMode;";
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.TriggerMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='setTriggerMode' and count(parameter)=1 and parameter[1][@type='com.honeywell.rfidservice.TriggerMode']]"
				[Register ("setTriggerMode", "(Lcom/honeywell/rfidservice/TriggerMode;)V", "GetSetTriggerMode_Lcom_honeywell_rfidservice_TriggerMode_Handler")]
				set {
					const string __id = "setTriggerMode.(Lcom/honeywell/rfidservice/TriggerMode;)V";
					try {
						JniArgumentValue* __args = stackalloc JniArgumentValue [1];
						// A null mode is sent as IntPtr.Zero; otherwise the mode wrapper's handle
						// is passed as the only argument.
						__args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
						_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
					} finally {
						// Keeps the mode wrapper reachable until setTriggerMode has returned.
						GC.KeepAlive (value);
					}
				}
			}

			static Delegate cb_addEventListener_Lcom_honeywell_rfidservice_EventListener_;
#pragma warning disable 0169
			static Delegate GetAddEventListener_Lcom_honeywell_rfidservice_EventListener_Handler ()
			{
				if (cb_addEventListener_Lcom_honeywell_rfidservice_EventListener_ == null)
					cb_addEventListener_Lcom_honeywell_rfidservice_EventListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddEventListener_Lcom_honeywell_rfidservice_EventListener_);
				return cb_addEventListener_Lcom_honeywell_rfidservice_EventListener_;
			}

			/// <summary>
			/// Java calls this with a listener it owns; the listener is wrapped as IEventListener
			/// without taking over the reference.
			/// </summary>
			static void n_AddEventListener_Lcom_honeywell_rfidservice_EventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IEventListener> (native_listener, JniHandleOwnership.DoNotTransfer);
				__this.AddEventListener (listener);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='addEventListener' and count(parameter)=1 and parameter[1][@type='com.honeywell.rfidservice.EventListener']]"
			[Register ("addEventListener", "(Lcom/honeywell/rfidservice/EventListener;)V", "GetAddEventListener_Lcom_honeywell_rfidservice_EventListener_Handler")]
			public virtual unsafe void AddEventListener (global::Com.Honeywell.Rfidservice.IEventListener listener)
			{
				// Registers a Java-side listener; the DeviceConnected and sibling events call this
				// through EventHelper, and callers can also pass their own IEventListener.
				const string __id = "addEventListener.(Lcom/honeywell/rfidservice/EventListener;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the listener wrapper alive only for the duration of the call; nothing
					// in this wrapper holds it afterwards.
					GC.KeepAlive (listener);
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

			/// <summary>
			/// The argument is wrapped as a plain Java.Lang.Object because the Java signature takes
			/// java.lang.Object.
			/// </summary>
			static bool n_Connect_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_arg)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var arg = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_arg, JniHandleOwnership.DoNotTransfer);
				return __this.Connect (arg);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='connect' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
			[Register ("connect", "(Ljava/lang/Object;)Z", "GetConnect_Ljava_lang_Object_Handler")]
			public virtual unsafe bool Connect (global::Java.Lang.Object arg)
			{
				const string __id = "connect.(Ljava/lang/Object;)Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// arg is already a Java.Lang.Object, so its handle is used without a cast; a
					// null arg is sent as IntPtr.Zero.
					__args [0] = new JniArgumentValue (arg == null ? IntPtr.Zero : arg.Handle);
					// Returns Java connect's boolean result; the finally block still runs before
					// the value reaches the caller.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				} finally {
					GC.KeepAlive (arg);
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

			/// <summary>
			/// No arguments and no result: the callback only locates the peer and calls
			/// CreateReader.
			/// </summary>
			static void n_CreateReader (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.CreateReader ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='createReader' and count(parameter)=0]"
			[Register ("createReader", "()V", "GetCreateReaderHandler")]
			public virtual unsafe void CreateReader ()
			{
				const string __id = "createReader.()V";
				// Calls Java createReader with a null argument array and no return value.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}

			static Delegate cb_disconnect;
#pragma warning disable 0169
			static Delegate GetDisconnectHandler ()
			{
				if (cb_disconnect == null)
					cb_disconnect = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Disconnect);
				return cb_disconnect;
			}

			/// <summary>
			/// Binder-side counterpart of RfidService's disconnect callback, using the binder's own
			/// cached delegate.
			/// </summary>
			static bool n_Disconnect (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Disconnect ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='disconnect' and count(parameter)=0]"
			[Register ("disconnect", "()Z", "GetDisconnectHandler")]
			public virtual unsafe bool Disconnect ()
			{
				const string __id = "disconnect.()Z";
				// Calls the binder's Java disconnect, distinct from RfidService.Disconnect, and
				// returns its boolean result.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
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
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The path arrives as a Java string and is copied to a managed string with
				// DoNotTransfer, leaving the caller's reference alone.
				string path = JNIEnv.GetString (native_path, JniHandleOwnership.DoNotTransfer);
				var listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer);
				return __this.FirmwareUpdate (path, listener);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='firmwareUpdate' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.honeywell.rfidservice.RfidFirmwareUpdateListener']]"
			[Register ("firmwareUpdate", "(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)Z", "GetFirmwareUpdate_Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
			public virtual unsafe bool FirmwareUpdate (string path, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener listener)
			{
				const string __id = "firmwareUpdate.(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)Z";
				// NewString creates a local reference for path, which the finally block deletes
				// after the call whether it returns or throws.
				IntPtr native_path = JNIEnv.NewString (path);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_path);
					// Slot 0 holds the path and slot 1 the listener, matching the order in the
					// signature; a null listener is sent as IntPtr.Zero.
					__args [1] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_path);
					// Keeps the listener wrapper reachable until firmwareUpdate has returned.
					GC.KeepAlive (listener);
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
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.ReaderAvailable ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='readerAvailable' and count(parameter)=0]"
			[Register ("readerAvailable", "()Z", "GetReaderAvailableHandler")]
			public virtual unsafe bool ReaderAvailable ()
			{
				const string __id = "readerAvailable.()Z";
				// Calls Java readerAvailable and returns its boolean result unchanged.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}

			static Delegate cb_removeEventListener_Lcom_honeywell_rfidservice_EventListener_;
#pragma warning disable 0169
			static Delegate GetRemoveEventListener_Lcom_honeywell_rfidservice_EventListener_Handler ()
			{
				if (cb_removeEventListener_Lcom_honeywell_rfidservice_EventListener_ == null)
					cb_removeEventListener_Lcom_honeywell_rfidservice_EventListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveEventListener_Lcom_honeywell_rfidservice_EventListener_);
				return cb_removeEventListener_Lcom_honeywell_rfidservice_EventListener_;
			}

			/// <summary>
			/// Wraps the listener handle from Java without ownership before passing it to
			/// RemoveEventListener, which may be an override.
			/// </summary>
			static void n_RemoveEventListener_Lcom_honeywell_rfidservice_EventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IEventListener> (native_listener, JniHandleOwnership.DoNotTransfer);
				__this.RemoveEventListener (listener);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='removeEventListener' and count(parameter)=1 and parameter[1][@type='com.honeywell.rfidservice.EventListener']]"
			[Register ("removeEventListener", "(Lcom/honeywell/rfidservice/EventListener;)V", "GetRemoveEventListener_Lcom_honeywell_rfidservice_EventListener_Handler")]
			public virtual unsafe void RemoveEventListener (global::Com.Honeywell.Rfidservice.IEventListener listener)
			{
				// Unregisters a listener on the Java side; the event remove accessors call this
				// once their shared listener reports it has no handlers left.
				const string __id = "removeEventListener.(Lcom/honeywell/rfidservice/EventListener;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					GC.KeepAlive (listener);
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
			/// A JNI boolean arrives as a C# bool, so auto is passed to SetAutoReconnect without
			/// conversion.
			/// </summary>
			static void n_SetAutoReconnect_Z (IntPtr jnienv, IntPtr native__this, bool auto)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.SetAutoReconnect (auto);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='setAutoReconnect' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setAutoReconnect", "(Z)V", "GetSetAutoReconnect_ZHandler")]
			public virtual unsafe void SetAutoReconnect (bool auto)
			{
				const string __id = "setAutoReconnect.(Z)V";
				// A primitive argument needs no KeepAlive or reference cleanup, so unlike the
				// object-taking methods there is no try/finally here.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (auto);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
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
			/// The three primitives arrive in signature order and are passed straight to SetBeeper,
			/// whose result goes back to Java as a boolean.
			/// </summary>
			static bool n_SetBeeper_ZII (IntPtr jnienv, IntPtr native__this, bool on, int freq, int vol)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SetBeeper (on, freq, vol);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='setBeeper' and count(parameter)=3 and parameter[1][@type='boolean'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
			[Register ("setBeeper", "(ZII)Z", "GetSetBeeper_ZIIHandler")]
			public virtual unsafe bool SetBeeper (bool on, int freq, int vol)
			{
				const string __id = "setBeeper.(ZII)Z";
				// Slots follow (ZII)Z: slot 0 the on flag, slot 1 freq, slot 2 vol; for example
				// SetBeeper (true, 2000, 5) sends true, 2000 and 5 in that order. No range check
				// is made on freq or vol here.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (on);
				__args [1] = new JniArgumentValue (freq);
				__args [2] = new JniArgumentValue (vol);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			}

			static Delegate cb_setLEDBlink_Z;
#pragma warning disable 0169
			static Delegate GetSetLEDBlink_ZHandler ()
			{
				if (cb_setLEDBlink_Z == null)
					cb_setLEDBlink_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, bool>) n_SetLEDBlink_Z);
				return cb_setLEDBlink_Z;
			}

			/// <summary>
			/// Passes blink to SetLEDBlink and returns its boolean result to Java.
			/// </summary>
			static bool n_SetLEDBlink_Z (IntPtr jnienv, IntPtr native__this, bool blink)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SetLEDBlink (blink);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='setLEDBlink' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setLEDBlink", "(Z)Z", "GetSetLEDBlink_ZHandler")]
			public virtual unsafe bool SetLEDBlink (bool blink)
			{
				const string __id = "setLEDBlink.(Z)Z";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The single boolean goes in slot 0, matching the (Z)Z signature.
				__args [0] = new JniArgumentValue (blink);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			}

			static Delegate cb_updateBluetoothFirmware;
#pragma warning disable 0169
			static Delegate GetUpdateBluetoothFirmwareHandler ()
			{
				if (cb_updateBluetoothFirmware == null)
					cb_updateBluetoothFirmware = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_UpdateBluetoothFirmware);
				return cb_updateBluetoothFirmware;
			}

			static bool n_UpdateBluetoothFirmware (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.RfidService.MyBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Unlike the firmwareUpdate callback, this one receives no path and no listener;
				// only the binder handle arrives.
				return __this.UpdateBluetoothFirmware ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']/method[@name='updateBluetoothFirmware' and count(parameter)=0]"
			[Register ("updateBluetoothFirmware", "()Z", "GetUpdateBluetoothFirmwareHandler")]
			public virtual unsafe bool UpdateBluetoothFirmware ()
			{
				const string __id = "updateBluetoothFirmware.()Z";
				// Calls Java updateBluetoothFirmware with no arguments and returns its boolean
				// result.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}

			// Metadata.xml XPath event reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']"
			public event EventHandler<global::Com.Honeywell.Rfidservice.DeviceConnectedEventArgs> DeviceConnected {
				// AddEventHandler reuses the listener in weak_implementor_AddEventListener if it
				// is still alive; otherwise it builds one with __CreateIEventListenerImplementor
				// and registers it through AddEventListener, then attaches value to the
				// OnDeviceConnectedHandler slot.
				add {
					global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						__h => __h.OnDeviceConnectedHandler += value);
				}
				// After detaching value, the listener is passed to RemoveEventListener only when
				// IEventListenerImplementor.__IsEmpty reports it empty, so a handler left on
				// another event keeps it registered.
				remove {
					global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						__h => __h.OnDeviceConnectedHandler -= value);
				}
			}

			// Metadata.xml XPath event reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']"
			public event EventHandler<global::Com.Honeywell.Rfidservice.DeviceDisconnectedEventArgs> DeviceDisconnected {
				// Shares weak_implementor_AddEventListener with the other events, so subscribing
				// here after DeviceConnected adds to the already registered listener instead of
				// registering a second one.
				add {
					global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						__h => __h.OnDeviceDisconnectedHandler += value);
				}
				// Removing this handler unregisters the shared listener only if __IsEmpty then
				// reports it empty.
				remove {
					global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						__h => __h.OnDeviceDisconnectedHandler -= value);
				}
			}

			// Metadata.xml XPath event reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']"
			public event EventHandler<global::Com.Honeywell.Rfidservice.ReaderCreatedEventArgs> ReaderCreated {
				// Attaches to the OnReaderCreatedHandler slot of the shared listener, creating and
				// registering that listener first if needed.
				add {
					global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						__h => __h.OnReaderCreatedHandler += value);
				}
				// Detaches from OnReaderCreatedHandler; the shared listener is unregistered only
				// when __IsEmpty reports it empty.
				remove {
					global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						__h => __h.OnReaderCreatedHandler -= value);
				}
			}

			// Metadata.xml XPath event reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']"
			public event EventHandler<global::Com.Honeywell.Rfidservice.RfidTriggeredEventArgs> RfidTriggered {
				// Attaches to the OnRfidTriggeredHandler slot of the same shared listener used by
				// the other four events.
				add {
					global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						__h => __h.OnRfidTriggeredHandler += value);
				}
				// Detaches from OnRfidTriggeredHandler under the same __IsEmpty rule as the other
				// remove accessors.
				remove {
					global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						__h => __h.OnRfidTriggeredHandler -= value);
				}
			}

			// Metadata.xml XPath event reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='RfidService$MyBinder']"
			public event EventHandler<global::Com.Honeywell.Rfidservice.TriggerModeSwitchedEventArgs> TriggerModeSwitched {
				// Attaches to the OnTriggerModeSwitchedHandler slot, again through the one shared
				// listener.
				add {
					global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						__CreateIEventListenerImplementor,
						AddEventListener,
						__h => __h.OnTriggerModeSwitchedHandler += value);
				}
				// Detaches from OnTriggerModeSwitchedHandler; unregistering waits until __IsEmpty
				// reports the shared listener empty.
				remove {
					global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IEventListener, global::Com.Honeywell.Rfidservice.IEventListenerImplementor> (ref weak_implementor_AddEventListener,
						global::Com.Honeywell.Rfidservice.IEventListenerImplementor.__IsEmpty,
						__v => RemoveEventListener (__v),
						__h => __h.OnTriggerModeSwitchedHandler -= value);
				}
			}
			/// <summary>
			/// Holds the single listener behind all five events through a weak reference, so this
			/// binder does not keep it alive by itself; if it has been collected, the next
			/// subscription builds and registers a new one.
			/// </summary>
			System.WeakReference weak_implementor_AddEventListener;

			/// <summary>
			/// Factory handed to EventHelper; it passes this binder to the new
			/// IEventListenerImplementor's constructor.
			/// </summary>
			global::Com.Honeywell.Rfidservice.IEventListenerImplementor __CreateIEventListenerImplementor ()
			{
				return new global::Com.Honeywell.Rfidservice.IEventListenerImplementor (this);
			}
		}
	}
}
