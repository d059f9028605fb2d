/*
 * Exposes a Java RFID-service package to C# through the Android JNI bridge: two holders of
 * constants, a Java enum of connection states, and an abstract connector. Each type keeps a static
 * JniPeerMembers table keyed to its Java class name, and its constructors, properties and methods
 * read fields or invoke Java methods through that table. Connector works in both directions: C#
 * reaches Java through ConnectorInvoker when the object came from Java, and Java reaches C#
 * subclasses through n_ callbacks that the Get…Handler methods wrap as delegates on first use. The
 * Connected and Disconnected events share one listener implementor, held by a weak reference and
 * installed with SetConnectionListener.
 */
using System;
using Android.Runtime;
using Com.Honeywell.Rfidservice;
using Java.Interop;
using Java.Lang;

namespace Com.Honeywell.Rfidservice
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/BuildConfig", DoNotGenerateAcw = true)]
	public sealed class BuildConfig : global::Java.Lang.Object
	{
		/// <summary>
		/// Being C# const, these values are copied into calling code when it is built; the Register
		/// attribute only maps each one to its Java field name, and nothing here reads the Java
		/// field at run time.
		/// </summary>
		[global::Android.Runtime.Register("APPLICATION_ID")]
		public const string ApplicationId = "com.honeywell.rfidservice";

		[global::Android.Runtime.Register("BUILD_TYPE")]
		public const string BuildType = "release";

		[global::Android.Runtime.Register("DEBUG")]
		public const bool Debug = false;

		[global::Android.Runtime.Register("FLAVOR")]
		public const string Flavor = "";

		[global::Android.Runtime.Register("VERSION_CODE")]
		public const int VersionCode = 1;

		[global::Android.Runtime.Register("VERSION_NAME")]
		public const string VersionName = "1.0";

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes ownership
		/// of the handle or leaves it with the caller.
		/// </summary>
		internal BuildConfig(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java instance; the base call starts with IntPtr.Zero, so no handle exists
		/// until the steps below attach one.
		/// </summary>
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe BuildConfig() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle here means a Java object is already attached to this wrapper, so
			// returning avoids creating a second Java instance for the same C# object.
			if (((global::Java.Lang.Object)(this)).Handle != global::System.IntPtr.Zero)
				return;

			// Looks up the Java no-argument constructor "()V" for the runtime type and allocates
			// the Java object.
			var o = _members.InstanceMethods.StartCreateInstance("()V", ((object)this).GetType(), null);
			// TransferLocalRef hands the local reference from StartCreateInstance over to this
			// wrapper; this must happen before FinishCreateInstance, which works on this object's
			// handle.
			SetHandle(o.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java "()V" constructor on the newly attached object.
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		/// <summary>
		/// Caches the Java class lookup and the field and method IDs, keyed by "name.signature"
		/// strings; every Java member access in this class goes through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/honeywell/rfidservice/BuildConfig", typeof(BuildConfig));
		/// <summary>
		/// Raw JNI handle of the Java class; new hides the class_ref inherited from the base type.
		/// </summary>
		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		/// <summary>
		/// Makes the base Java.Lang.Object use this class's member table; hidden from the debugger
		/// and from editor completion.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Together with ThresholdType, tells the base binding which Java class and C# type declare
		/// these members, so calls made on instances of subclasses are dispatched against the right
		/// class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='Common']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/Common", DoNotGenerateAcw = true)]
	public class Common : global::Java.Lang.Object
	{
		/// <summary>
		/// The action strings all begin with ActionPrefix: "HON_RFID_" followed by "DEV_CONNECTED"
		/// gives ActionDeviceConnected.
		/// </summary>
		[global::Android.Runtime.Register("ACTION_DEVICE_CONNECTED")]
		public const string ActionDeviceConnected = "HON_RFID_DEV_CONNECTED";

		[global::Android.Runtime.Register("ACTION_DEVICE_DISCONNECTED")]
		public const string ActionDeviceDisconnected = "HON_RFID_DEV_DISCONNECTED";

		[global::Android.Runtime.Register("ACTION_PREFIX")]
		public const string ActionPrefix = "HON_RFID_";

		[global::Android.Runtime.Register("ACTION_RECV_AUTH_DATA")]
		public const string ActionRecvAuthData = "HON_RFID_RECV_AUTH_DATA";

		/// <summary>
		/// A compile-time constant like the others, so callers see false without any JNI call.
		/// </summary>
		[global::Android.Runtime.Register("DEVICE_AUTHENTICATION")]
		public const bool DeviceAuthentication = (bool)false;

		/// <summary>
		/// Unlike the constants above, this is a live Java static field: each get and set crosses
		/// JNI, so the value is shared with any Java code that reads or writes regionId.
		/// </summary>
		[global::Android.Runtime.Register("regionId")]
		public static int RegionId
		{
			get
			{
				// ".I" is the JNI type descriptor for int, so the Java field has to be declared as
				// an int.
				return _members.StaticFields.GetInt32Value("regionId.I");
			}
			set
			{
				// Writes straight into the Java static field; Java code reading regionId afterward
				// sees the new value.
				_members.StaticFields.SetValue("regionId.I", value);
			}
		}

		/// <summary>
		/// Protected rather than internal, so subclasses can also wrap references they receive from
		/// Java.
		/// </summary>
		protected Common(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Common is not sealed, so GetType() below can be a C# subclass, and the Java class that
		/// gets created is the one registered for that subclass.
		/// </summary>
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe Common() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already attached, so only one Java instance
			// backs this wrapper.
			if (((global::Java.Lang.Object)(this)).Handle != global::System.IntPtr.Zero)
				return;

			var o = _members.InstanceMethods.StartCreateInstance("()V", ((object)this).GetType(), null);
			// The wrapper takes over the local reference before FinishCreateInstance runs the Java
			// constructor.
			SetHandle(o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		/// <summary>
		/// Member table for the Java Common class; RegionId reads and writes its field through
		/// this.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/honeywell/rfidservice/Common", typeof(Common));
		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='ConnectionState']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/ConnectionState", DoNotGenerateAcw = true)]
	public sealed class ConnectionState : global::Java.Lang.Enum
	{
		/// <summary>
		/// Each read fetches the Java enum constant from its static field and wraps it;
		/// TransferLocalRef lets the wrapper take over the local reference that the field read
		/// returned.
		/// </summary>
		[global::Android.Runtime.Register("STATE_CONNECTED")]
		public static global::Com.Honeywell.Rfidservice.ConnectionState StateConnected
		{
			get
			{
				return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState>(_members.StaticFields.GetObjectValue("STATE_CONNECTED.Lcom/honeywell/rfidservice/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lookup as StateConnected, against the STATE_CONNECTING field.
		/// </summary>
		[global::Android.Runtime.Register("STATE_CONNECTING")]
		public static global::Com.Honeywell.Rfidservice.ConnectionState StateConnecting
		{
			get
			{
				return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState>(_members.StaticFields.GetObjectValue("STATE_CONNECTING.Lcom/honeywell/rfidservice/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lookup, against the STATE_DISCONNECTED field.
		/// </summary>
		[global::Android.Runtime.Register("STATE_DISCONNECTED")]
		public static global::Com.Honeywell.Rfidservice.ConnectionState StateDisconnected
		{
			get
			{
				return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState>(_members.StaticFields.GetObjectValue("STATE_DISCONNECTED.Lcom/honeywell/rfidservice/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lookup, against the STATE_DISCONNECTING field.
		/// </summary>
		[global::Android.Runtime.Register("STATE_DISCONNECTING")]
		public static global::Com.Honeywell.Rfidservice.ConnectionState StateDisconnecting
		{
			get
			{
				return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState>(_members.StaticFields.GetObjectValue("STATE_DISCONNECTING.Lcom/honeywell/rfidservice/ConnectionState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The only constructor is internal and wraps an existing handle, so instances come only
		/// from the Java enum's own constants.
		/// </summary>
		internal ConnectionState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Member table used by the constant properties, ValueOf and Values.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/honeywell/rfidservice/ConnectionState", typeof(ConnectionState));
		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Resolves a constant by its Java name, for example "STATE_CONNECTED"; for a name that
		/// matches no constant, Java's enum valueOf throws, and that exception reaches the C#
		/// caller.
		/// </summary>
		[global::Android.Runtime.Register("valueOf", "(Ljava/lang/String;)Lcom/honeywell/rfidservice/ConnectionState;", "")]
		public static unsafe global::Com.Honeywell.Rfidservice.ConnectionState ValueOf(string name)
		{
			// NewString creates a local Java string reference that must be freed; the finally
			// block frees it even when the call throws.
			IntPtr native_name = JNIEnv.NewString(name);
			try 
			{
				// The argument block is on the stack and lives only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue(native_name);
				// The key must match the Java name and signature exactly, or the method lookup
				// fails.
				var __rm = _members.StaticMethods.InvokeObjectMethod("valueOf.(Ljava/lang/String;)Lcom/honeywell/rfidservice/ConnectionState;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.ConnectionState>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deleted after the call, since Java needs the string only while valueOf runs.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <summary>
		/// Java's enum values() builds a new array on each call, and GetArray copies its elements
		/// into a fresh C# array, so changing the result does not affect later calls.
		/// </summary>
		[global::Android.Runtime.Register("values", "()[Lcom/honeywell/rfidservice/ConnectionState;", "")]
		public static unsafe global::Com.Honeywell.Rfidservice.ConnectionState[] Values()
		{
			return ((global::Com.Honeywell.Rfidservice.ConnectionState[]) JNIEnv.GetArray(_members.StaticMethods.InvokeObjectMethod("values.()[Lcom/honeywell/rfidservice/ConnectionState;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof(global::Com.Honeywell.Rfidservice.ConnectionState)));
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='Connector']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/Connector", DoNotGenerateAcw = true)]
	public abstract class Connector : global::Java.Lang.Object
	{
		/// <summary>
		/// Weak reference to the listener implementor shared by Connected and Disconnected;
		/// subscribing to both events reuses one implementor, so only one Java listener is
		/// installed.
		/// </summary>
		global::System.WeakReference weak_implementor_SetConnectionListener;

		/// <summary>
		/// Abstract: a C# subclass implements it, and Java calls reach that override through
		/// n_Connect…; objects created in Java are wrapped as ConnectorInvoker, which forwards to
		/// the Java method instead.
		/// </summary>
		[global::Android.Runtime.Register("connect", "(Landroid/content/Context;Ljava/lang/Object;)Z", "GetConnect_Landroid_content_Context_Ljava_lang_Object_Handler")]
		public abstract bool Connect(global::Android.Content.Context? p0, global::Java.Lang.Object? p1);

		/// <summary>
		/// Java reaches C# overrides through n_Disconnect; the boolean result goes back unchanged.
		/// </summary>
		[global::Android.Runtime.Register("disconnect", "()Z", "GetDisconnectHandler")]
		public abstract bool Disconnect();

		/// <summary>
		/// Java reaches C# overrides through n_Send; a null message comes through as null.
		/// </summary>
		[global::Android.Runtime.Register("send", "(Lcom/honeywell/rfidservice/Message;)Z", "GetSend_Lcom_honeywell_rfidservice_Message_Handler")]
		public abstract bool Send(global::Com.Honeywell.Rfidservice.Message? p0);

		/// <summary>
		/// Reads and writes the Java protected field directly, without calling
		/// setConnectionListener.
		/// </summary>
		[global::Android.Runtime.Register("mConnectionListener")]
		protected global::Com.Honeywell.Rfidservice.IConnectionListener? MConnectionListener
		{
			get
			{
				const string __id = "mConnectionListener.Lcom/honeywell/rfidservice/ConnectionListener;";
				var __v = _members.InstanceFields.GetObjectValue(__id, this);
				// A Java null in the field gives a zero handle, which GetObject turns into a C#
				// null.
				return global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IConnectionListener>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				const string __id = "mConnectionListener.Lcom/honeywell/rfidservice/ConnectionListener;";
				// A null value yields a zero handle, which stores Java null; the temporary local
				// reference is freed in finally once the Java field holds the object.
				IntPtr native_value = JNIEnv.ToLocalJniHandle(value);
				try
				{
					_members.InstanceFields.SetValue(__id, this, new JniObjectReference(native_value));
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		/// <summary>
		/// Used by ConnectorInvoker and subclasses to wrap an existing Java Connector.
		/// </summary>
		protected Connector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Connector is abstract, so GetType() is always a C# subclass, and the Java object created
		/// is of the class registered for that subclass; that is what sends Java calls of connect,
		/// disconnect and send to the C# overrides.
		/// </summary>
		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public unsafe Connector() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached to this wrapper.
			if (((global::Java.Lang.Object)(this)).Handle != global::System.IntPtr.Zero)
				return;

			var o = _members.InstanceMethods.StartCreateInstance("()V", ((object)this).GetType(), null);
			SetHandle(o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance("()V", this, null);
		}

		/// <summary>
		/// Member table for the Java Connector class; the Register attributes and the n_ callbacks
		/// below depend on these names and signatures.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/honeywell/rfidservice/Connector", typeof(Connector));
		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		/// <summary>
		/// Delegate caches, null until the matching Get…Handler method is first called; each is
		/// then created once and reused.
		/// </summary>
		static global::System.Delegate? cb_connect_Landroid_content_Context_Ljava_lang_Object_;
		static global::System.Delegate? cb_disconnect;
		static global::System.Delegate? cb_removeConnctionListener;
		static global::System.Delegate? cb_send_Lcom_honeywell_rfidservice_Message_;
		static global::System.Delegate? cb_setConnectionListener_Lcom_honeywell_rfidservice_ConnectionListener_;
		/// <summary>
		/// Named in the Register attribute on Connect; when a C# subclass is registered with Java,
		/// this supplies the delegate, wrapped by JNINativeWrapper, that becomes the native body of
		/// connect.
		/// </summary>
		static global::System.Delegate GetConnect_Landroid_content_Context_Ljava_lang_Object_Handler()
		{
			// Builds the delegate only on first use; later calls return the cached one.
			if (cb_connect_Landroid_content_Context_Ljava_lang_Object_ is null)
				cb_connect_Landroid_content_Context_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_Z(n_Connect_Landroid_content_Context_Ljava_lang_Object_));
			return cb_connect_Landroid_content_Context_Ljava_lang_Object_;
		}

		/// <summary>
		/// Entry point when Java calls connect: finds the C# object behind native__this and wraps
		/// both arguments with DoNotTransfer, because the JNI caller still owns those references.
		/// </summary>
		static bool n_Connect_Landroid_content_Context_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Connector>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context>(native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(native_p1, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch runs the subclass's Connect override, and its boolean goes back to
			// Java.
			bool __result = __this.Connect(p0, p1);
			return __result;
		}

		/// <summary>
		/// Supplies the native delegate for disconnect, created once and cached.
		/// </summary>
		static global::System.Delegate GetDisconnectHandler()
		{
			if (cb_disconnect is null)
				cb_disconnect = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_Disconnect));
			return cb_disconnect;
		}

		/// <summary>
		/// Entry point when Java calls disconnect; the result of the C# override is returned to
		/// Java.
		/// </summary>
		static bool n_Disconnect(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Connector>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			bool __result = __this.Disconnect();
			return __result;
		}

		/// <summary>
		/// Unlike the abstract methods, removeConnctionListener has a Java body, so this delegate
		/// matters only when a C# subclass overrides RemoveConnctionListener.
		/// </summary>
		static global::System.Delegate GetRemoveConnctionListenerHandler()
		{
			if (cb_removeConnctionListener is null)
				cb_removeConnctionListener = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_RemoveConnctionListener));
			return cb_removeConnctionListener;
		}

		/// <summary>
		/// Entry point when Java calls removeConnctionListener on an object backed by a C#
		/// subclass.
		/// </summary>
		static void n_RemoveConnctionListener(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Connector>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveConnctionListener();
		}

		/// <summary>
		/// Calls the Java method; InvokeVirtualVoidMethod uses the threshold settings to pick
		/// virtual or nonvirtual dispatch, so a C# override that calls base reaches the Java body
		/// and does not loop back into itself.
		/// </summary>
		[global::Android.Runtime.Register("removeConnctionListener", "()V", "GetRemoveConnctionListenerHandler")]
		public virtual unsafe void RemoveConnctionListener()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod("removeConnctionListener.()V", this, null);
		}

		/// <summary>
		/// Supplies the native delegate for send, created once and cached.
		/// </summary>
		static global::System.Delegate GetSend_Lcom_honeywell_rfidservice_Message_Handler()
		{
			if (cb_send_Lcom_honeywell_rfidservice_Message_ is null)
				cb_send_Lcom_honeywell_rfidservice_Message_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_Z(n_Send_Lcom_honeywell_rfidservice_Message_));
			return cb_send_Lcom_honeywell_rfidservice_Message_;
		}

		/// <summary>
		/// Entry point when Java calls send; the Message is wrapped without taking its reference,
		/// and the C# override's result goes back to Java.
		/// </summary>
		static bool n_Send_Lcom_honeywell_rfidservice_Message_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Connector>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Message>(native_p0, JniHandleOwnership.DoNotTransfer);
			bool __result = __this.Send(p0);
			return __result;
		}

		/// <summary>
		/// Supplies the native delegate for setConnectionListener, used only when a C# subclass
		/// overrides SetConnectionListener.
		/// </summary>
		static global::System.Delegate GetSetConnectionListener_Lcom_honeywell_rfidservice_ConnectionListener_Handler()
		{
			if (cb_setConnectionListener_Lcom_honeywell_rfidservice_ConnectionListener_ is null)
				cb_setConnectionListener_Lcom_honeywell_rfidservice_ConnectionListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_SetConnectionListener_Lcom_honeywell_rfidservice_ConnectionListener_));
			return cb_setConnectionListener_Lcom_honeywell_rfidservice_ConnectionListener_;
		}

		/// <summary>
		/// Entry point when Java calls setConnectionListener; a null listener from Java arrives as
		/// null.
		/// </summary>
		static void n_SetConnectionListener_Lcom_honeywell_rfidservice_ConnectionListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_cl)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Connector>(jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var cl = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IConnectionListener>(native_cl, JniHandleOwnership.DoNotTransfer);
			__this.SetConnectionListener(cl);
		}

		/// <summary>
		/// Passing null sends a zero handle, which is Java null; the event remove accessors use
		/// this to clear the listener once no handlers are left.
		/// </summary>
		[global::Android.Runtime.Register("setConnectionListener", "(Lcom/honeywell/rfidservice/ConnectionListener;)V", "GetSetConnectionListener_Lcom_honeywell_rfidservice_ConnectionListener_Handler")]
		public virtual unsafe void SetConnectionListener(global::Com.Honeywell.Rfidservice.IConnectionListener? cl)
		{
			const string __id = "setConnectionListener.(Lcom/honeywell/rfidservice/ConnectionListener;)V";
			try
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((cl == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cl).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
			finally
			{
				// Keeps cl reachable until the Java call returns, so its handle stays valid during
				// the call.
				GC.KeepAlive (cl);
			}
		}

		// event EventHandler<global::Com.Honeywell.Rfidservice.ConnectedEventArgs>? Connected;
		public event global::System.EventHandler<global::Com.Honeywell.Rfidservice.ConnectedEventArgs>? Connected {
			// Reuses the implementor from the weak reference if it is still alive; otherwise
			// creates one, installs it through SetConnectionListener, and then attaches the
			// handler.
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IConnectionListener, global::Com.Honeywell.Rfidservice.IConnectionListenerImplementor>(
						ref weak_implementor_SetConnectionListener,
						__CreateIConnectionListenerImplementor,
						SetConnectionListener,
						(__h) => __h.OnConnectedHandler += value);
			}
			// Detaches the handler; when __IsEmpty reports that the implementor has no handlers
			// left, the listener is cleared with SetConnectionListener(null).
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IConnectionListener, global::Com.Honeywell.Rfidservice.IConnectionListenerImplementor>(
						ref weak_implementor_SetConnectionListener,
						global::Com.Honeywell.Rfidservice.IConnectionListenerImplementor.__IsEmpty,
						(__v) => SetConnectionListener(null),
						(__h) => __h.OnConnectedHandler -= value);
			}
		}

		// event EventHandler<global::Com.Honeywell.Rfidservice.DisconnectedEventArgs>? Disconnected;
		public event global::System.EventHandler<global::Com.Honeywell.Rfidservice.DisconnectedEventArgs>? Disconnected {
			// Adds to the same implementor as Connected, so subscribing here alone also installs
			// the shared listener.
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Honeywell.Rfidservice.IConnectionListener, global::Com.Honeywell.Rfidservice.IConnectionListenerImplementor>(
						ref weak_implementor_SetConnectionListener,
						__CreateIConnectionListenerImplementor,
						SetConnectionListener,
						(__h) => __h.OnDisconnectedHandler += value);
			}
			// Clears the Java listener only once neither event has a handler left.
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Honeywell.Rfidservice.IConnectionListener, global::Com.Honeywell.Rfidservice.IConnectionListenerImplementor>(
						ref weak_implementor_SetConnectionListener,
						global::Com.Honeywell.Rfidservice.IConnectionListenerImplementor.__IsEmpty,
						(__v) => SetConnectionListener(null),
						(__h) => __h.OnDisconnectedHandler -= value);
			}
		}

		// loader function
		global::Com.Honeywell.Rfidservice.IConnectionListenerImplementor __CreateIConnectionListenerImplementor()
		{
			// Called by the add accessors only when no live implementor exists; this connector is
			// passed to the new implementor.
			return new global::Com.Honeywell.Rfidservice.IConnectionListenerImplementor(this);
		}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='Connector']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/Connector", DoNotGenerateAcw = true)]
	internal class ConnectorInvoker : global::Com.Honeywell.Rfidservice.Connector
	{
		/// <summary>
		/// Concrete wrapper for Java Connector objects whose class has no C# subclass; Connector is
		/// abstract, so wrapping such an object needs a concrete type, and this one is registered
		/// under the same Java name.
		/// </summary>
		public ConnectorInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		[global::Android.Runtime.Register("connect", "(Landroid/content/Context;Ljava/lang/Object;)Z", "GetConnect_Landroid_content_Context_Ljava_lang_Object_Handler")]
		public override unsafe bool Connect(global::Android.Content.Context? p0, global::Java.Lang.Object? p1)
		{
			// Forwards the call to the Java object's own connect method.
			const string __id = "connect.(Landroid/content/Context;Ljava/lang/Object;)Z";
			try
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Calls the method virtually on the Java object, so the concrete Java class's
				// connect runs.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, __args);
				return __rm;
			}
			finally
			{
				// Keeps both arguments reachable until Java returns, so their handles stay valid
				// during the call.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		[global::Android.Runtime.Register("disconnect", "()Z", "GetDisconnectHandler")]
		public override unsafe bool Disconnect()
		{
			const string __id = "disconnect.()Z";
			// No arguments are needed, so null is passed for the argument block.
			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, null);
			return __rm;
		}

		[global::Android.Runtime.Register("send", "(Lcom/honeywell/rfidservice/Message;)Z", "GetSend_Lcom_honeywell_rfidservice_Message_Handler")]
		public override unsafe bool Send(global::Com.Honeywell.Rfidservice.Message? p0)
		{
			const string __id = "send.(Lcom/honeywell/rfidservice/Message;)Z";
			try
			{
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null message is sent as Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod(__id, this, __args);
				return __rm;
			}
			finally
			{
				// Keeps the message reachable until send returns.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Keyed to the same Java class as Connector but with typeof(ConnectorInvoker), so
		/// ManagedPeerType reports the invoker; ThresholdClass is not overridden, so Connector's,
		/// which refers to the same Java class, applies.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/honeywell/rfidservice/Connector", typeof(ConnectorInvoker));

		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <summary>
		/// Reports ConnectorInvoker as the C# type that declares these members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;
	}
}
