/*
 * Exposes a Java Bluetooth communication class to C# as a BroadcastReceiver subclass that also
 * implements ICommunication. Each member of the outer class forwards through JNI to the Java
 * member of the same registered name. Every field property and method builds a "name.signature"
 * key and hands it to the shared static _members table, which resolves, caches and invokes the
 * Java member. Strings and byte arrays are copied into Java local references for the call; arrays
 * are copied back afterwards so Java-side writes reach the caller's buffer. Each overridable
 * member is paired with a cached static delegate and an n_ entry point, so Java calls can land on
 * C# overrides. The nested invoker classes wrap Java-side callback implementations, and
 * SearchOption wraps a Java enum.
 */
using System;
using Android.Runtime;
using System.Collections.Generic;
using Java.Interop;

namespace Com.Welverex.Api.Cls {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']"
	[global::Android.Runtime.Register ("com/welverex/api/cls/Comm_Bluetooth", DoNotGenerateAcw=true)]
	public class Comm_Bluetooth : global::Android.Content.BroadcastReceiver, global::Com.Communication.Inf.ICommunication {

		/// <summary>
		/// A C# const, so the value 2 is compiled into every calling assembly. Reading it never
		/// touches the Java field registered as CONNECTED, and a changed Java value would only
		/// reach callers once they are rebuilt against an updated binding.
		/// </summary>
		[Register ("CONNECTED")]
		public const int Connected = 2;

		/// <summary>
		/// Together with Disconnected (0) and Connected (2), this forms the scale 0, 1, 2 that
		/// exists only on the managed side. Code comparing a returned int against these three
		/// assumes the Java side uses the same numbers.
		/// </summary>
		[Register ("CONNECTING")]
		public const int Connecting = 1;

		/// <summary>
		/// Zero is also the default of an uninitialised int. A comparison against Disconnected
		/// cannot tell "never set" apart from "disconnected".
		/// </summary>
		[Register ("DISCONNECTED")]
		public const int Disconnected = 0;

		/// <summary>
		/// The JNI class handle that _members resolved from the registered class path. It is
		/// fetched through _members on each access instead of being stored in this class.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returning the shared static table lets base Java.Lang.Object code use the same per-class
		/// cache of field and method IDs as the members below.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares an instance against ThresholdClass and ThresholdType on each
		/// virtual call. For a plain Comm_Bluetooth it calls the Java method directly. For a C#
		/// subclass it calls the Java Comm_Bluetooth implementation non-virtually, so base calls
		/// from an override do not loop back into the override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type bound to this Java class. An instance whose GetType differs from it is
		/// treated as a subclass that may override members.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Activation constructor the runtime uses to wrap an existing Java object. transfer states
		/// whether this wrapper takes over the passed JNI reference or leaves it with the caller.
		/// </summary>
		protected Comm_Bluetooth (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/constructor[@name='Comm_Bluetooth' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe Comm_Bluetooth (global::Android.Content.Context act) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor: one android.content.Context argument and a
			// void return. Both create calls below select the constructor by this key.
			const string __id = "(Landroid/content/Context;)V";

			// A non-zero Handle means a Java peer already exists for this wrapper, for example
			// when Java itself constructed the object. Running the JNI constructor again would
			// create a second, unrelated Java object, so the method returns early to keep one peer
			// per wrapper.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The try only guarantees the KeepAlive in finally. Exceptions from the create calls
			// still propagate to the caller.
			try {
				// One stack slot for the single argument. stackalloc memory lasts until the
				// constructor returns, which covers both create calls.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null act is passed as a Java null reference (IntPtr.Zero) rather than rejected
				// here. Whether the Java constructor accepts null is decided on the Java side.
				__args [0] = new JniArgumentValue (act == null ? IntPtr.Zero : ((global::Java.Lang.Object) act).Handle);
				// The runtime type is passed in, so for a C# subclass StartCreateInstance can
				// allocate an instance of the subclass's Java peer class instead of plain
				// Comm_Bluetooth. It returns a local reference to the new object.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// SetHandle must run before FinishCreateInstance. It binds this wrapper to the new
				// Java object and turns the local reference into one the wrapper owns, so the
				// handle stays valid after the current JNI frame ends.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the selected Java constructor on the allocated object with the same
				// signature and the same argument slots.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Only act's raw handle was copied into __args, so nothing else keeps act
				// reachable. Without this, the GC could collect act and release its Java reference
				// while the constructor is still running.
				GC.KeepAlive (act);
			}
		}

		/// <summary>
		/// Keyed by the Java class path written with slashes. Each field and method key below is
		/// resolved against this class, and resolved IDs are cached inside the table, so only the
		/// first use of a member pays the lookup cost.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/Comm_Bluetooth", typeof (Comm_Bluetooth));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='ALL']"
		[Register ("ALL")]
		public int All {
			get {
				return _members.InstanceFields.GetInt32Value ("ALL.I", this);
			}
			set {
				// Writes straight into the Java field. No range check is made on value here.
				_members.InstanceFields.SetValue ("ALL.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='iswaiting']"
		[Register ("iswaiting")]
		public bool Iswaiting {
			get {
				// Z is the JNI letter for boolean. The key must match the Java field's exact name
				// and type, including the lowercase spelling, or resolution fails at run time.
				return _members.InstanceFields.GetBooleanValue ("iswaiting.Z", this);
			}
			set {
				// Setting the flag from C# changes the same Java field the Java code reads. No
				// separate managed copy exists that could drift from it.
				_members.InstanceFields.SetValue ("iswaiting.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='ONLYBLE']"
		[Register ("ONLYBLE")]
		public int Onlyble {
			get {
				// Same read path as All, but for the Java field ONLYBLE.
				return _members.InstanceFields.GetInt32Value ("ONLYBLE.I", this);
			}
			set {
				// The assigned int is stored as is. Any meaning given to particular values is
				// applied by the Java code that reads the field.
				_members.InstanceFields.SetValue ("ONLYBLE.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='ONLYBLUE']"
		[Register ("ONLYBLUE")]
		public int Onlyblue {
			get {
				// Reads the Java int field ONLYBLUE through the shared field cache in _members.
				return _members.InstanceFields.GetInt32Value ("ONLYBLUE.I", this);
			}
			set {
				// Writes only this object's field, because the instance (this) is passed along
				// with the key.
				_members.InstanceFields.SetValue ("ONLYBLUE.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='STATE_CONNECTED']"
		[Register ("STATE_CONNECTED")]
		public static string StateConnected {
			get {
				// GetObjectValue returns a local reference to the Java String held in the static
				// field. GetString copies it into a managed string and, because of
				// TransferLocalRef, deletes that local reference, so reading in a loop does not
				// fill the JNI local reference table. A null field yields a null string.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("STATE_CONNECTED.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Copies value into a new Java String. A null value yields a null reference, which
				// stores Java null in the field.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Static field: the new string replaces the value seen by every Comm_Bluetooth
					// object in the process, not only one instance. The field keeps its own
					// reference, so the local reference can be deleted next.
					_members.StaticFields.SetValue ("STATE_CONNECTED.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					// finally releases the local reference even when SetValue throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='STATE_DISCONNECTED']"
		[Register ("STATE_DISCONNECTED")]
		public static string StateDisconnected {
			get {
				// Same read path as StateConnected but for STATE_DISCONNECTED. Both are re-read
				// from Java on every access, so code comparing against them many times can read
				// each once and hold the string.
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("STATE_DISCONNECTED.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Each assignment allocates a new Java String, even when the text is unchanged.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Static field, so the change is visible to all instances and to Java code
					// reading the field.
					_members.StaticFields.SetValue ("STATE_DISCONNECTED.Ljava/lang/String;", new JniObjectReference (native_value));
				} finally {
					// The local reference is deleted on both success and failure paths.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='UUID_PASS']"
		[Register ("UUID_PASS")]
		public string UuidPass {
			get {
				// Instance field read: passing this makes _members read the field of this Java
				// object. "Ljava/lang/String;" is the JNI descriptor of a java.lang.String field.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("UUID_PASS.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A null value becomes a Java null reference, so assigning null clears the field.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// The Java field keeps its own reference to the new string, so the local
					// reference is no longer needed after this call.
					_members.InstanceFields.SetValue ("UUID_PASS.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					// DeleteLocalRef runs in finally, so no local reference is left behind when
					// SetValue fails.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='UUID_READ']"
		[Register ("UUID_READ")]
		public string UuidRead {
			get {
				// Reads the UUID_READ string of this object. Each read is a fresh JNI round trip,
				// so values set by Java between two reads are seen.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("UUID_READ.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Stores the text as given. No check is made that it is a well-formed UUID string.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Targets this instance's UUID_READ field. Other Comm_Bluetooth objects keep
					// their own values.
					_members.InstanceFields.SetValue ("UUID_READ.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					// The temporary Java string reference is released whether or not the write
					// succeeded.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='UUID_SERVICE']"
		[Register ("UUID_SERVICE")]
		public string UuidService {
			get {
				// Reads the UUID_SERVICE string held on this Java object.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("UUID_SERVICE.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A null value is carried across as Java null.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Writes the field directly. No Java setter runs, so any logic a Java method
					// would apply on change is skipped.
					_members.InstanceFields.SetValue ("UUID_SERVICE.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					// Releases the temporary Java string.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='UUID_WRITE']"
		[Register ("UUID_WRITE")]
		public string UuidWrite {
			get {
				// Reads the UUID_WRITE string held on this Java object.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("UUID_WRITE.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Creates the Java copy of value, or a null reference when value is null.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					// Direct field write on this instance.
					_members.InstanceFields.SetValue ("UUID_WRITE.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					// Local reference cleanup on every path.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/field[@name='wrtieready']"
		[Register ("wrtieready")]
		public bool Wrtieready {
			get {
				// The key keeps the Java field's spelling, wrtieready, exactly. A change in
				// spelling on either side breaks the lookup at run time, not at compile time.
				return _members.InstanceFields.GetBooleanValue ("wrtieready.Z", this);
			}
			set {
				// Writes the Java boolean field directly on this object.
				_members.InstanceFields.SetValue ("wrtieready.Z", this, value);
			}
		}

		/// <summary>
		/// Cached marshalling delegate for Java calls to getBLEModuleHwVersion. It is created on
		/// first request and then reused.
		/// </summary>
		static Delegate cb_getBLEModuleHwVersion;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this handler through the name given as the third argument of the
		/// getter's Register attribute. It registers the returned delegate as the native
		/// implementation when a C# subclass overrides BLEModuleHwVersion. Renaming the method
		/// without updating that string breaks the link.
		/// </summary>
		static Delegate GetGetBLEModuleHwVersionHandler ()
		{
			// _JniMarshal_PP_L takes two pointers (JNI env, this) and returns an object reference.
			// CreateDelegate wraps n_GetBLEModuleHwVersion so managed exceptions are handled at
			// the JNI boundary instead of unwinding through native frames.
			if (cb_getBLEModuleHwVersion == null)
				cb_getBLEModuleHwVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBLEModuleHwVersion);
			return cb_getBLEModuleHwVersion;
		}

		/// <summary>
		/// Entry point for calls arriving from Java. native__this identifies the Java object whose
		/// managed wrapper should answer.
		/// </summary>
		static IntPtr n_GetBLEModuleHwVersion (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the reference belongs to the JNI caller's frame. GetObject finds or
			// creates the wrapper without taking ownership of it.
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the managed virtual property, so an override in a C# subclass supplies the
			// value. The result goes back as a new Java String local reference, which the JNI
			// caller then owns.
			return JNIEnv.NewString (__this.BLEModuleHwVersion);
		}
#pragma warning restore 0169

		public virtual unsafe string BLEModuleHwVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getBLEModuleHwVersion' and count(parameter)=0]"
			[Register ("getBLEModuleHwVersion", "()Ljava/lang/String;", "GetGetBLEModuleHwVersionHandler")]
			get {
				const string __id = "getBLEModuleHwVersion.()Ljava/lang/String;";
				// InvokeVirtualObjectMethod makes the Java call, with the threshold logic deciding
				// whether it is virtual or non-virtual. The returned local reference is turned
				// into a managed string and released in one step.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getBLEModuleSwVersion. It is separate from the hardware-version one
		/// because each Java method needs its own native registration.
		/// </summary>
		static Delegate cb_getBLEModuleSwVersion;
#pragma warning disable 0169
		/// <summary>
		/// Located by name from the Register attribute on the BLEModuleSwVersion getter.
		/// </summary>
		static Delegate GetGetBLEModuleSwVersionHandler ()
		{
			if (cb_getBLEModuleSwVersion == null)
				cb_getBLEModuleSwVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBLEModuleSwVersion);
			return cb_getBLEModuleSwVersion;
		}

		/// <summary>
		/// Resolves the managed wrapper for the Java object and asks it for the software version
		/// string.
		/// </summary>
		static IntPtr n_GetBLEModuleSwVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null result from the property becomes a Java null reference.
			return JNIEnv.NewString (__this.BLEModuleSwVersion);
		}
#pragma warning restore 0169

		public virtual unsafe string BLEModuleSwVersion {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getBLEModuleSwVersion' and count(parameter)=0]"
			[Register ("getBLEModuleSwVersion", "()Ljava/lang/String;", "GetGetBLEModuleSwVersionHandler")]
			get {
				const string __id = "getBLEModuleSwVersion.()Ljava/lang/String;";
				// The JNI signature ()Ljava/lang/String; means no arguments and a String result. A
				// null Java result becomes a null C# string.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the Java getBatteryChargeCycle callback.
		/// </summary>
		static Delegate cb_getBatteryChargeCycle;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the BatteryChargeCycle getter's Register attribute.
		/// </summary>
		static Delegate GetGetBatteryChargeCycleHandler ()
		{
			if (cb_getBatteryChargeCycle == null)
				cb_getBatteryChargeCycle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBatteryChargeCycle);
			return cb_getBatteryChargeCycle;
		}

		/// <summary>
		/// Java-to-managed bridge for getBatteryChargeCycle.
		/// </summary>
		static IntPtr n_GetBatteryChargeCycle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed property's string is copied into a Java String for the caller.
			return JNIEnv.NewString (__this.BatteryChargeCycle);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java method returns a String, not a number. Callers that need a count must parse it
		/// and handle null or non-numeric text.
		/// </summary>
		public virtual unsafe string BatteryChargeCycle {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getBatteryChargeCycle' and count(parameter)=0]"
			[Register ("getBatteryChargeCycle", "()Ljava/lang/String;", "GetGetBatteryChargeCycleHandler")]
			get {
				const string __id = "getBatteryChargeCycle.()Ljava/lang/String;";
				// No arguments are sent, so null is passed as the argument pointer.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getBatteryLevel.
		/// </summary>
		static Delegate cb_getBatteryLevel;
#pragma warning disable 0169
		/// <summary>
		/// Handler looked up by the runtime when a subclass overrides BatteryLevel.
		/// </summary>
		static Delegate GetGetBatteryLevelHandler ()
		{
			if (cb_getBatteryLevel == null)
				cb_getBatteryLevel = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBatteryLevel);
			return cb_getBatteryLevel;
		}

		/// <summary>
		/// Called by Java when Java code calls getBatteryLevel on an instance that has a C#
		/// override.
		/// </summary>
		static IntPtr n_GetBatteryLevel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed string into a Java local reference for the return.
			return JNIEnv.NewString (__this.BatteryLevel);
		}
#pragma warning restore 0169

		/// <summary>
		/// The result is text (signature ()Ljava/lang/String;). Any numeric use needs parsing on
		/// the caller's side.
		/// </summary>
		public virtual unsafe string BatteryLevel {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getBatteryLevel' and count(parameter)=0]"
			[Register ("getBatteryLevel", "()Ljava/lang/String;", "GetGetBatteryLevelHandler")]
			get {
				const string __id = "getBatteryLevel.()Ljava/lang/String;";
				// Each access is a new JNI call. Nothing is cached, so two reads may differ if the
				// Java value changed between them.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for getBatteryTemperature.
		/// </summary>
		static Delegate cb_getBatteryTemperature;
#pragma warning disable 0169
		/// <summary>
		/// Created lazily on the first registration request for this method.
		/// </summary>
		static Delegate GetGetBatteryTemperatureHandler ()
		{
			if (cb_getBatteryTemperature == null)
				cb_getBatteryTemperature = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetBatteryTemperature);
			return cb_getBatteryTemperature;
		}

		/// <summary>
		/// Java-side entry that forwards to the managed BatteryTemperature property.
		/// </summary>
		static IntPtr n_GetBatteryTemperature (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The returned string crosses back as a new Java String reference.
			return JNIEnv.NewString (__this.BatteryTemperature);
		}
#pragma warning restore 0169

		/// <summary>
		/// Returned as text. Units and format are whatever the Java method produces.
		/// </summary>
		public virtual unsafe string BatteryTemperature {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getBatteryTemperature' and count(parameter)=0]"
			[Register ("getBatteryTemperature", "()Ljava/lang/String;", "GetGetBatteryTemperatureHandler")]
			get {
				const string __id = "getBatteryTemperature.()Ljava/lang/String;";
				// Fresh JNI round trip on each read.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for GetConnectAddr. The Java method name here starts with an uppercase G,
		/// unlike the other getters.
		/// </summary>
		static Delegate cb_GetConnectAddr;
#pragma warning disable 0169
		/// <summary>
		/// The name must match the connector string on the ConnectAddr getter.
		/// </summary>
		static Delegate GetGetConnectAddrHandler ()
		{
			if (cb_GetConnectAddr == null)
				cb_GetConnectAddr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetConnectAddr);
			return cb_GetConnectAddr;
		}

		/// <summary>
		/// Forwards Java calls of GetConnectAddr to the managed ConnectAddr property.
		/// </summary>
		static IntPtr n_GetConnectAddr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed string into a new Java String for the caller.
			return JNIEnv.NewString (__this.ConnectAddr);
		}
#pragma warning restore 0169

		/// <summary>
		/// Exposed as a read-only C# property because the Java method takes no arguments and
		/// returns a value.
		/// </summary>
		public virtual unsafe string ConnectAddr {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='GetConnectAddr' and count(parameter)=0]"
			[Register ("GetConnectAddr", "()Ljava/lang/String;", "GetGetConnectAddrHandler")]
			get {
				const string __id = "GetConnectAddr.()Ljava/lang/String;";
				// The key keeps the Java casing "GetConnectAddr". JNI lookups are case-sensitive.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate cache for the getter half of CurrentMode.
		/// </summary>
		static Delegate cb_getCurrentMode;
#pragma warning disable 0169
		static Delegate GetGetCurrentModeHandler ()
		{
			if (cb_getCurrentMode == null)
				cb_getCurrentMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetCurrentMode);
			return cb_getCurrentMode;
		}

		/// <summary>
		/// Returns the managed property's int straight to Java. No conversion is needed for
		/// primitive ints.
		/// </summary>
		static int n_GetCurrentMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CurrentMode;
		}
#pragma warning restore 0169

		/// <summary>
		/// The setter has its own delegate cache because setCurrentMode is a separate Java method
		/// with signature (I)V.
		/// </summary>
		static Delegate cb_setCurrentMode_I;
#pragma warning disable 0169
		static Delegate GetSetCurrentMode_IHandler ()
		{
			// _JniMarshal_PPI_V takes env, this and one int, and returns void.
			if (cb_setCurrentMode_I == null)
				cb_setCurrentMode_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCurrentMode_I);
			return cb_setCurrentMode_I;
		}

		/// <summary>
		/// Lets Java calls of setCurrentMode reach a C# override of the CurrentMode setter.
		/// </summary>
		static void n_SetCurrentMode_I (IntPtr jnienv, IntPtr native__this, int mode)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// mode arrives as a plain int and is assigned without any range check.
			__this.CurrentMode = mode;
		}
#pragma warning restore 0169

		/// <summary>
		/// One C# property maps to two Java methods. Overriding only the getter or only the setter
		/// in a subclass affects only that direction.
		/// </summary>
		public virtual unsafe int CurrentMode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getCurrentMode' and count(parameter)=0]"
			[Register ("getCurrentMode", "()I", "GetGetCurrentModeHandler")]
			get {
				const string __id = "getCurrentMode.()I";
				// Reads the mode through the Java getter, so any logic inside getCurrentMode runs,
				// unlike the direct field reads above.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// The setter carries its own Register attribute and connector, so Java binds
			// getCurrentMode and setCurrentMode independently.
			[Register ("setCurrentMode", "(I)V", "GetSetCurrentMode_IHandler")]
			set {
				const string __id = "setCurrentMode.(I)V";
				// One argument slot holding the new mode.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// The value is sent as a Java int. Example: setting CurrentMode = 3 calls
				// setCurrentMode(3) on the Java object.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for getExpandCMDState, which returns a Java boolean (Z).
		/// </summary>
		static Delegate cb_getExpandCMDState;
#pragma warning disable 0169
		static Delegate GetGetExpandCMDStateHandler ()
		{
			// _JniMarshal_PP_Z is the env-and-this shape returning a JNI boolean.
			if (cb_getExpandCMDState == null)
				cb_getExpandCMDState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_GetExpandCMDState);
			return cb_getExpandCMDState;
		}

		/// <summary>
		/// Forwards Java's getter call to the managed ExpandCMDState property.
		/// </summary>
		static bool n_GetExpandCMDState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ExpandCMDState;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the setter half, setExpandCMDState(Z)V.
		/// </summary>
		static Delegate cb_setExpandCMDState_Z;
#pragma warning disable 0169
		static Delegate GetSetExpandCMDState_ZHandler ()
		{
			// Shape: env, this, one boolean, void return.
			if (cb_setExpandCMDState_Z == null)
				cb_setExpandCMDState_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetExpandCMDState_Z);
			return cb_setExpandCMDState_Z;
		}

		/// <summary>
		/// Bridges Java calls of setExpandCMDState into the managed setter.
		/// </summary>
		static void n_SetExpandCMDState_Z (IntPtr jnienv, IntPtr native__this, bool state)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ExpandCMDState = state;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read and write each go through a Java method call, not a field access.
		/// </summary>
		public virtual unsafe bool ExpandCMDState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getExpandCMDState' and count(parameter)=0]"
			[Register ("getExpandCMDState", "()Z", "GetGetExpandCMDStateHandler")]
			get {
				const string __id = "getExpandCMDState.()Z";
				// Boolean result from the Java getter, returned unchanged.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
			// Bound separately from the getter, so each half can be overridden independently.
			[Register ("setExpandCMDState", "(Z)V", "GetSetExpandCMDState_ZHandler")]
			set {
				const string __id = "setExpandCMDState.(Z)V";
				// A single slot for the boolean.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// Calls setExpandCMDState on the Java object with the new flag.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		/// <summary>
		/// Delegate cache for getRemoveType.
		/// </summary>
		static Delegate cb_getRemoveType;
#pragma warning disable 0169
		static Delegate GetGetRemoveTypeHandler ()
		{
			// Int-returning shape matching ()I.
			if (cb_getRemoveType == null)
				cb_getRemoveType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetRemoveType);
			return cb_getRemoveType;
		}

		/// <summary>
		/// Forwards Java calls to the managed RemoveType getter.
		/// </summary>
		static int n_GetRemoveType (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.RemoveType;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only: the Java side exposes only a getter, so there is no setter to bind.
		/// </summary>
		public virtual unsafe int RemoveType {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getRemoveType' and count(parameter)=0]"
			[Register ("getRemoveType", "()I", "GetGetRemoveTypeHandler")]
			get {
				const string __id = "getRemoveType.()I";
				// The int is returned as Java produced it. Its meaning is defined by the Java
				// code.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Delegate cache for getState.
		/// </summary>
		static Delegate cb_getState;
#pragma warning disable 0169
		static Delegate GetGetStateHandler ()
		{
			// Int-returning shape, matching ()I.
			if (cb_getState == null)
				cb_getState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetState);
			return cb_getState;
		}

		/// <summary>
		/// Forwards Java calls to the managed State getter.
		/// </summary>
		static int n_GetState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.State;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only int from Java's getState. It is a separate method from ConnectState, and the
		/// two need not return the same value.
		/// </summary>
		public virtual unsafe int State {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getState' and count(parameter)=0]"
			[Register ("getState", "()I", "GetGetStateHandler")]
			get {
				const string __id = "getState.()I";
				// Each read calls the Java method again. Nothing is cached here.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
		}

		/// <summary>
		/// Delegate cache for CancleMatch(String), which returns a boolean.
		/// </summary>
		static Delegate cb_CancleMatch_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetCancleMatch_Ljava_lang_String_Handler ()
		{
			// _JniMarshal_PPL_Z takes env, this and one object reference (the String), and returns
			// a boolean.
			if (cb_CancleMatch_Ljava_lang_String_ == null)
				cb_CancleMatch_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_CancleMatch_Ljava_lang_String_);
			return cb_CancleMatch_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for CancleMatch.
		/// </summary>
		static bool n_CancleMatch_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_address)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer copies the Java string but does not delete
			// native_address, because that reference belongs to the Java caller's frame.
			string address = JNIEnv.GetString (native_address, JniHandleOwnership.DoNotTransfer);
			// Calls the managed method, so a C# override decides the result.
			bool __ret = __this.CancleMatch (address);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='CancleMatch' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("CancleMatch", "(Ljava/lang/String;)Z", "GetCancleMatch_Ljava_lang_String_Handler")]
		public virtual unsafe bool CancleMatch (string address)
		{
			// The key selects the overload taking one java.lang.String and returning boolean.
			const string __id = "CancleMatch.(Ljava/lang/String;)Z";
			// Creates a Java copy of address as a local reference. A null address becomes Java
			// null.
			IntPtr native_address = JNIEnv.NewString (address);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The Java string reference goes into the single argument slot.
				__args [0] = new JniArgumentValue (native_address);
				// Boolean result from the Java method.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Deletes the temporary string on both the return and the exception path.
				JNIEnv.DeleteLocalRef (native_address);
			}
		}

		/// <summary>
		/// Delegate cache for Comm_Clear.
		/// </summary>
		static Delegate cb_Comm_Clear;
#pragma warning disable 0169
		static Delegate GetComm_ClearHandler ()
		{
			// _JniMarshal_PP_V: env and this only, void return.
			if (cb_Comm_Clear == null)
				cb_Comm_Clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Comm_Clear);
			return cb_Comm_Clear;
		}

		/// <summary>
		/// Lets Java calls of Comm_Clear reach a C# override.
		/// </summary>
		static void n_Comm_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_Clear ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_Clear' and count(parameter)=0]"
		[Register ("Comm_Clear", "()V", "GetComm_ClearHandler")]
		public virtual unsafe void Comm_Clear ()
		{
			const string __id = "Comm_Clear.()V";
			// No arguments and no result. Only exceptions thrown by the Java method come back to
			// the caller.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for Comm_Close.
		/// </summary>
		static Delegate cb_Comm_Close;
#pragma warning disable 0169
		static Delegate GetComm_CloseHandler ()
		{
			// Same no-argument void shape as Comm_Clear, but a separate delegate because it is
			// registered for a different Java method.
			if (cb_Comm_Close == null)
				cb_Comm_Close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Comm_Close);
			return cb_Comm_Close;
		}

		/// <summary>
		/// Bridges Java's Comm_Close to the managed override.
		/// </summary>
		static void n_Comm_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_Close ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_Close' and count(parameter)=0]"
		[Register ("Comm_Close", "()V", "GetComm_CloseHandler")]
		public virtual unsafe void Comm_Close ()
		{
			const string __id = "Comm_Close.()V";
			// Invokes the Java Comm_Close on this object. No managed state is touched here.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for Comm_EventObject, which returns java.lang.Object.
		/// </summary>
		static Delegate cb_Comm_EventObject;
#pragma warning disable 0169
		static Delegate GetComm_EventObjectHandler ()
		{
			// Object-returning, no-argument shape.
			if (cb_Comm_EventObject == null)
				cb_Comm_EventObject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_EventObject);
			return cb_Comm_EventObject;
		}

		/// <summary>
		/// Forwards Java calls to the managed Comm_EventObject.
		/// </summary>
		static IntPtr n_Comm_EventObject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle returns the managed result's Java handle as a new local reference,
			// or a null reference when the result is null.
			return JNIEnv.ToLocalJniHandle (__this.Comm_EventObject ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_EventObject' and count(parameter)=0]"
		[Register ("Comm_EventObject", "()Ljava/lang/Object;", "GetComm_EventObjectHandler")]
		public virtual unsafe global::Java.Lang.Object Comm_EventObject ()
		{
			const string __id = "Comm_EventObject.()Ljava/lang/Object;";
			// Result is a local reference to an arbitrary Java object.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetObject reuses an existing wrapper for that Java object if one is registered, or
			// creates one. It takes over the local reference. Callers get a plain Java.Lang.Object
			// and need JavaCast to reach a more specific Java type.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for Comm_GetAddr.
		/// </summary>
		static Delegate cb_Comm_GetAddr;
#pragma warning disable 0169
		static Delegate GetComm_GetAddrHandler ()
		{
			// String-returning, no-argument shape.
			if (cb_Comm_GetAddr == null)
				cb_Comm_GetAddr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_GetAddr);
			return cb_Comm_GetAddr;
		}

		/// <summary>
		/// Bridges Java's Comm_GetAddr to the managed method.
		/// </summary>
		static IntPtr n_Comm_GetAddr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string is copied into a new Java String for the return.
			return JNIEnv.NewString (__this.Comm_GetAddr ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_GetAddr' and count(parameter)=0]"
		[Register ("Comm_GetAddr", "()Ljava/lang/String;", "GetComm_GetAddrHandler")]
		public virtual unsafe string Comm_GetAddr ()
		{
			const string __id = "Comm_GetAddr.()Ljava/lang/String;";
			// Converts and releases the returned local reference in one call. Java null becomes C#
			// null.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for Comm_GetBaudRate.
		/// </summary>
		static Delegate cb_Comm_GetBaudRate;
#pragma warning disable 0169
		static Delegate GetComm_GetBaudRateHandler ()
		{
			// Int-returning, no-argument shape.
			if (cb_Comm_GetBaudRate == null)
				cb_Comm_GetBaudRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Comm_GetBaudRate);
			return cb_Comm_GetBaudRate;
		}

		/// <summary>
		/// Forwards Java's call to the managed Comm_GetBaudRate.
		/// </summary>
		static int n_Comm_GetBaudRate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_GetBaudRate ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_GetBaudRate' and count(parameter)=0]"
		[Register ("Comm_GetBaudRate", "()I", "GetComm_GetBaudRateHandler")]
		public virtual unsafe int Comm_GetBaudRate ()
		{
			const string __id = "Comm_GetBaudRate.()I";
			// Returns the Java int unchanged.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for Comm_GetParam(String), which returns Object.
		/// </summary>
		static Delegate cb_Comm_GetParam_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetComm_GetParam_Ljava_lang_String_Handler ()
		{
			// _JniMarshal_PPL_L: one object argument, object result.
			if (cb_Comm_GetParam_Ljava_lang_String_ == null)
				cb_Comm_GetParam_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Comm_GetParam_Ljava_lang_String_);
			return cb_Comm_GetParam_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for the keyed parameter lookup.
		/// </summary>
		static IntPtr n_Comm_GetParam_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the key without taking ownership of the caller's reference.
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object __ret = __this.Comm_GetParam (key);
			// Returns the managed result's handle as a new local reference for Java.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_GetParam' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("Comm_GetParam", "(Ljava/lang/String;)Ljava/lang/Object;", "GetComm_GetParam_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object Comm_GetParam (string key)
		{
			// Overload taking a java.lang.String key and returning java.lang.Object.
			const string __id = "Comm_GetParam.(Ljava/lang/String;)Ljava/lang/Object;";
			// Local Java copy of key. A null key becomes Java null.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// Object result as a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wrapped as Java.Lang.Object, taking over the local reference. Use JavaCast to
				// get a concrete type.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Releases the key string whether the call returned or threw.
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		/// <summary>
		/// Delegate cache for Comm_Open.
		/// </summary>
		static Delegate cb_Comm_Open;
#pragma warning disable 0169
		static Delegate GetComm_OpenHandler ()
		{
			// Boolean-returning, no-argument shape.
			if (cb_Comm_Open == null)
				cb_Comm_Open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Comm_Open);
			return cb_Comm_Open;
		}

		/// <summary>
		/// Forwards Java calls of Comm_Open to the managed override.
		/// </summary>
		static bool n_Comm_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Comm_Open ();
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_Open' and count(parameter)=0]"
		[Register ("Comm_Open", "()Z", "GetComm_OpenHandler")]
		public virtual unsafe bool Comm_Open ()
		{
			const string __id = "Comm_Open.()Z";
			// Returns the Java boolean from Comm_Open unchanged.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for Comm_Read([BII)I.
		/// </summary>
		static Delegate cb_Comm_Read_arrayBII;
#pragma warning disable 0169
		static Delegate GetComm_Read_arrayBIIHandler ()
		{
			// _JniMarshal_PPLII_I: env, this, the array reference, two ints, int result.
			if (cb_Comm_Read_arrayBII == null)
				cb_Comm_Read_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_Comm_Read_arrayBII);
			return cb_Comm_Read_arrayBII;
		}

		/// <summary>
		/// Java-to-managed bridge for reads into a caller-supplied Java byte array.
		/// </summary>
		static int n_Comm_Read_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_messageSpace, int offset, int length)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java array into a new managed byte[], so the C# override works
			// on a copy.
			byte[] messageSpace = (byte[]) JNIEnv.GetArray (native_messageSpace, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The override may fill messageSpace. offset and length are passed on unchanged.
			int __ret = __this.Comm_Read (messageSpace, offset, length);
			// A null Java array gives a null managed array, and nothing is copied back. Otherwise
			// the copy-back is what makes the override's writes visible to the Java caller.
			if (messageSpace != null)
				JNIEnv.CopyArray (messageSpace, native_messageSpace);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_Read' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("Comm_Read", "([BII)I", "GetComm_Read_arrayBIIHandler")]
		public virtual unsafe int Comm_Read (byte[] messageSpace, int offset, int length)
		{
			// Key for the overload taking a byte[] and two ints and returning int.
			const string __id = "Comm_Read.([BII)I";
			// NewArray copies the whole managed buffer into a new Java byte[] of the same length,
			// not just the offset..offset+length window. A 4096-byte buffer costs 4096 bytes
			// copied each way per call.
			IntPtr native_messageSpace = JNIEnv.NewArray (messageSpace);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_messageSpace);
				// offset and length are passed through unchanged. The Java side applies them to
				// its copy, whose length equals messageSpace.Length.
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				// The int result is returned as Java produced it.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// The copy-back runs in finally, so even when Java throws, its array contents
				// overwrite messageSpace. Example: a 64-byte buffer with offset 8 and length 16.
				// Java may fill bytes 8 to 23 of its copy, and all 64 bytes are copied back; bytes
				// Java left alone keep the values they had going in.
				if (messageSpace != null) {
					JNIEnv.CopyArray (native_messageSpace, messageSpace);
					JNIEnv.DeleteLocalRef (native_messageSpace);
				}
				// Keeps the managed array reachable until both copies are finished.
				GC.KeepAlive (messageSpace);
			}
		}

		/// <summary>
		/// Delegate cache for Comm_ResetStatistics.
		/// </summary>
		static Delegate cb_Comm_ResetStatistics;
#pragma warning disable 0169
		static Delegate GetComm_ResetStatisticsHandler ()
		{
			// Int-returning, no-argument shape.
			if (cb_Comm_ResetStatistics == null)
				cb_Comm_ResetStatistics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Comm_ResetStatistics);
			return cb_Comm_ResetStatistics;
		}

		/// <summary>
		/// Forwards Java calls to the managed Comm_ResetStatistics.
		/// </summary>
		static int n_Comm_ResetStatistics (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_ResetStatistics ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_ResetStatistics' and count(parameter)=0]"
		[Register ("Comm_ResetStatistics", "()I", "GetComm_ResetStatisticsHandler")]
		public virtual unsafe int Comm_ResetStatistics ()
		{
			const string __id = "Comm_ResetStatistics.()I";
			// Returns the Java method's int result unchanged.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for Comm_SetAddr(Object), which returns a boolean.
		/// </summary>
		static Delegate cb_Comm_SetAddr_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetComm_SetAddr_Ljava_lang_Object_Handler ()
		{
			// One object argument, boolean result.
			if (cb_Comm_SetAddr_Ljava_lang_Object_ == null)
				cb_Comm_SetAddr_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Comm_SetAddr_Ljava_lang_Object_);
			return cb_Comm_SetAddr_Ljava_lang_Object_;
		}

		/// <summary>
		/// Java-to-managed bridge for setting an address object.
		/// </summary>
		static bool n_Comm_SetAddr_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps whatever Java object was passed. The override receives it as Java.Lang.Object.
			global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			// The override's boolean goes back to Java unchanged.
			bool __ret = __this.Comm_SetAddr (obj);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_SetAddr' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("Comm_SetAddr", "(Ljava/lang/Object;)Z", "GetComm_SetAddr_Ljava_lang_Object_Handler")]
		public virtual unsafe bool Comm_SetAddr (global::Java.Lang.Object obj)
		{
			// Accepts any Java object. The concrete type the Java method expects is not checked
			// here.
			const string __id = "Comm_SetAddr.(Ljava/lang/Object;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// obj is passed by handle, not copied. A null obj becomes Java null.
				__args [0] = new JniArgumentValue (obj == null ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				// Boolean result from the Java method.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps obj alive until the JNI call has returned.
				GC.KeepAlive (obj);
			}
		}

		/// <summary>
		/// Delegate cache for Comm_SetBaudRate(I)V.
		/// </summary>
		static Delegate cb_Comm_SetBaudRate_I;
#pragma warning disable 0169
		static Delegate GetComm_SetBaudRate_IHandler ()
		{
			// One int argument, void return.
			if (cb_Comm_SetBaudRate_I == null)
				cb_Comm_SetBaudRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetBaudRate_I);
			return cb_Comm_SetBaudRate_I;
		}

		/// <summary>
		/// Bridges Java calls into the managed Comm_SetBaudRate.
		/// </summary>
		static void n_Comm_SetBaudRate_I (IntPtr jnienv, IntPtr native__this, int baud)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The baud value is passed on unchanged.
			__this.Comm_SetBaudRate (baud);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_SetBaudRate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("Comm_SetBaudRate", "(I)V", "GetComm_SetBaudRate_IHandler")]
		public virtual unsafe void Comm_SetBaudRate (int baud)
		{
			const string __id = "Comm_SetBaudRate.(I)V";
			// One slot for the rate.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (baud);
			// No range check is made here. Example: Comm_SetBaudRate(9600) calls the Java method
			// with 9600 as given.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for Comm_SetParam(String, Object), which returns a boolean.
		/// </summary>
		static Delegate cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetComm_SetParam_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			// _JniMarshal_PPLL_Z: two object arguments, boolean result.
			if (cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_);
			return cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;
		}

		/// <summary>
		/// Java-to-managed bridge for keyed parameter writes.
		/// </summary>
		static bool n_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_obj)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the key, leaving the caller's reference alone.
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			// Wraps the value object without taking ownership.
			global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Comm_SetParam (key, obj);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_SetParam' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[Register ("Comm_SetParam", "(Ljava/lang/String;Ljava/lang/Object;)Z", "GetComm_SetParam_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public virtual unsafe bool Comm_SetParam (string key, global::Java.Lang.Object obj)
		{
			// Key for the (String, Object) overload returning boolean.
			const string __id = "Comm_SetParam.(Ljava/lang/String;Ljava/lang/Object;)Z";
			// Java copy of key. It is released in finally.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// The value object is passed by handle. null becomes Java null.
				__args [1] = new JniArgumentValue (obj == null ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Only the key string was created here, so it is the only reference deleted. obj's
				// reference stays owned by its wrapper.
				JNIEnv.DeleteLocalRef (native_key);
				// Keeps obj alive for the duration of the call.
				GC.KeepAlive (obj);
			}
		}

		/// <summary>
		/// Delegate cache for Comm_SetReadTimeout(I)V.
		/// </summary>
		static Delegate cb_Comm_SetReadTimeout_I;
#pragma warning disable 0169
		static Delegate GetComm_SetReadTimeout_IHandler ()
		{
			// One int argument, void return.
			if (cb_Comm_SetReadTimeout_I == null)
				cb_Comm_SetReadTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetReadTimeout_I);
			return cb_Comm_SetReadTimeout_I;
		}

		/// <summary>
		/// Forwards Java's call to the managed override.
		/// </summary>
		static void n_Comm_SetReadTimeout_I (IntPtr jnienv, IntPtr native__this, int millseconds)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// millseconds is passed on unchanged.
			__this.Comm_SetReadTimeout (millseconds);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_SetReadTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("Comm_SetReadTimeout", "(I)V", "GetComm_SetReadTimeout_IHandler")]
		public virtual unsafe void Comm_SetReadTimeout (int millseconds)
		{
			const string __id = "Comm_SetReadTimeout.(I)V";
			// One int slot.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (millseconds);
			// Zero or negative values are sent as given. Whatever the Java method does with them
			// applies.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for Comm_SetWriteTimeout(I)V, kept separate from the read timeout.
		/// </summary>
		static Delegate cb_Comm_SetWriteTimeout_I;
#pragma warning disable 0169
		static Delegate GetComm_SetWriteTimeout_IHandler ()
		{
			// Same shape as the read-timeout handler.
			if (cb_Comm_SetWriteTimeout_I == null)
				cb_Comm_SetWriteTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetWriteTimeout_I);
			return cb_Comm_SetWriteTimeout_I;
		}

		/// <summary>
		/// Bridges Java calls to the managed write-timeout setter.
		/// </summary>
		static void n_Comm_SetWriteTimeout_I (IntPtr jnienv, IntPtr native__this, int millseconds)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes the value through unchanged.
			__this.Comm_SetWriteTimeout (millseconds);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_SetWriteTimeout' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("Comm_SetWriteTimeout", "(I)V", "GetComm_SetWriteTimeout_IHandler")]
		public virtual unsafe void Comm_SetWriteTimeout (int millseconds)
		{
			const string __id = "Comm_SetWriteTimeout.(I)V";
			// One int slot.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (millseconds);
			// Sent to Java without validation.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for Comm_Write([BII)I.
		/// </summary>
		static Delegate cb_Comm_Write_arrayBII;
#pragma warning disable 0169
		static Delegate GetComm_Write_arrayBIIHandler ()
		{
			// Same marshal shape as Comm_Read: array, two ints, int result.
			if (cb_Comm_Write_arrayBII == null)
				cb_Comm_Write_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_Comm_Write_arrayBII);
			return cb_Comm_Write_arrayBII;
		}

		/// <summary>
		/// Java-to-managed bridge for writes from a Java byte array.
		/// </summary>
		static int n_Comm_Write_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_message, int offset, int length)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java bytes into a managed array for the override.
			byte[] message = (byte[]) JNIEnv.GetArray (native_message, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.Comm_Write (message, offset, length);
			// Copies the managed array back even for a write, so any change the override makes to
			// message is visible to the Java caller.
			if (message != null)
				JNIEnv.CopyArray (message, native_message);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Comm_Write' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("Comm_Write", "([BII)I", "GetComm_Write_arrayBIIHandler")]
		public virtual unsafe int Comm_Write (byte[] message, int offset, int length)
		{
			// Key for the byte[], int, int overload returning int.
			const string __id = "Comm_Write.([BII)I";
			// The whole message array is copied into a new Java array, whatever offset and length
			// select.
			IntPtr native_message = JNIEnv.NewArray (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_message);
				// offset and length index into the Java copy, which has the same length as
				// message.
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				// Int result as Java returns it.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Copies the Java array back into message after the call, so a Java implementation
				// that modifies the array also changes the caller's buffer.
				if (message != null) {
					JNIEnv.CopyArray (native_message, message);
					JNIEnv.DeleteLocalRef (native_message);
				}
				// Keeps message reachable until the copy-back has finished.
				GC.KeepAlive (message);
			}
		}

		/// <summary>
		/// Delegate cache for Connect(String, int), which returns an int.
		/// </summary>
		static Delegate cb_Connect_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetConnect_Ljava_lang_String_IHandler ()
		{
			// _JniMarshal_PPLI_I: one object argument, one int argument, int result.
			if (cb_Connect_Ljava_lang_String_I == null)
				cb_Connect_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_I) n_Connect_Ljava_lang_String_I);
			return cb_Connect_Ljava_lang_String_I;
		}

		/// <summary>
		/// Java-to-managed bridge for Connect.
		/// </summary>
		static int n_Connect_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_address, int bluetype)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the address string without taking ownership.
			string address = JNIEnv.GetString (native_address, JniHandleOwnership.DoNotTransfer);
			// Calls the managed override with the address and bluetype.
			int __ret = __this.Connect (address, bluetype);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Connect' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("Connect", "(Ljava/lang/String;I)I", "GetConnect_Ljava_lang_String_IHandler")]
		public virtual unsafe int Connect (string address, int bluetype)
		{
			// Key for the (String, int) overload returning int.
			const string __id = "Connect.(Ljava/lang/String;I)I";
			// Java copy of address. A null address becomes Java null.
			IntPtr native_address = JNIEnv.NewString (address);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_address);
				// bluetype is passed as a plain Java int. Which values are accepted is decided by
				// the Java method.
				__args [1] = new JniArgumentValue (bluetype);
				// The int result is returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Frees the temporary address string on every path.
				JNIEnv.DeleteLocalRef (native_address);
			}
		}

		/// <summary>
		/// Delegate cache for ConnectState.
		/// </summary>
		static Delegate cb_ConnectState;
#pragma warning disable 0169
		static Delegate GetConnectStateHandler ()
		{
			// Int-returning, no-argument shape.
			if (cb_ConnectState == null)
				cb_ConnectState = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ConnectState);
			return cb_ConnectState;
		}

		/// <summary>
		/// Forwards Java calls to the managed ConnectState.
		/// </summary>
		static int n_ConnectState (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConnectState ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='ConnectState' and count(parameter)=0]"
		[Register ("ConnectState", "()I", "GetConnectStateHandler")]
		public virtual unsafe int ConnectState ()
		{
			const string __id = "ConnectState.()I";
			// Returns the Java int unchanged. The Connected, Connecting and Disconnected constants
			// only help interpret it if Java uses the same numbers.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for DisConnect.
		/// </summary>
		static Delegate cb_DisConnect;
#pragma warning disable 0169
		static Delegate GetDisConnectHandler ()
		{
			// Int-returning, no-argument shape.
			if (cb_DisConnect == null)
				cb_DisConnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DisConnect);
			return cb_DisConnect;
		}

		/// <summary>
		/// Bridges Java calls to the managed DisConnect.
		/// </summary>
		static int n_DisConnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DisConnect ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='DisConnect' and count(parameter)=0]"
		[Register ("DisConnect", "()I", "GetDisConnectHandler")]
		public virtual unsafe int DisConnect ()
		{
			const string __id = "DisConnect.()I";
			// Returns the Java method's int.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for FindServices(I), which returns java.util.List.
		/// </summary>
		static Delegate cb_FindServices_I;
#pragma warning disable 0169
		static Delegate GetFindServices_IHandler ()
		{
			// _JniMarshal_PPI_L: one int argument, object result.
			if (cb_FindServices_I == null)
				cb_FindServices_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_FindServices_I);
			return cb_FindServices_I;
		}

		/// <summary>
		/// Java-to-managed bridge that returns a list of BLEServices.
		/// </summary>
		static IntPtr n_FindServices_I (IntPtr jnienv, IntPtr native__this, int millsecond)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the override's IList into a Java List local reference for the caller.
			return global::Android.Runtime.JavaList<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEServices>.ToLocalJniHandle (__this.FindServices (millsecond));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='FindServices' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("FindServices", "(I)Ljava/util/List;", "GetFindServices_IHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEServices> FindServices (int millsecond)
		{
			const string __id = "FindServices.(I)Ljava/util/List;";
			// One int slot for millsecond.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (millsecond);
			// Object result holding a java.util.List.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// JavaList wraps the returned Java list and takes over the local reference, so the C#
			// list and the Java list are one object.
			return global::Android.Runtime.JavaList<global::Com.Welverex.Api.Cls.BlueTooth4_C.BLEServices>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for GetUUID(String), which returns java.util.UUID.
		/// </summary>
		static Delegate cb_GetUUID_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetUUID_Ljava_lang_String_Handler ()
		{
			// One object argument, object result.
			if (cb_GetUUID_Ljava_lang_String_ == null)
				cb_GetUUID_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetUUID_Ljava_lang_String_);
			return cb_GetUUID_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for GetUUID.
		/// </summary>
		static IntPtr n_GetUUID_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_uuid)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the string argument without owning its reference.
			string uuid = JNIEnv.GetString (native_uuid, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.UUID __ret = __this.GetUUID (uuid);
			// Returns the managed UUID's handle as a new local reference, or Java null.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='GetUUID' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("GetUUID", "(Ljava/lang/String;)Ljava/util/UUID;", "GetGetUUID_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Util.UUID GetUUID (string uuid)
		{
			// Key for the String-to-UUID overload.
			const string __id = "GetUUID.(Ljava/lang/String;)Ljava/util/UUID;";
			// Java copy of the uuid text. null becomes Java null.
			IntPtr native_uuid = JNIEnv.NewString (uuid);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_uuid);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned java.util.UUID and takes over its local reference.
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the temporary input string.
				JNIEnv.DeleteLocalRef (native_uuid);
			}
		}

		/// <summary>
		/// Delegate cache for IssetUUID.
		/// </summary>
		static Delegate cb_IssetUUID;
#pragma warning disable 0169
		static Delegate GetIssetUUIDHandler ()
		{
			// Boolean-returning, no-argument shape.
			if (cb_IssetUUID == null)
				cb_IssetUUID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IssetUUID);
			return cb_IssetUUID;
		}

		/// <summary>
		/// Forwards Java calls to the managed IssetUUID.
		/// </summary>
		static bool n_IssetUUID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.IssetUUID ();
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='IssetUUID' and count(parameter)=0]"
		[Register ("IssetUUID", "()Z", "GetIssetUUIDHandler")]
		public virtual unsafe bool IssetUUID ()
		{
			const string __id = "IssetUUID.()Z";
			// Returns the Java boolean unchanged.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for ReConnect.
		/// </summary>
		static Delegate cb_ReConnect;
#pragma warning disable 0169
		static Delegate GetReConnectHandler ()
		{
			// Int-returning, no-argument shape.
			if (cb_ReConnect == null)
				cb_ReConnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ReConnect);
			return cb_ReConnect;
		}

		/// <summary>
		/// Bridges Java calls of ReConnect to the managed override.
		/// </summary>
		static int n_ReConnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReConnect ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='ReConnect' and count(parameter)=0]"
		[Register ("ReConnect", "()I", "GetReConnectHandler")]
		public virtual unsafe int ReConnect ()
		{
			const string __id = "ReConnect.()I";
			// Returns the Java int unchanged.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for ResetBlueTooth.
		/// </summary>
		static Delegate cb_ResetBlueTooth;
#pragma warning disable 0169
		static Delegate GetResetBlueToothHandler ()
		{
			// No-argument void shape.
			if (cb_ResetBlueTooth == null)
				cb_ResetBlueTooth = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResetBlueTooth);
			return cb_ResetBlueTooth;
		}

		/// <summary>
		/// Forwards Java calls to the managed ResetBlueTooth.
		/// </summary>
		static void n_ResetBlueTooth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetBlueTooth ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='ResetBlueTooth' and count(parameter)=0]"
		[Register ("ResetBlueTooth", "()V", "GetResetBlueToothHandler")]
		public virtual unsafe void ResetBlueTooth ()
		{
			const string __id = "ResetBlueTooth.()V";
			// Invokes the Java method. No result comes back, only exceptions.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for ResetUUID.
		/// </summary>
		static Delegate cb_ResetUUID;
#pragma warning disable 0169
		static Delegate GetResetUUIDHandler ()
		{
			// No-argument void shape.
			if (cb_ResetUUID == null)
				cb_ResetUUID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResetUUID);
			return cb_ResetUUID;
		}

		/// <summary>
		/// Bridges Java calls to the managed ResetUUID.
		/// </summary>
		static void n_ResetUUID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetUUID ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='ResetUUID' and count(parameter)=0]"
		[Register ("ResetUUID", "()V", "GetResetUUIDHandler")]
		public virtual unsafe void ResetUUID ()
		{
			const string __id = "ResetUUID.()V";
			// Calls the Java ResetUUID on this object.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for RevdData([BII)I.
		/// </summary>
		static Delegate cb_RevdData_arrayBII;
#pragma warning disable 0169
		static Delegate GetRevdData_arrayBIIHandler ()
		{
			// Array, two ints, int result.
			if (cb_RevdData_arrayBII == null)
				cb_RevdData_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_RevdData_arrayBII);
			return cb_RevdData_arrayBII;
		}

		/// <summary>
		/// Lets Java calls reach a C# override of the protected RevdData.
		/// </summary>
		static int n_RevdData_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_revdata, int offset, int length)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java bytes into a managed array for the override.
			byte[] revdata = (byte[]) JNIEnv.GetArray (native_revdata, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.RevdData (revdata, offset, length);
			// Copies the override's changes back into the Java array unless it was null.
			if (revdata != null)
				JNIEnv.CopyArray (revdata, native_revdata);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='RevdData' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("RevdData", "([BII)I", "GetRevdData_arrayBIIHandler")]
		protected virtual unsafe int RevdData (byte[] revdata, int offset, int length)
		{
			// Protected in C#, so only subclasses can call it from managed code. The n_ bridge
			// still lets Java invoke an override.
			const string __id = "RevdData.([BII)I";
			// Copies the whole revdata buffer into a new Java array.
			IntPtr native_revdata = JNIEnv.NewArray (revdata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_revdata);
				__args [1] = new JniArgumentValue (offset);
				// offset and length are applied by Java to its copy.
				__args [2] = new JniArgumentValue (length);
				// Int result from the Java method.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Java's writes into its copy reach revdata through this copy-back, which runs
				// even if the call throws.
				if (revdata != null) {
					JNIEnv.CopyArray (native_revdata, revdata);
					JNIEnv.DeleteLocalRef (native_revdata);
				}
				// Keeps revdata alive until the copy-back has finished.
				GC.KeepAlive (revdata);
			}
		}

		/// <summary>
		/// Delegate cache for the three-argument SendData([BII)I.
		/// </summary>
		static Delegate cb_SendData_arrayBII;
#pragma warning disable 0169
		static Delegate GetSendData_arrayBIIHandler ()
		{
			// Array, two ints, int result.
			if (cb_SendData_arrayBII == null)
				cb_SendData_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_SendData_arrayBII);
			return cb_SendData_arrayBII;
		}

		/// <summary>
		/// Java-to-managed bridge for the short SendData overload.
		/// </summary>
		static int n_SendData_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_sendata, int offset, int length)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Managed copy of the Java array.
			byte[] sendata = (byte[]) JNIEnv.GetArray (native_sendata, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.SendData (sendata, offset, length);
			// The copy-back keeps the Java array in step with any changes the override made.
			if (sendata != null)
				JNIEnv.CopyArray (sendata, native_sendata);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='SendData' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("SendData", "([BII)I", "GetSendData_arrayBIIHandler")]
		protected virtual unsafe int SendData (byte[] sendata, int offset, int length)
		{
			// Protected. Key for the overload with only data, offset and length.
			const string __id = "SendData.([BII)I";
			// Copies the full array, not just the selected slice.
			IntPtr native_sendata = JNIEnv.NewArray (sendata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_sendata);
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				// Int result from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Copies the Java array back into sendata, then frees the local reference.
				if (sendata != null) {
					JNIEnv.CopyArray (native_sendata, sendata);
					JNIEnv.DeleteLocalRef (native_sendata);
				}
				// Keeps sendata alive across the copy-back.
				GC.KeepAlive (sendata);
			}
		}

		/// <summary>
		/// Delegate cache for the six-argument SendData([BIIIII)I. Each overload needs its own
		/// cache because JNI tells them apart by signature.
		/// </summary>
		static Delegate cb_SendData_arrayBIIIII;
#pragma warning disable 0169
		static Delegate GetSendData_arrayBIIIIIHandler ()
		{
			if (cb_SendData_arrayBIIIII == null)
				cb_SendData_arrayBIIIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIIII_I) n_SendData_arrayBIIIII);
			return cb_SendData_arrayBIIIII;
		}

		/// <summary>
		/// Java-to-managed bridge for the long SendData overload.
		/// </summary>
		static int n_SendData_arrayBIIIII (IntPtr jnienv, IntPtr native__this, IntPtr native_sendata, int offset, int length, int framec, int framet, int sendwt)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Managed copy of the Java array for the override.
			byte[] sendata = (byte[]) JNIEnv.GetArray (native_sendata, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// framec, framet and sendwt are passed on unchanged.
			int __ret = __this.SendData (sendata, offset, length, framec, framet, sendwt);
			// Copies the override's changes back into the Java array unless it was null.
			if (sendata != null)
				JNIEnv.CopyArray (sendata, native_sendata);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='SendData' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int']]"
		[Register ("SendData", "([BIIIII)I", "GetSendData_arrayBIIIIIHandler")]
		protected virtual unsafe int SendData (byte[] sendata, int offset, int length, int framec, int framet, int sendwt)
		{
			// Protected overload adding three ints to the data, offset and length of the short
			// form.
			const string __id = "SendData.([BIIIII)I";
			// Whole-array copy into Java, regardless of offset and length.
			IntPtr native_sendata = JNIEnv.NewArray (sendata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_sendata);
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				__args [3] = new JniArgumentValue (framec);
				__args [4] = new JniArgumentValue (framet);
				__args [5] = new JniArgumentValue (sendwt);
				// Int result from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Copy-back and release of the Java array, skipped for a null array.
				if (sendata != null) {
					JNIEnv.CopyArray (native_sendata, sendata);
					JNIEnv.DeleteLocalRef (native_sendata);
				}
				// Keeps sendata reachable until the copy-back is done.
				GC.KeepAlive (sendata);
			}
		}

		/// <summary>
		/// Delegate cache for SetBlueC2State, which takes a Blue2StateCallback.
		/// </summary>
		static Delegate cb_SetBlueC2State_Lcom_welverex_api_cls_Comm_Bluetooth_Blue2StateCallback_;
#pragma warning disable 0169
		static Delegate GetSetBlueC2State_Lcom_welverex_api_cls_Comm_Bluetooth_Blue2StateCallback_Handler ()
		{
			// One object argument, void return.
			if (cb_SetBlueC2State_Lcom_welverex_api_cls_Comm_Bluetooth_Blue2StateCallback_ == null)
				cb_SetBlueC2State_Lcom_welverex_api_cls_Comm_Bluetooth_Blue2StateCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBlueC2State_Lcom_welverex_api_cls_Comm_Bluetooth_Blue2StateCallback_);
			return cb_SetBlueC2State_Lcom_welverex_api_cls_Comm_Bluetooth_Blue2StateCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge for registering a state callback.
		/// </summary>
		static void n_SetBlueC2State_Lcom_welverex_api_cls_Comm_Bluetooth_Blue2StateCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_bs)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject on the interface returns the C# implementation when the Java object is its
			// peer. Otherwise it wraps the Java object in IBlue2StateCallbackInvoker.
			global::Com.Welverex.Api.Cls.Comm_Bluetooth.IBlue2StateCallback bs = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth.IBlue2StateCallback> (native_bs, JniHandleOwnership.DoNotTransfer);
			// Hands the callback to the managed override.
			__this.SetBlueC2State (bs);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='SetBlueC2State' and count(parameter)=1 and parameter[1][@type='com.welverex.api.cls.Comm_Bluetooth.Blue2StateCallback']]"
		[Register ("SetBlueC2State", "(Lcom/welverex/api/cls/Comm_Bluetooth$Blue2StateCallback;)V", "GetSetBlueC2State_Lcom_welverex_api_cls_Comm_Bluetooth_Blue2StateCallback_Handler")]
		public virtual unsafe void SetBlueC2State (global::Com.Welverex.Api.Cls.Comm_Bluetooth.IBlue2StateCallback bs)
		{
			// The key carries the nested interface's JNI name, with $ separating outer and inner
			// class.
			const string __id = "SetBlueC2State.(Lcom/welverex/api/cls/Comm_Bluetooth$Blue2StateCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// bs is passed by handle, with no copy. The cast needs bs to derive from
				// Java.Lang.Object; an implementation that does not derive from it throws
				// InvalidCastException here. null becomes Java null.
				__args [0] = new JniArgumentValue (bs == null ? IntPtr.Zero : ((global::Java.Lang.Object) bs).Handle);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps bs alive only for this call. If Java stores the callback, Java's own
				// reference holds it afterwards.
				GC.KeepAlive (bs);
			}
		}

		/// <summary>
		/// Delegate cache for SetFrameParams(II)V.
		/// </summary>
		static Delegate cb_SetFrameParams_II;
#pragma warning disable 0169
		static Delegate GetSetFrameParams_IIHandler ()
		{
			// Kept separate from the three-int overload because (II)V and (III)V are different
			// Java methods.
			if (cb_SetFrameParams_II == null)
				cb_SetFrameParams_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetFrameParams_II);
			return cb_SetFrameParams_II;
		}

		/// <summary>
		/// Java-to-managed bridge for the two-int overload.
		/// </summary>
		static void n_SetFrameParams_II (IntPtr jnienv, IntPtr native__this, int fcount, int ftime)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// fcount and ftime are passed on unchanged.
			__this.SetFrameParams (fcount, ftime);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='SetFrameParams' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("SetFrameParams", "(II)V", "GetSetFrameParams_IIHandler")]
		public virtual unsafe void SetFrameParams (int fcount, int ftime)
		{
			const string __id = "SetFrameParams.(II)V";
			// Two int slots in Java parameter order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (fcount);
			__args [1] = new JniArgumentValue (ftime);
			// Void call. No range checks are made on either value.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for SetFrameParams(III)V.
		/// </summary>
		static Delegate cb_SetFrameParams_III;
#pragma warning disable 0169
		static Delegate GetSetFrameParams_IIIHandler ()
		{
			// _JniMarshal_PPIII_V: three ints, void return.
			if (cb_SetFrameParams_III == null)
				cb_SetFrameParams_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_V) n_SetFrameParams_III);
			return cb_SetFrameParams_III;
		}

		/// <summary>
		/// Java-to-managed bridge for the three-int overload.
		/// </summary>
		static void n_SetFrameParams_III (IntPtr jnienv, IntPtr native__this, int fcount, int ftime, int fsendwt)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards all three values unchanged.
			__this.SetFrameParams (fcount, ftime, fsendwt);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='SetFrameParams' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("SetFrameParams", "(III)V", "GetSetFrameParams_IIIHandler")]
		public virtual unsafe void SetFrameParams (int fcount, int ftime, int fsendwt)
		{
			const string __id = "SetFrameParams.(III)V";
			// Three int slots: fcount, ftime, fsendwt.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (fcount);
			__args [1] = new JniArgumentValue (ftime);
			__args [2] = new JniArgumentValue (fsendwt);
			// Void call into the three-int Java overload.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for SetServiceUUIDs with two String arguments.
		/// </summary>
		static Delegate cb_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Two object arguments, boolean result.
			if (cb_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_);
			return cb_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for the two-string overload.
		/// </summary>
		static bool n_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceuuid, IntPtr native_passuuid)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both strings are copied and neither Java reference is taken over.
			string serviceuuid = JNIEnv.GetString (native_serviceuuid, JniHandleOwnership.DoNotTransfer);
			string passuuid = JNIEnv.GetString (native_passuuid, JniHandleOwnership.DoNotTransfer);
			// The boolean from the override goes back to Java.
			bool __ret = __this.SetServiceUUIDs (serviceuuid, passuuid);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='SetServiceUUIDs' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("SetServiceUUIDs", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetSetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe bool SetServiceUUIDs (string serviceuuid, string passuuid)
		{
			// Two-string overload. The three-string overload below has its own key.
			const string __id = "SetServiceUUIDs.(Ljava/lang/String;Ljava/lang/String;)Z";
			// Both Java strings are created before the call. Each null input becomes Java null.
			IntPtr native_serviceuuid = JNIEnv.NewString (serviceuuid);
			IntPtr native_passuuid = JNIEnv.NewString (passuuid);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_serviceuuid);
				// Argument order follows the Java signature: service, then pass.
				__args [1] = new JniArgumentValue (native_passuuid);
				// Boolean result from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Both local references are deleted after the call, on success or failure.
				JNIEnv.DeleteLocalRef (native_serviceuuid);
				JNIEnv.DeleteLocalRef (native_passuuid);
			}
		}

		/// <summary>
		/// Delegate cache for the three-string SetServiceUUIDs.
		/// </summary>
		static Delegate cb_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// _JniMarshal_PPLLL_Z: three object arguments, boolean result.
			if (cb_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_Z) n_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge for the three-string overload.
		/// </summary>
		static bool n_SetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceuuid, IntPtr native_readuuid, IntPtr native_writeuuid)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each string argument is copied separately without ownership.
			string serviceuuid = JNIEnv.GetString (native_serviceuuid, JniHandleOwnership.DoNotTransfer);
			string readuuid = JNIEnv.GetString (native_readuuid, JniHandleOwnership.DoNotTransfer);
			string writeuuid = JNIEnv.GetString (native_writeuuid, JniHandleOwnership.DoNotTransfer);
			// Calls the managed three-argument overload.
			bool __ret = __this.SetServiceUUIDs (serviceuuid, readuuid, writeuuid);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='SetServiceUUIDs' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("SetServiceUUIDs", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetSetServiceUUIDs_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe bool SetServiceUUIDs (string serviceuuid, string readuuid, string writeuuid)
		{
			// Key for service, read and write UUID strings.
			const string __id = "SetServiceUUIDs.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z";
			// Three Java strings are created, one for each argument.
			IntPtr native_serviceuuid = JNIEnv.NewString (serviceuuid);
			IntPtr native_readuuid = JNIEnv.NewString (readuuid);
			IntPtr native_writeuuid = JNIEnv.NewString (writeuuid);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Order is service, read, write, matching the Java parameters.
				__args [0] = new JniArgumentValue (native_serviceuuid);
				__args [1] = new JniArgumentValue (native_readuuid);
				__args [2] = new JniArgumentValue (native_writeuuid);
				// Boolean result from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// All three temporary strings are released in finally.
				JNIEnv.DeleteLocalRef (native_serviceuuid);
				JNIEnv.DeleteLocalRef (native_readuuid);
				JNIEnv.DeleteLocalRef (native_writeuuid);
			}
		}

		/// <summary>
		/// Delegate cache for SetUUID(String, String, boolean).
		/// </summary>
		static Delegate cb_SetUUID_Ljava_lang_String_Ljava_lang_String_Z;
#pragma warning disable 0169
		static Delegate GetSetUUID_Ljava_lang_String_Ljava_lang_String_ZHandler ()
		{
			// _JniMarshal_PPLLZ_Z: two object arguments, one boolean argument, boolean result.
			if (cb_SetUUID_Ljava_lang_String_Ljava_lang_String_Z == null)
				cb_SetUUID_Ljava_lang_String_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLZ_Z) n_SetUUID_Ljava_lang_String_Ljava_lang_String_Z);
			return cb_SetUUID_Ljava_lang_String_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Java-to-managed bridge for SetUUID.
		/// </summary>
		static bool n_SetUUID_Ljava_lang_String_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceuuid, IntPtr native_uuid, bool writeable)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies both string arguments.
			string serviceuuid = JNIEnv.GetString (native_serviceuuid, JniHandleOwnership.DoNotTransfer);
			string uuid = JNIEnv.GetString (native_uuid, JniHandleOwnership.DoNotTransfer);
			// Forwards the strings and the writeable flag to the managed override.
			bool __ret = __this.SetUUID (serviceuuid, uuid, writeable);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='SetUUID' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='boolean']]"
		[Register ("SetUUID", "(Ljava/lang/String;Ljava/lang/String;Z)Z", "GetSetUUID_Ljava_lang_String_Ljava_lang_String_ZHandler")]
		public virtual unsafe bool SetUUID (string serviceuuid, string uuid, bool writeable)
		{
			// Key for the String, String, boolean overload.
			const string __id = "SetUUID.(Ljava/lang/String;Ljava/lang/String;Z)Z";
			// Java copies of the two strings.
			IntPtr native_serviceuuid = JNIEnv.NewString (serviceuuid);
			IntPtr native_uuid = JNIEnv.NewString (uuid);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_serviceuuid);
				__args [1] = new JniArgumentValue (native_uuid);
				// writeable is sent as a JNI boolean (Z).
				__args [2] = new JniArgumentValue (writeable);
				// Boolean result from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Both temporary strings are released.
				JNIEnv.DeleteLocalRef (native_serviceuuid);
				JNIEnv.DeleteLocalRef (native_uuid);
			}
		}

		/// <summary>
		/// Delegate cache for StartSearch(int, SearchCallback).
		/// </summary>
		static Delegate cb_StartSearch_ILcom_welverex_api_cls_Comm_Bluetooth_SearchCallback_;
#pragma warning disable 0169
		static Delegate GetStartSearch_ILcom_welverex_api_cls_Comm_Bluetooth_SearchCallback_Handler ()
		{
			// _JniMarshal_PPIL_I: one int argument, one object argument, int result.
			if (cb_StartSearch_ILcom_welverex_api_cls_Comm_Bluetooth_SearchCallback_ == null)
				cb_StartSearch_ILcom_welverex_api_cls_Comm_Bluetooth_SearchCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_I) n_StartSearch_ILcom_welverex_api_cls_Comm_Bluetooth_SearchCallback_);
			return cb_StartSearch_ILcom_welverex_api_cls_Comm_Bluetooth_SearchCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge for starting a search with a callback.
		/// </summary>
		static int n_StartSearch_ILcom_welverex_api_cls_Comm_Bluetooth_SearchCallback_ (IntPtr jnienv, IntPtr native__this, int searchoption, IntPtr native_Scallback)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The callback becomes its C# implementation or an ISearchCallbackInvoker wrapper.
			global::Com.Welverex.Api.Cls.Comm_Bluetooth.ISearchCallback Scallback = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth.ISearchCallback> (native_Scallback, JniHandleOwnership.DoNotTransfer);
			// Forwards the option and callback to the managed override.
			int __ret = __this.StartSearch (searchoption, Scallback);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='StartSearch' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.welverex.api.cls.Comm_Bluetooth.SearchCallback']]"
		[Register ("StartSearch", "(ILcom/welverex/api/cls/Comm_Bluetooth$SearchCallback;)I", "GetStartSearch_ILcom_welverex_api_cls_Comm_Bluetooth_SearchCallback_Handler")]
		public virtual unsafe int StartSearch (int searchoption, global::Com.Welverex.Api.Cls.Comm_Bluetooth.ISearchCallback Scallback)
		{
			// The int comes first in the signature, so slot 0 is the option and slot 1 the
			// callback.
			const string __id = "StartSearch.(ILcom/welverex/api/cls/Comm_Bluetooth$SearchCallback;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// searchoption is a plain int. SearchOption.Value() returns an int that could be
				// passed here, but nothing in this method ties the two together.
				__args [0] = new JniArgumentValue (searchoption);
				// A C# callback must derive from Java.Lang.Object for this cast to work. null
				// becomes Java null.
				__args [1] = new JniArgumentValue (Scallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) Scallback).Handle);
				// Int result from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the callback alive only for the duration of the call.
				GC.KeepAlive (Scallback);
			}
		}

		/// <summary>
		/// Delegate cache for StopSearch.
		/// </summary>
		static Delegate cb_StopSearch;
#pragma warning disable 0169
		static Delegate GetStopSearchHandler ()
		{
			// Int-returning, no-argument shape.
			if (cb_StopSearch == null)
				cb_StopSearch = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_StopSearch);
			return cb_StopSearch;
		}

		/// <summary>
		/// Forwards Java calls to the managed StopSearch.
		/// </summary>
		static int n_StopSearch (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StopSearch ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='StopSearch' and count(parameter)=0]"
		[Register ("StopSearch", "()I", "GetStopSearchHandler")]
		public virtual unsafe int StopSearch ()
		{
			const string __id = "StopSearch.()I";
			// Returns the Java int unchanged.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='Str2Hex' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='byte[]']]"
		[Register ("Str2Hex", "(Ljava/lang/String;I[B)I", "")]
		public static unsafe int Str2Hex (string buf, int len, byte[] hexbuf)
		{
			// Static method: there is no instance, and the empty connector in its Register
			// attribute means it has no managed override path.
			const string __id = "Str2Hex.(Ljava/lang/String;I[B)I";
			// Java copy of buf. A null buf becomes Java null.
			IntPtr native_buf = JNIEnv.NewString (buf);
			// Copies hexbuf into a new Java array, or gives Java null when hexbuf is null.
			IntPtr native_hexbuf = JNIEnv.NewArray (hexbuf);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_buf);
				// len is passed unchanged, and nothing here compares it with buf's length or
				// hexbuf's size.
				__args [1] = new JniArgumentValue (len);
				__args [2] = new JniArgumentValue (native_hexbuf);
				// A static JNI call through StaticMethods, with no virtual dispatch.
				var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
				return __rm;
			} finally {
				// The string is released first. It is only an input, so it is not copied back.
				JNIEnv.DeleteLocalRef (native_buf);
				// Whatever Java wrote into its copy of hexbuf is copied back here, so the caller
				// sees the bytes in its own array.
				if (hexbuf != null) {
					JNIEnv.CopyArray (native_hexbuf, hexbuf);
					JNIEnv.DeleteLocalRef (native_hexbuf);
				}
				// Keeps hexbuf reachable until the copy-back has finished.
				GC.KeepAlive (hexbuf);
			}
		}

		static Delegate cb_ToMatch_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetToMatch_Ljava_lang_String_Handler ()
		{
			if (cb_ToMatch_Ljava_lang_String_ == null)
				cb_ToMatch_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_ToMatch_Ljava_lang_String_);
			return cb_ToMatch_Ljava_lang_String_;
		}

		static int n_ToMatch_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_adrorpwd)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string adrorpwd = JNIEnv.GetString (native_adrorpwd, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.ToMatch (adrorpwd);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='ToMatch' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("ToMatch", "(Ljava/lang/String;)I", "GetToMatch_Ljava_lang_String_Handler")]
		public virtual unsafe int ToMatch (string adrorpwd)
		{
			const string __id = "ToMatch.(Ljava/lang/String;)I";
			IntPtr native_adrorpwd = JNIEnv.NewString (adrorpwd);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_adrorpwd);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_adrorpwd);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='bytes_Hexstr' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("bytes_Hexstr", "([B)Ljava/lang/String;", "")]
		public unsafe string Bytes_Hexstr (byte[] bArray)
		{
			// Instance overload with no connector, so neither C# nor Java subclasses can redirect
			// it.
			const string __id = "bytes_Hexstr.([B)Ljava/lang/String;";
			// Whole-array copy into Java.
			IntPtr native_bArray = JNIEnv.NewArray (bArray);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bArray);
				// InvokeNonvirtualObjectMethod always runs this class's Java bytes_Hexstr,
				// skipping any override in a Java subclass.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The returned string is converted and its local reference released.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// bArray is copied back even though the method returns a string, so any Java-side
				// change to the array reaches the caller.
				if (bArray != null) {
					JNIEnv.CopyArray (native_bArray, bArray);
					JNIEnv.DeleteLocalRef (native_bArray);
				}
				// Keeps bArray alive across the copy-back.
				GC.KeepAlive (bArray);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='bytes_Hexstr' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("bytes_Hexstr", "([BI)Ljava/lang/String;", "")]
		public static unsafe string Bytes_Hexstr (byte[] bArray, int length)
		{
			// Static overload taking an explicit length.
			const string __id = "bytes_Hexstr.([BI)Ljava/lang/String;";
			// Copies the full array whatever length is.
			IntPtr native_bArray = JNIEnv.NewArray (bArray);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_bArray);
				__args [1] = new JniArgumentValue (length);
				// Static call returning a string reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// A Java null result becomes a C# null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (bArray != null) {
					// Copy-back and release, skipped for a null array.
					JNIEnv.CopyArray (native_bArray, bArray);
					JNIEnv.DeleteLocalRef (native_bArray);
				}
				// Keeps the array reachable until the copy-back is complete.
				GC.KeepAlive (bArray);
			}
		}

		/// <summary>
		/// Delegate cache for doBluetoothFotaUpdate.
		/// </summary>
		static Delegate cb_doBluetoothFotaUpdate;
#pragma warning disable 0169
		static Delegate GetDoBluetoothFotaUpdateHandler ()
		{
			// Boolean-returning, no-argument shape.
			if (cb_doBluetoothFotaUpdate == null)
				cb_doBluetoothFotaUpdate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_DoBluetoothFotaUpdate);
			return cb_doBluetoothFotaUpdate;
		}

		/// <summary>
		/// Java-to-managed bridge for doBluetoothFotaUpdate.
		/// </summary>
		static bool n_DoBluetoothFotaUpdate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.DoBluetoothFotaUpdate ();
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='doBluetoothFotaUpdate' and count(parameter)=0]"
		[Register ("doBluetoothFotaUpdate", "()Z", "GetDoBluetoothFotaUpdateHandler")]
		public virtual unsafe bool DoBluetoothFotaUpdate ()
		{
			const string __id = "doBluetoothFotaUpdate.()Z";
			// Returns the Java boolean unchanged.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for getFlashProcessResult, which returns byte[].
		/// </summary>
		static Delegate cb_getFlashProcessResult;
#pragma warning disable 0169
		static Delegate GetGetFlashProcessResultHandler ()
		{
			// Object-returning shape. The object is the byte array.
			if (cb_getFlashProcessResult == null)
				cb_getFlashProcessResult = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetFlashProcessResult);
			return cb_getFlashProcessResult;
		}

		/// <summary>
		/// Java-to-managed bridge that returns bytes.
		/// </summary>
		static IntPtr n_GetFlashProcessResult (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the override's bytes into a new Java array returned as a local reference. A
			// null result becomes Java null.
			return JNIEnv.NewArray (__this.GetFlashProcessResult ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='getFlashProcessResult' and count(parameter)=0]"
		[Register ("getFlashProcessResult", "()[B", "GetGetFlashProcessResultHandler")]
		public virtual unsafe byte[] GetFlashProcessResult ()
		{
			const string __id = "getFlashProcessResult.()[B";
			// GetArray copies the Java byte[] into a new managed array and releases the local
			// reference. Changing the returned array does not affect Java.
			return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Delegate cache for onReceive(Context, Intent).
		/// </summary>
		static Delegate cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
#pragma warning disable 0169
		static Delegate GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler ()
		{
			// Two object arguments, void return.
			if (cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ == null)
				cb_onReceive_Landroid_content_Context_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnReceive_Landroid_content_Context_Landroid_content_Intent_);
			return cb_onReceive_Landroid_content_Context_Landroid_content_Intent_;
		}

		/// <summary>
		/// Called when Java's onReceive runs on an instance whose C# subclass overrides OnReceive.
		/// </summary>
		static void n_OnReceive_Landroid_content_Context_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_arg0, IntPtr native_arg1)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Context without taking ownership.
			global::Android.Content.Context arg0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_arg0, JniHandleOwnership.DoNotTransfer);
			// Wraps the Intent in the same way.
			global::Android.Content.Intent arg1 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_arg1, JniHandleOwnership.DoNotTransfer);
			// Hands both to the managed override.
			__this.OnReceive (arg0, arg1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='onReceive' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.content.Intent']]"
		[Register ("onReceive", "(Landroid/content/Context;Landroid/content/Intent;)V", "GetOnReceive_Landroid_content_Context_Landroid_content_Intent_Handler")]
		public override unsafe void OnReceive (global::Android.Content.Context arg0, global::Android.Content.Intent arg1)
		{
			const string __id = "onReceive.(Landroid/content/Context;Landroid/content/Intent;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Context or Intent becomes Java null.
				__args [0] = new JniArgumentValue (arg0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) arg0).Handle);
				__args [1] = new JniArgumentValue (arg1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) arg1).Handle);
				// For a plain instance this is a virtual Java call. For a C# subclass the
				// threshold logic calls Comm_Bluetooth's Java onReceive non-virtually, so
				// base.OnReceive from an override runs the Java code instead of calling itself
				// again.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps both arguments alive until Java returns.
				GC.KeepAlive (arg0);
				GC.KeepAlive (arg1);
			}
		}

		/// <summary>
		/// Delegate cache for readCharacteristic(UUID, UUID).
		/// </summary>
		static Delegate cb_readCharacteristic_Ljava_util_UUID_Ljava_util_UUID_;
#pragma warning disable 0169
		static Delegate GetReadCharacteristic_Ljava_util_UUID_Ljava_util_UUID_Handler ()
		{
			// Two object arguments, void return.
			if (cb_readCharacteristic_Ljava_util_UUID_Ljava_util_UUID_ == null)
				cb_readCharacteristic_Ljava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_ReadCharacteristic_Ljava_util_UUID_Ljava_util_UUID_);
			return cb_readCharacteristic_Ljava_util_UUID_Ljava_util_UUID_;
		}

		/// <summary>
		/// Java-to-managed bridge for readCharacteristic.
		/// </summary>
		static void n_ReadCharacteristic_Ljava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serivceUUID, IntPtr native_characterUUID)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the first java.util.UUID without ownership.
			global::Java.Util.UUID serivceUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_serivceUUID, JniHandleOwnership.DoNotTransfer);
			// Wraps the second UUID in the same way.
			global::Java.Util.UUID characterUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_characterUUID, JniHandleOwnership.DoNotTransfer);
			__this.ReadCharacteristic (serivceUUID, characterUUID);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='readCharacteristic' and count(parameter)=2 and parameter[1][@type='java.util.UUID'] and parameter[2][@type='java.util.UUID']]"
		[Register ("readCharacteristic", "(Ljava/util/UUID;Ljava/util/UUID;)V", "GetReadCharacteristic_Ljava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe void ReadCharacteristic (global::Java.Util.UUID serivceUUID, global::Java.Util.UUID characterUUID)
		{
			// Void method: any data read is not returned here.
			const string __id = "readCharacteristic.(Ljava/util/UUID;Ljava/util/UUID;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each UUID is passed by handle. null becomes Java null.
				__args [0] = new JniArgumentValue (serivceUUID == null ? IntPtr.Zero : ((global::Java.Lang.Object) serivceUUID).Handle);
				__args [1] = new JniArgumentValue (characterUUID == null ? IntPtr.Zero : ((global::Java.Lang.Object) characterUUID).Handle);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps both UUID wrappers alive for the call.
				GC.KeepAlive (serivceUUID);
				GC.KeepAlive (characterUUID);
			}
		}

		/// <summary>
		/// Delegate cache for sendReadFlash.
		/// </summary>
		static Delegate cb_sendReadFlash;
#pragma warning disable 0169
		static Delegate GetSendReadFlashHandler ()
		{
			// Boolean-returning, no-argument shape.
			if (cb_sendReadFlash == null)
				cb_sendReadFlash = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_SendReadFlash);
			return cb_sendReadFlash;
		}

		/// <summary>
		/// Forwards Java calls to the managed SendReadFlash.
		/// </summary>
		static bool n_SendReadFlash (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SendReadFlash ();
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='sendReadFlash' and count(parameter)=0]"
		[Register ("sendReadFlash", "()Z", "GetSendReadFlashHandler")]
		public virtual unsafe bool SendReadFlash ()
		{
			const string __id = "sendReadFlash.()Z";
			// Returns the Java boolean unchanged.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for setBeeper(BBB)Z.
		/// </summary>
		static Delegate cb_setBeeper_BBB;
#pragma warning disable 0169
		static Delegate GetSetBeeper_BBBHandler ()
		{
			// _JniMarshal_PPBBB_Z: three Java bytes, boolean result.
			if (cb_setBeeper_BBB == null)
				cb_setBeeper_BBB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPBBB_Z) n_SetBeeper_BBB);
			return cb_setBeeper_BBB;
		}

		/// <summary>
		/// Java bytes arrive as sbyte because Java's byte is signed.
		/// </summary>
		static bool n_SetBeeper_BBB (IntPtr jnienv, IntPtr native__this, sbyte switchByte, sbyte freq, sbyte strength)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards all three bytes to the managed override.
			bool __ret = __this.SetBeeper (switchByte, freq, strength);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='setBeeper' and count(parameter)=3 and parameter[1][@type='byte'] and parameter[2][@type='byte'] and parameter[3][@type='byte']]"
		[Register ("setBeeper", "(BBB)Z", "GetSetBeeper_BBBHandler")]
		public virtual unsafe bool SetBeeper (sbyte switchByte, sbyte freq, sbyte strength)
		{
			// Key for three Java bytes returning boolean.
			const string __id = "setBeeper.(BBB)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// Java bytes are signed, so values above 127 must be passed as negative sbytes.
			// Example: to send 200 (0xC8), pass unchecked((sbyte)200), which is -56; Java receives
			// the same bit pattern.
			__args [0] = new JniArgumentValue (switchByte);
			__args [1] = new JniArgumentValue (freq);
			__args [2] = new JniArgumentValue (strength);
			// Boolean result from Java.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for setExtraNotification(UUID, UUID).
		/// </summary>
		static Delegate cb_setExtraNotification_Ljava_util_UUID_Ljava_util_UUID_;
#pragma warning disable 0169
		static Delegate GetSetExtraNotification_Ljava_util_UUID_Ljava_util_UUID_Handler ()
		{
			// Two object arguments, boolean result.
			if (cb_setExtraNotification_Ljava_util_UUID_Ljava_util_UUID_ == null)
				cb_setExtraNotification_Ljava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_SetExtraNotification_Ljava_util_UUID_Ljava_util_UUID_);
			return cb_setExtraNotification_Ljava_util_UUID_Ljava_util_UUID_;
		}

		/// <summary>
		/// Java-to-managed bridge for setExtraNotification.
		/// </summary>
		static bool n_SetExtraNotification_Ljava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_serviceUUID, IntPtr native_readUUID)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the service UUID without ownership.
			global::Java.Util.UUID serviceUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_serviceUUID, JniHandleOwnership.DoNotTransfer);
			// Wraps the second UUID in the same way.
			global::Java.Util.UUID readUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_readUUID, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetExtraNotification (serviceUUID, readUUID);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='setExtraNotification' and count(parameter)=2 and parameter[1][@type='java.util.UUID'] and parameter[2][@type='java.util.UUID']]"
		[Register ("setExtraNotification", "(Ljava/util/UUID;Ljava/util/UUID;)Z", "GetSetExtraNotification_Ljava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe bool SetExtraNotification (global::Java.Util.UUID serviceUUID, global::Java.Util.UUID readUUID)
		{
			// Key for the two-UUID overload returning boolean.
			const string __id = "setExtraNotification.(Ljava/util/UUID;Ljava/util/UUID;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// UUIDs are passed by handle. null becomes Java null.
				__args [0] = new JniArgumentValue (serviceUUID == null ? IntPtr.Zero : ((global::Java.Lang.Object) serviceUUID).Handle);
				__args [1] = new JniArgumentValue (readUUID == null ? IntPtr.Zero : ((global::Java.Lang.Object) readUUID).Handle);
				// Boolean result from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps both wrappers alive for the call.
				GC.KeepAlive (serviceUUID);
				GC.KeepAlive (readUUID);
			}
		}

		/// <summary>
		/// Delegate cache for setHoneyCallback.
		/// </summary>
		static Delegate cb_setHoneyCallback_Lcom_honeywell_HoneyCallback_;
#pragma warning disable 0169
		static Delegate GetSetHoneyCallback_Lcom_honeywell_HoneyCallback_Handler ()
		{
			// One object argument, void return.
			if (cb_setHoneyCallback_Lcom_honeywell_HoneyCallback_ == null)
				cb_setHoneyCallback_Lcom_honeywell_HoneyCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetHoneyCallback_Lcom_honeywell_HoneyCallback_);
			return cb_setHoneyCallback_Lcom_honeywell_HoneyCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge for registering the callback object.
		/// </summary>
		static void n_SetHoneyCallback_Lcom_honeywell_HoneyCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java callback object without ownership.
			global::Com.Honeywell.HoneyCallback _callback = global::Java.Lang.Object.GetObject<global::Com.Honeywell.HoneyCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.SetHoneyCallback (_callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='setHoneyCallback' and count(parameter)=1 and parameter[1][@type='com.honeywell.HoneyCallback']]"
		[Register ("setHoneyCallback", "(Lcom/honeywell/HoneyCallback;)V", "GetSetHoneyCallback_Lcom_honeywell_HoneyCallback_Handler")]
		public virtual unsafe void SetHoneyCallback (global::Com.Honeywell.HoneyCallback callback)
		{
			// The key carries the callback's full JNI class name.
			const string __id = "setHoneyCallback.(Lcom/honeywell/HoneyCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passed by handle. null becomes Java null.
				__args [0] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback alive for the call only.
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Delegate cache for setLEDBlink(B)Z.
		/// </summary>
		static Delegate cb_setLEDBlink_B;
#pragma warning disable 0169
		static Delegate GetSetLEDBlink_BHandler ()
		{
			// One Java byte argument, boolean result.
			if (cb_setLEDBlink_B == null)
				cb_setLEDBlink_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_Z) n_SetLEDBlink_B);
			return cb_setLEDBlink_B;
		}

		/// <summary>
		/// Bridges Java calls to the managed SetLEDBlink.
		/// </summary>
		static bool n_SetLEDBlink_B (IntPtr jnienv, IntPtr native__this, sbyte switchByte)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetLEDBlink (switchByte);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='setLEDBlink' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("setLEDBlink", "(B)Z", "GetSetLEDBlink_BHandler")]
		public virtual unsafe bool SetLEDBlink (sbyte switchByte)
		{
			const string __id = "setLEDBlink.(B)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A signed Java byte, so 0 to 127 pass as is and higher values need an unchecked sbyte
			// cast.
			__args [0] = new JniArgumentValue (switchByte);
			// Boolean result from Java.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for wirteFlash([B)Z.
		/// </summary>
		static Delegate cb_wirteFlash_arrayB;
#pragma warning disable 0169
		static Delegate GetWirteFlash_arrayBHandler ()
		{
			// One object (byte array) argument, boolean result.
			if (cb_wirteFlash_arrayB == null)
				cb_wirteFlash_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_WirteFlash_arrayB);
			return cb_wirteFlash_arrayB;
		}

		/// <summary>
		/// Java-to-managed bridge for wirteFlash.
		/// </summary>
		static bool n_WirteFlash_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_bs)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Managed copy of the Java bytes.
			byte[] bs = (byte[]) JNIEnv.GetArray (native_bs, JniHandleOwnership.DoNotTransfer, typeof (byte));
			bool __ret = __this.WirteFlash (bs);
			// Copies the override's changes back into the Java array.
			if (bs != null)
				JNIEnv.CopyArray (bs, native_bs);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='wirteFlash' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("wirteFlash", "([B)Z", "GetWirteFlash_arrayBHandler")]
		public virtual unsafe bool WirteFlash (byte[] bs)
		{
			// The key keeps the Java spelling wirteFlash.
			const string __id = "wirteFlash.([B)Z";
			// Copies the whole array into a new Java array.
			IntPtr native_bs = JNIEnv.NewArray (bs);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bs);
				// Boolean result from Java.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Copies the Java array back into bs, then frees it, unless bs is null.
				if (bs != null) {
					JNIEnv.CopyArray (native_bs, bs);
					JNIEnv.DeleteLocalRef (native_bs);
				}
				// Keeps bs alive across the copy-back.
				GC.KeepAlive (bs);
			}
		}

		/// <summary>
		/// Delegate cache for writeCharacteristic(byte[], UUID, UUID).
		/// </summary>
		static Delegate cb_writeCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_;
#pragma warning disable 0169
		static Delegate GetWriteCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_Handler ()
		{
			// Three object arguments, void return.
			if (cb_writeCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_ == null)
				cb_writeCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_WriteCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_);
			return cb_writeCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_;
		}

		/// <summary>
		/// Java-to-managed bridge for writeCharacteristic.
		/// </summary>
		static void n_WriteCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_ (IntPtr jnienv, IntPtr native__this, IntPtr native_value, IntPtr native_serivceUUID, IntPtr native_characterUUID)
		{
			global::Com.Welverex.Api.Cls.Comm_Bluetooth __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Managed copy of the value bytes.
			byte[] value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// Wraps the first UUID.
			global::Java.Util.UUID serivceUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_serivceUUID, JniHandleOwnership.DoNotTransfer);
			// Wraps the second UUID.
			global::Java.Util.UUID characterUUID = global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (native_characterUUID, JniHandleOwnership.DoNotTransfer);
			__this.WriteCharacteristic (value, serivceUUID, characterUUID);
			// Copies any change the override made to value back into the Java array.
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/method[@name='writeCharacteristic' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='java.util.UUID'] and parameter[3][@type='java.util.UUID']]"
		[Register ("writeCharacteristic", "([BLjava/util/UUID;Ljava/util/UUID;)V", "GetWriteCharacteristic_arrayBLjava_util_UUID_Ljava_util_UUID_Handler")]
		public virtual unsafe void WriteCharacteristic (byte[] value, global::Java.Util.UUID serivceUUID, global::Java.Util.UUID characterUUID)
		{
			// Void: success or failure is not returned from this call.
			const string __id = "writeCharacteristic.([BLjava/util/UUID;Ljava/util/UUID;)V";
			// Copies value into a new Java array, or gives Java null.
			IntPtr native_value = JNIEnv.NewArray (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_value);
				// UUIDs are passed by handle. null becomes Java null.
				__args [1] = new JniArgumentValue (serivceUUID == null ? IntPtr.Zero : ((global::Java.Lang.Object) serivceUUID).Handle);
				__args [2] = new JniArgumentValue (characterUUID == null ? IntPtr.Zero : ((global::Java.Lang.Object) characterUUID).Handle);
				// Void call into Java.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies the Java array back into value and frees the local reference.
				if (value != null) {
					JNIEnv.CopyArray (native_value, value);
					JNIEnv.DeleteLocalRef (native_value);
				}
				// value and both UUIDs stay reachable until the call and the copy-back are done.
				GC.KeepAlive (value);
				GC.KeepAlive (serivceUUID);
				GC.KeepAlive (characterUUID);
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/interface[@name='Comm_Bluetooth.Blue2StateCallback']"
		[Register ("com/welverex/api/cls/Comm_Bluetooth$Blue2StateCallback", "", "Com.Welverex.Api.Cls.Comm_Bluetooth/IBlue2StateCallbackInvoker")]
		public interface IBlue2StateCallback : IJavaObject, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/interface[@name='Comm_Bluetooth.Blue2StateCallback']/method[@name='OnState' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("OnState", "(Ljava/lang/String;)V", "GetOnState_Ljava_lang_String_Handler:Com.Welverex.Api.Cls.Comm_Bluetooth/IBlue2StateCallbackInvoker, BrilaZo")]
			void OnState (string p0);

		}

		/// <summary>
		/// Wraps a Java object that implements Blue2StateCallback but has no C# peer, so it can be
		/// used as IBlue2StateCallback. Interface lookups create it through the invoker name given
		/// in the interface's Register attribute.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/Comm_Bluetooth$Blue2StateCallback", DoNotGenerateAcw=true)]
		internal class IBlue2StateCallbackInvoker : global::Java.Lang.Object, IBlue2StateCallback {

			/// <summary>
			/// Global reference to the wrapped object's concrete Java class, used to look up method
			/// IDs. A global reference is needed because local references expire when the current
			/// JNI frame returns.
			/// </summary>
			IntPtr class_ref;

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The class of the Blue2StateCallback interface itself. Only Validate uses it.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Returns the concrete class of the wrapped object rather than the interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Finds or creates the managed view of a Java handle as IBlue2StateCallback.
			/// </summary>
			public static IBlue2StateCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IBlue2StateCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle, so a wrong object is rejected
			/// before any wrapper exists. Example: a java.lang.String handle fails IsInstanceOf and
			/// throws InvalidCastException naming both types.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.welverex.api.cls.Comm_Bluetooth.Blue2StateCallback"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference once. Zeroing it afterwards makes a repeated
			/// Dispose skip the delete instead of releasing the same reference twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				// Base disposal runs after the class reference is released.
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate runs inside the base-constructor argument, ahead of any constructor body.
			/// </summary>
			public IBlue2StateCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference. It is promoted to a global one, and
				// the local one is freed straight away.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache for OnState(String), used when a C# class implements the interface.
			/// </summary>
			static Delegate cb_OnState_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetOnState_Ljava_lang_String_Handler ()
			{
				// One object argument, void return.
				if (cb_OnState_Ljava_lang_String_ == null)
					cb_OnState_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnState_Ljava_lang_String_);
				return cb_OnState_Ljava_lang_String_;
			}

			/// <summary>
			/// Java calls OnState on the peer of a C# implementation. This forwards the call to
			/// that implementation.
			/// </summary>
			static void n_OnState_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Welverex.Api.Cls.Comm_Bluetooth.IBlue2StateCallback __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth.IBlue2StateCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the state string without taking ownership.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnState (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per invoker on the first OnState call. It stays valid while
			/// class_ref keeps the class loaded.
			/// </summary>
			IntPtr id_OnState_Ljava_lang_String_;
			public unsafe void OnState (string p0)
			{
				// Resolved against the object's concrete class, so the implementing class's
				// OnState is found.
				if (id_OnState_Ljava_lang_String_ == IntPtr.Zero)
					id_OnState_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "OnState", "(Ljava/lang/String;)V");
				// The argument becomes a new Java String, or Java null when p0 is null.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Calls OnState on the wrapped Java object.
				JNIEnv.CallVoidMethod  (Handle, id_OnState_Ljava_lang_String_, __args);
				// Releases the temporary string once Java has returned.
				JNIEnv.DeleteLocalRef (native_p0);
			}

			/// <summary>
			/// Peer table for the callback interface type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/Comm_Bluetooth$Blue2StateCallback", typeof (IBlue2StateCallbackInvoker));

		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/interface[@name='Comm_Bluetooth.SearchCallback']"
		[Register ("com/welverex/api/cls/Comm_Bluetooth$SearchCallback", "", "Com.Welverex.Api.Cls.Comm_Bluetooth/ISearchCallbackInvoker")]
		public interface ISearchCallback : IJavaObject, IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth']/interface[@name='Comm_Bluetooth.SearchCallback']/method[@name='OnSearch' and count(parameter)=1 and parameter[1][@type='com.welverex.api.cls.CommBlueDev']]"
			[Register ("OnSearch", "(Lcom/welverex/api/cls/CommBlueDev;)V", "GetOnSearch_Lcom_welverex_api_cls_CommBlueDev_Handler:Com.Welverex.Api.Cls.Comm_Bluetooth/ISearchCallbackInvoker, BrilaZo")]
			void OnSearch (CommBlueDev p0);

		}

		/// <summary>
		/// Wraps a Java object implementing SearchCallback that has no C# peer, so it can be used
		/// as ISearchCallback.
		/// </summary>
		[global::Android.Runtime.Register ("com/welverex/api/cls/Comm_Bluetooth$SearchCallback", DoNotGenerateAcw=true)]
		internal class ISearchCallbackInvoker : global::Java.Lang.Object, ISearchCallback {

			/// <summary>
			/// Global reference to the concrete Java class, used to find OnSearch.
			/// </summary>
			IntPtr class_ref;

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The SearchCallback interface class, used by Validate.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Returns the concrete class of the wrapped object.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Gets the managed ISearchCallback view of a Java handle.
			/// </summary>
			public static ISearchCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ISearchCallback> (handle, transfer);
			}

			/// <summary>
			/// Rejects handles whose object does not implement SearchCallback, before the base
			/// constructor keeps them.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.welverex.api.cls.Comm_Bluetooth.SearchCallback"));
				return handle;
			}

			/// <summary>
			/// Releases the class reference exactly once, then disposes the base wrapper.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validation happens in the base-constructor argument list, before the body runs.
			/// </summary>
			public ISearchCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Turns the object's class into a global reference and frees the temporary local
				// one.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache for OnSearch(CommBlueDev).
			/// </summary>
			static Delegate cb_OnSearch_Lcom_welverex_api_cls_CommBlueDev_;
#pragma warning disable 0169
			static Delegate GetOnSearch_Lcom_welverex_api_cls_CommBlueDev_Handler ()
			{
				// One object argument, void return.
				if (cb_OnSearch_Lcom_welverex_api_cls_CommBlueDev_ == null)
					cb_OnSearch_Lcom_welverex_api_cls_CommBlueDev_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSearch_Lcom_welverex_api_cls_CommBlueDev_);
				return cb_OnSearch_Lcom_welverex_api_cls_CommBlueDev_;
			}

			/// <summary>
			/// Forwards Java's OnSearch call on a C# implementation's peer to that implementation.
			/// </summary>
			static void n_OnSearch_Lcom_welverex_api_cls_CommBlueDev_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Welverex.Api.Cls.Comm_Bluetooth.ISearchCallback __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth.ISearchCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the CommBlueDev argument without taking ownership.
				global::Com.Welverex.Api.Cls.CommBlueDev p0 = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.CommBlueDev> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnSearch (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// OnSearch method ID, cached per invoker after the first call.
			/// </summary>
			IntPtr id_OnSearch_Lcom_welverex_api_cls_CommBlueDev_;
			public unsafe void OnSearch (global::Com.Welverex.Api.Cls.CommBlueDev p0)
			{
				// Looked up on the concrete class held in class_ref.
				if (id_OnSearch_Lcom_welverex_api_cls_CommBlueDev_ == IntPtr.Zero)
					id_OnSearch_Lcom_welverex_api_cls_CommBlueDev_ = JNIEnv.GetMethodID (class_ref, "OnSearch", "(Lcom/welverex/api/cls/CommBlueDev;)V");
				JValue* __args = stackalloc JValue [1];
				// JValue carries p0's JNI handle. No new local reference is created, so unlike
				// OnState nothing needs deleting afterwards.
				__args [0] = new JValue (p0);
				// Calls OnSearch on the wrapped Java object.
				JNIEnv.CallVoidMethod  (Handle, id_OnSearch_Lcom_welverex_api_cls_CommBlueDev_, __args);
			}

			/// <summary>
			/// Peer table for the SearchCallback interface type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/Comm_Bluetooth$SearchCallback", typeof (ISearchCallbackInvoker));

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth.SearchOption']"
		[global::Android.Runtime.Register ("com/welverex/api/cls/Comm_Bluetooth$SearchOption", DoNotGenerateAcw=true)]
		public sealed class SearchOption : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth.SearchOption']/field[@name='BLE']"
			[Register ("BLE")]
			public static global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption Ble {
				// Reads the Java enum constant BLE and returns its managed wrapper, taking over
				// the local reference from the static field read.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption> (_members.StaticFields.GetObjectValue ("BLE.Lcom/welverex/api/cls/Comm_Bluetooth$SearchOption;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth.SearchOption']/field[@name='Blue']"
			[Register ("Blue")]
			public static global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption Blue {
				// Reads the constant named Blue, with mixed case as the Java enum declares it.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption> (_members.StaticFields.GetObjectValue ("Blue.Lcom/welverex/api/cls/Comm_Bluetooth$SearchOption;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI class handle for the enum, resolved through its own _members table.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// The enum's own peer table, separate from the outer class's.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The enum class handle used in threshold checks.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal: outside code gets instances only through Ble, Blue, ValueOf or Values,
			/// never by constructing one.
			/// </summary>
			internal SearchOption (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Keyed by the nested JNI name, with $ between outer and inner class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/Comm_Bluetooth$SearchOption", typeof (SearchOption));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth.SearchOption']/method[@name='value' and count(parameter)=0]"
			[Register ("value", "()I", "")]
			public unsafe int Value ()
			{
				// Key for value() returning int.
				const string __id = "value.()I";
				// Returns the int the Java enum gives for this constant.
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth.SearchOption']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("valueOf", "(I)Lcom/welverex/api/cls/Comm_Bluetooth$SearchOption;", "")]
			public static unsafe global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption ValueOf (int value)
			{
				// Static lookup from an int to a constant.
				const string __id = "valueOf.(I)Lcom/welverex/api/cls/Comm_Bluetooth$SearchOption;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int is passed unchanged.
				__args [0] = new JniArgumentValue (value);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// If Java returns null, GetObject gives null. Otherwise it returns the wrapper and
				// takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth.SearchOption']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/welverex/api/cls/Comm_Bluetooth$SearchOption;", "")]
			public static unsafe global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption ValueOf (string name)
			{
				// The standard Java enum valueOf(String).
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/welverex/api/cls/Comm_Bluetooth$SearchOption;";
				// Java copy of name. A null name becomes Java null.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// An unknown name makes Java's enum valueOf throw IllegalArgumentException,
					// and a null name throws NullPointerException. Both reach C# as Java
					// exceptions.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Wraps the matching constant.
					return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Releases the temporary name string.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='Comm_Bluetooth.SearchOption']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/welverex/api/cls/Comm_Bluetooth$SearchOption;", "")]
			public static unsafe global::Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption[] Values ()
			{
				// Java's values() returns a new array on each call.
				const string __id = "values.()[Lcom/welverex/api/cls/Comm_Bluetooth$SearchOption;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Copies the Java array into a managed array of wrappers, so reordering or
				// replacing entries does not change the enum.
				return (Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Com.Welverex.Api.Cls.Comm_Bluetooth.SearchOption));
			}
		}
	}
}
