/*
 * Exposes a Java tag-reader class to managed code through JNI and lets managed subclasses stand in
 * for it when Java calls into them. Every Java member is reached through the shared _members
 * table, which looks up field and method IDs by the "name.signature" strings held in each __id
 * constant. Calls run in two directions. Concrete virtual methods marshal their arguments and
 * invoke the Java method. Each Get…Handler builds a cached delegate that Java calls back into, and
 * its n_ function finds the managed peer and runs the managed override. The three events are
 * layered on the add/remove listener methods, and the nested GpioPin and Region types wrap a Java
 * value class and a Java enum.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Com.Communication.Inf;
using Com.Honeywell.Rfidservice;
using Com.Garveza;
using static Com.Garveza.Custom;
using Com.Thingmagic;
using Java.Lang;
using Java.Util;

namespace Com.Thingmagic
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='Reader']"
	[global::Android.Runtime.Register("com/thingmagic/Reader", DoNotGenerateAcw = true)]
	public abstract class Reader : global::Java.Lang.Object
	{
		/// <summary>
		/// Binds the managed Reader type to the Java class "com/thingmagic/Reader". Every field
		/// access and method call below passes an __id key into this table, which resolves and
		/// caches the JNI field or method ID, so the key must match the Java name and JNI signature
		/// exactly. A typo only fails at run time, when the lookup throws.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Reader", typeof(Reader));

		/// <summary>
		/// Maps to the Java instance field readExceptionListeners of type java.util.List. Each get
		/// returns a new managed wrapper around the Java list, not a snapshot, so changes made
		/// through the wrapper reach the Java field's list.
		/// </summary>
		[Register("readExceptionListeners")]
		protected global::System.Collections.IList ReadExceptionListeners
		{
			get
			{
				const string __id = "readExceptionListeners.Ljava/util/List;";

				var __v = _members.InstanceFields.GetObjectValue(__id, this);
				// TransferLocalRef hands the local reference from GetObjectValue to the JavaList
				// wrapper, which releases it. Without this the reference would leak in the JNI
				// local reference table on every read.
				return global::Android.Runtime.JavaList.FromJniHandle(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				const string __id = "readExceptionListeners.Ljava/util/List;";

				// ToLocalJniHandle turns the managed IList into a Java list local reference. The
				// setter owns that reference, so it must delete it itself.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle(value);
				try
				{
					_members.InstanceFields.SetValue(__id, this, new global::Java.Interop.JniObjectReference(native_value));
				}
				finally
				{
					// Runs even if SetValue throws. The Java field keeps its own reference to the
					// list, so dropping this local one does not free the list.
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		/// <summary>
		/// Same get/set marshalling as ReadExceptionListeners, bound to the Java field
		/// readListeners.
		/// </summary>
		[Register("readListeners")]
		protected global::System.Collections.IList ReadListeners
		{
			get
			{
				const string __id = "readListeners.Ljava/util/List;";

				var __v = _members.InstanceFields.GetObjectValue(__id, this);
				return global::Android.Runtime.JavaList.FromJniHandle(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set
			{
				const string __id = "readListeners.Ljava/util/List;";

				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle(value);
				try
				{
					_members.InstanceFields.SetValue(__id, this, new global::Java.Interop.JniObjectReference(native_value));
				}
				finally
				{
					JNIEnv.DeleteLocalRef(native_value);
				}
			}
		}

		/// <summary>
		/// JNI class handle of the bound Java class, for code in this assembly that needs the
		/// jclass directly, for example to look up members or test instance types.
		/// </summary>
		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Lets the Java.Interop base code find the member table for this type. It is hidden from
		/// the editor and debugger because it is plumbing, not reader API.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime the declaring Java class and managed
		/// type. When a call arrives on an instance of a managed subclass, the bound Java method is
		/// invoked non-virtually. A managed override that calls its base method therefore reaches
		/// the Java code and does not recurse back into itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object. transfer says whether this wrapper
		/// takes over javaReference or only copies it.
		/// </summary>
		protected Reader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Each cb_ field caches one callback delegate. A static field also keeps the delegate
		/// reachable for as long as Java may hold the native function pointer made from it.
		/// </summary>
		static Delegate cb_AsyncStartReading___I;
		static Delegate GetAsyncStartReading___IHandler()
		{
			// Created on first request and reused afterwards. JNINativeWrapper wraps the n_ method
			// so it can be registered as the native implementation of the Java method.
			if (cb_AsyncStartReading___I == null)
				cb_AsyncStartReading___I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_AsyncStartReading___I));
			return cb_AsyncStartReading___I;
		}

		/// <summary>
		/// Entry point Java calls for AsyncStartReading__. It finds the managed object behind
		/// native__this and forwards the int unchanged.
		/// </summary>
		static void n_AsyncStartReading___I(IntPtr jnienv, IntPtr native__this, int p0)
		{
			// DoNotTransfer because the jobject belongs to the calling Java frame. Taking
			// ownership would delete a reference that JNI frees itself.
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AsyncStartReading__(p0);
		}

		/// <summary>
		/// The third Register argument names the handler getter. The runtime calls it when a
		/// managed subclass overrides this abstract method, so the Java method can reach the
		/// override.
		/// </summary>
		[Register("AsyncStartReading__", "(I)V", "GetAsyncStartReading___IHandler")]
		public abstract void AsyncStartReading__(int p0);

		static Delegate cb_AsyncStopReading__;
		static Delegate GetAsyncStopReading__Handler()
		{
			if (cb_AsyncStopReading__ == null)
				cb_AsyncStopReading__ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_AsyncStopReading__));
			return cb_AsyncStopReading__;
		}

		static void n_AsyncStopReading__(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AsyncStopReading__();
		}

		/// <summary>
		/// No-argument, void calls such as this one use the _JniMarshal_PP_V shape: only the JNI
		/// environment and the receiver are passed.
		/// </summary>
		[Register("AsyncStopReading__", "()V", "GetAsyncStopReading__Handler")]
		public abstract void AsyncStopReading__();

		static Delegate cb_BootApp;
		static Delegate GetBootAppHandler()
		{
			if (cb_BootApp == null)
				cb_BootApp = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_BootApp));
			return cb_BootApp;
		}

		static void n_BootApp(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BootApp();
		}

		/// <summary>
		/// Abstract, so every concrete subclass must supply BootApp. Java calls reach it through
		/// n_BootApp.
		/// </summary>
		[Register("BootApp", "()V", "GetBootAppHandler")]
		public abstract void BootApp();

		static Delegate cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
		static Delegate GetCustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler()
		{
			if (cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ == null)
				cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLLL_L(n_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_));
			return cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
		}

		/// <summary>
		/// Converts the three jobject arguments into managed wrappers and converts the returned
		/// CustomResult back into a jobject. The _JniMarshal_PPLLL_L shape is env, this, three
		/// objects, and an object result.
		/// </summary>
		static IntPtr n_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITagFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomCmdType>(native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomPara>(native_p2, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle makes a fresh local reference for the return value. Java takes
			// ownership of it when the native method returns. A null result becomes a null
			// jobject.
			return JNIEnv.ToLocalJniHandle(__this.CustomCmd__(p0, p1, p2));
		}

		[Register("CustomCmd__", "(Lcom/thingmagic/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;", "GetCustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler")]
		public abstract global::Com.Garveza.Custom.CustomResult CustomCmd__(ITagFilter p0, global::Com.Garveza.Custom.CustomCmdType p1, global::Com.Garveza.Custom.CustomPara p2);

		static Delegate cb_EndTagEvent__;
		static Delegate GetEndTagEvent__Handler()
		{
			if (cb_EndTagEvent__ == null)
				cb_EndTagEvent__ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_EndTagEvent__));
			return cb_EndTagEvent__;
		}

		/// <summary>
		/// The bool result goes straight back to Java as a jboolean. No reference handling is
		/// needed for primitives.
		/// </summary>
		static bool n_EndTagEvent__(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.EndTagEvent__();
		}

		[Register("EndTagEvent__", "()Z", "GetEndTagEvent__Handler")]
		public abstract bool EndTagEvent__();

		static Delegate cb_Eobject;
		static Delegate GetEobjectHandler()
		{
			if (cb_Eobject == null)
				cb_Eobject = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_Eobject));
			return cb_Eobject;
		}

		static IntPtr n_Eobject(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The EventSourceObject from the override is handed to Java as a new local reference.
			// Java sees the same underlying Java object, not a copy.
			return JNIEnv.ToLocalJniHandle(__this.Eobject());
		}

		[Register("Eobject", "()Lcom/garveza/EventSourceObject;", "GetEobjectHandler")]
		public abstract global::Com.Garveza.EventSourceObject Eobject();

		static Delegate cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
		static Delegate GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler()
		{
			if (cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ == null)
				cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_V(n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_));
			return cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
		}

		static void n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.GetString copies the Java string into a managed string. DoNotTransfer leaves
			// the caller's reference in place.
			var p0 = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener>(native_p1, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareLoad__(p0, p1);
		}

		[Register("FirmwareLoad__", "(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", "GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
		public abstract void FirmwareLoad__(string p0, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener p1);

		static Delegate cb_ResetSettings___Z;
		static Delegate GetResetSettings___ZHandler()
		{
			if (cb_ResetSettings___Z == null)
				cb_ResetSettings___Z = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPZ_Z(n_ResetSettings___Z));
			return cb_ResetSettings___Z;
		}

		/// <summary>
		/// The bool p0 and the bool result both pass through unchanged. The meaning of the flag is
		/// left to the subclass that implements ResetSettings__.
		/// </summary>
		static bool n_ResetSettings___Z(IntPtr jnienv, IntPtr native__this, bool p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ResetSettings__(p0);
		}

		[Register("ResetSettings__", "(Z)Z", "GetResetSettings___ZHandler")]
		public abstract bool ResetSettings__(bool p0);

		static Delegate cb_StartTagEvent__;
		static Delegate GetStartTagEvent__Handler()
		{
			if (cb_StartTagEvent__ == null)
				cb_StartTagEvent__ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_Z(n_StartTagEvent__));
			return cb_StartTagEvent__;
		}

		static bool n_StartTagEvent__(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.StartTagEvent__();
		}

		[Register("StartTagEvent__", "()Z", "GetStartTagEvent__Handler")]
		public abstract bool StartTagEvent__();

		static Delegate cb_addReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_;
		static Delegate GetAddReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_Handler()
		{
			if (cb_addReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_ == null)
				cb_addReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_AddReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_));
			return cb_addReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_;
		}

		static void n_AddReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = global::Java.Lang.Object.GetObject<IReadExceptionListener>(native_listener, JniHandleOwnership.DoNotTransfer);
			__this.AddReadExceptionListener(listener);
		}

		/// <summary>
		/// Concrete Java method called from managed code. When the runtime type is a managed
		/// subclass, JniPeerMembers calls it non-virtually, as described at ThresholdClass. This is
		/// the registration step that the ReadException event's add accessor relies on.
		/// </summary>
		[Register("addReadExceptionListener", "(Lcom/thingmagic/ReadExceptionListener;)V", "GetAddReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_Handler")]
		public virtual unsafe void AddReadExceptionListener(IReadExceptionListener listener)
		{
			const string __id = "addReadExceptionListener.(Lcom/thingmagic/ReadExceptionListener;)V";
			try
			{
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				// A null listener is passed to Java as a null jobject. A non-null listener must
				// derive from Java.Lang.Object, otherwise this cast throws InvalidCastException
				// before any Java call is made.
				__args[0] = new global::Java.Interop.JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				// Keeps the managed listener alive until after the Java call returns. Otherwise
				// the collector could finalize it and release the handle that __args still points
				// to.
				GC.KeepAlive(listener);
			}
		}

		static Delegate cb_addReadListener_Lcom_thingmagic_ReadListener_;
		static Delegate GetAddReadListener_Lcom_thingmagic_ReadListener_Handler()
		{
			if (cb_addReadListener_Lcom_thingmagic_ReadListener_ == null)
				cb_addReadListener_Lcom_thingmagic_ReadListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_AddReadListener_Lcom_thingmagic_ReadListener_));
			return cb_addReadListener_Lcom_thingmagic_ReadListener_;
		}

		static void n_AddReadListener_Lcom_thingmagic_ReadListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = global::Java.Lang.Object.GetObject<IReadListener>(native_listener, JniHandleOwnership.DoNotTransfer);
			__this.AddReadListener(listener);
		}

		/// <summary>
		/// Same marshalling as AddReadExceptionListener. The ReadEvent event registers its
		/// implementor through this method.
		/// </summary>
		[Register("addReadListener", "(Lcom/thingmagic/ReadListener;)V", "GetAddReadListener_Lcom_thingmagic_ReadListener_Handler")]
		public virtual unsafe void AddReadListener(IReadListener listener)
		{
			const string __id = "addReadListener.(Lcom/thingmagic/ReadListener;)V";
			try
			{
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(listener);
			}
		}

		static Delegate cb_addTransportListener_Lcom_thingmagic_TransportListener_;
		static Delegate GetAddTransportListener_Lcom_thingmagic_TransportListener_Handler()
		{
			if (cb_addTransportListener_Lcom_thingmagic_TransportListener_ == null)
				cb_addTransportListener_Lcom_thingmagic_TransportListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_AddTransportListener_Lcom_thingmagic_TransportListener_));
			return cb_addTransportListener_Lcom_thingmagic_TransportListener_;
		}

		static void n_AddTransportListener_Lcom_thingmagic_TransportListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITransportListener>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddTransportListener(p0);
		}

		/// <summary>
		/// Abstract, unlike the other two add methods. The Transport event therefore only works
		/// once a subclass implements AddTransportListener and RemoveTransportListener.
		/// </summary>
		[Register("addTransportListener", "(Lcom/thingmagic/TransportListener;)V", "GetAddTransportListener_Lcom_thingmagic_TransportListener_Handler")]
		public abstract void AddTransportListener(ITransportListener p0);

		static Delegate cb_checkConnection;
		static Delegate GetCheckConnectionHandler()
		{
			if (cb_checkConnection == null)
				cb_checkConnection = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_CheckConnection));
			return cb_checkConnection;
		}

		static void n_CheckConnection(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CheckConnection();
		}

		/// <summary>
		/// Protected and virtual. With no arguments, a null argument pointer is passed to Java.
		/// </summary>
		[Register("checkConnection", "()V", "GetCheckConnectionHandler")]
		protected virtual unsafe void CheckConnection()
		{
			const string __id = "checkConnection.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
		}

		static Delegate cb_connect;
		static Delegate GetConnectHandler()
		{
			if (cb_connect == null)
				cb_connect = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_Connect));
			return cb_connect;
		}

		static void n_Connect(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Connect();
		}

		[Register("connect", "()V", "GetConnectHandler")]
		public abstract void Connect();

		/// <summary>
		/// Static Java factory. It returns a Java Reader chosen from the communication object and
		/// the reader type, wrapped as the managed Reader.
		/// </summary>
		[Register("create", "(Lcom/communication/inf/Communication;Lcom/garveza/ReaderType$ReaderTypeE;)Lcom/thingmagic/Reader;", "")]
		public unsafe static global::Com.Thingmagic.Reader Create(global::Com.Communication.Inf.ICommunication comm, global::Com.Garveza.ReaderType.ReaderTypeE type)
		{
			const string __id = "create.(Lcom/communication/inf/Communication;Lcom/garveza/ReaderType$ReaderTypeE;)Lcom/thingmagic/Reader;";
			try
			{
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
				__args[0] = new global::Java.Interop.JniArgumentValue((comm == null) ? IntPtr.Zero : ((global::Java.Lang.Object)comm).Handle);
				// A null comm or type is passed as a null jobject. How the Java factory handles
				// that is decided on the Java side.
				__args[1] = new global::Java.Interop.JniArgumentValue((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object)type).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
				// TransferLocalRef gives the returned local reference to the wrapper. GetObject
				// reuses an existing managed peer for that Java object if one is registered.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Reader>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Both arguments are kept alive past the static call, so their handles stay valid
				// while Java reads them.
				GC.KeepAlive(comm);
				GC.KeepAlive(type);
			}
		}

		static Delegate cb_destroy;
		static Delegate GetDestroyHandler()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_Destroy));
			return cb_destroy;
		}

		static void n_Destroy(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Destroy();
		}

		[Register("destroy", "()V", "GetDestroyHandler")]
		public abstract void Destroy();

		static Delegate cb_firmwareLoad_Ljava_io_InputStream_;
		static Delegate GetFirmwareLoad_Ljava_io_InputStream_Handler()
		{
			if (cb_firmwareLoad_Ljava_io_InputStream_ == null)
				cb_firmwareLoad_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_FirmwareLoad_Ljava_io_InputStream_));
			return cb_firmwareLoad_Ljava_io_InputStream_;
		}

		static void n_FirmwareLoad_Ljava_io_InputStream_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java InputStream as a System.IO.Stream, so the override reads the firmware
			// bytes through ordinary .NET stream calls.
			var p0 = global::Android.Runtime.InputStreamInvoker.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareLoad(p0);
		}

		[Register("firmwareLoad", "(Ljava/io/InputStream;)V", "GetFirmwareLoad_Ljava_io_InputStream_Handler")]
		public abstract void FirmwareLoad(global::System.IO.Stream p0);

		static Delegate cb_gpiGet;
		static Delegate GetGpiGetHandler()
		{
			if (cb_gpiGet == null)
				cb_gpiGet = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GpiGet));
			return cb_gpiGet;
		}

		static IntPtr n_GpiGet(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray builds a new Java array of GpioPin references from the managed array
			// returned by the override, and returns it to Java as a local reference.
			return JNIEnv.NewArray<Reader.GpioPin>(__this.GpiGet());
		}

		[Register("gpiGet", "()[Lcom/thingmagic/Reader$GpioPin;", "GetGpiGetHandler")]
		public abstract Reader.GpioPin[] GpiGet();

		static Delegate cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_;
		static Delegate GetGpoSet_arrayLcom_thingmagic_Reader_GpioPin_Handler()
		{
			if (cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_ == null)
				cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_GpoSet_arrayLcom_thingmagic_Reader_GpioPin_));
			return cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_;
		}

		static void n_GpoSet_arrayLcom_thingmagic_Reader_GpioPin_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the Java array into a new managed array. The override therefore
			// works on a copy, not on the Java array itself.
			var p0 = (Reader.GpioPin[])JNIEnv.GetArray(native_p0, JniHandleOwnership.DoNotTransfer, typeof(Reader.GpioPin));
			__this.GpoSet(p0);
			// After the override runs, its copy is written back into the Java array, so element
			// changes made by GpoSet are visible to the Java caller. This is skipped when Java
			// passed null.
			if (p0 != null)
				JNIEnv.CopyArray<Reader.GpioPin>(p0, native_p0);
		}

		[Register("gpoSet", "([Lcom/thingmagic/Reader$GpioPin;)V", "GetGpoSet_arrayLcom_thingmagic_Reader_GpioPin_Handler")]
		public abstract void GpoSet(Reader.GpioPin[] p0);

		static Delegate cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_;
		static Delegate GetKillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_Handler()
		{
			if (cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_ == null)
				cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_V(n_KillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_));
			return cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_;
		}

		static void n_KillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITagFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<TagAuthentication>(native_p1, JniHandleOwnership.DoNotTransfer);
			__this.KillTag(p0, p1);
		}

		[Register("killTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagAuthentication;)V", "GetKillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_Handler")]
		public abstract void KillTag(ITagFilter p0, TagAuthentication p1);

		static Delegate cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_;
		static Delegate GetLockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_Handler()
		{
			if (cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_ == null)
				cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_V(n_LockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_));
			return cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_;
		}

		static void n_LockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITagFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<TagLockAction>(native_p1, JniHandleOwnership.DoNotTransfer);
			__this.LockTag(p0, p1);
		}

		[Register("lockTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagLockAction;)V", "GetLockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_Handler")]
		public abstract void LockTag(ITagFilter p0, TagLockAction p1);

		static Delegate cb_paramGet_Ljava_lang_String_;
		static Delegate GetParamGet_Ljava_lang_String_Handler()
		{
			if (cb_paramGet_Ljava_lang_String_ == null)
				cb_paramGet_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_L(n_ParamGet_Ljava_lang_String_));
			return cb_paramGet_Ljava_lang_String_;
		}

		static IntPtr n_ParamGet_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var key = JNIEnv.GetString(native_key, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.ParamGet(key));
		}

		/// <summary>
		/// Concrete Java method that reads a parameter by key name. The result is typed only as
		/// Java.Lang.Object, so callers must cast or JavaCast it to the type they expect for that
		/// key.
		/// </summary>
		[Register("paramGet", "(Ljava/lang/String;)Ljava/lang/Object;", "GetParamGet_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object ParamGet(string key)
		{
			const string __id = "paramGet.(Ljava/lang/String;)Ljava/lang/Object;";
			// NewString creates a local reference to a Java copy of the key. It is freed in the
			// finally block after the call, whether the call returns or throws.
			IntPtr native_key = JNIEnv.NewString(key);
			try
			{
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue(native_key);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_key);
			}
		}

		static Delegate cb_paramList;
		static Delegate GetParamListHandler()
		{
			if (cb_paramList == null)
				cb_paramList = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_ParamList));
			return cb_paramList;
		}

		static IntPtr n_ParamList(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray(__this.ParamList());
		}

		/// <summary>
		/// Returns the reader's parameter names. GetArray copies the Java String[] into a managed
		/// string[] and releases the returned local reference.
		/// </summary>
		[Register("paramList", "()[Ljava/lang/String;", "GetParamListHandler")]
		public virtual unsafe string[] ParamList()
		{
			const string __id = "paramList.()[Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
			return (string[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(string));
		}

		static Delegate cb_paramSet_Ljava_lang_String_Ljava_lang_Object_;
		static Delegate GetParamSet_Ljava_lang_String_Ljava_lang_Object_Handler()
		{
			if (cb_paramSet_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_paramSet_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_V(n_ParamSet_Ljava_lang_String_Ljava_lang_Object_));
			return cb_paramSet_Ljava_lang_String_Ljava_lang_Object_;
		}

		static void n_ParamSet_Ljava_lang_String_Ljava_lang_Object_(IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_value)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var key = JNIEnv.GetString(native_key, JniHandleOwnership.DoNotTransfer);
			var value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object>(native_value, JniHandleOwnership.DoNotTransfer);
			__this.ParamSet(key, value);
		}

		/// <summary>
		/// Counterpart of ParamGet. A null value is passed to Java as null.
		/// </summary>
		[Register("paramSet", "(Ljava/lang/String;Ljava/lang/Object;)V", "GetParamSet_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public virtual unsafe void ParamSet(string key, global::Java.Lang.Object value)
		{
			const string __id = "paramSet.(Ljava/lang/String;Ljava/lang/Object;)V";
			IntPtr native_key = JNIEnv.NewString(key);
			try
			{
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
				__args[0] = new global::Java.Interop.JniArgumentValue(native_key);
				__args[1] = new global::Java.Interop.JniArgumentValue((value == null) ? IntPtr.Zero : value.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_key);
				// The key's local reference is deleted, and value is kept alive until the Java
				// call has finished reading its handle.
				GC.KeepAlive(value);
			}
		}

		static Delegate cb_read_J;
		static Delegate GetRead_JHandler()
		{
			if (cb_read_J == null)
				cb_read_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_L(n_Read_J));
			return cb_read_J;
		}

		static IntPtr n_Read_J(IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// TagReadData results from the override are packed into a new Java array of
			// references. What the long argument means is left to the implementation.
			return JNIEnv.NewArray<TagReadData>(__this.Read(p0));
		}

		[Register("read", "(J)[Lcom/thingmagic/TagReadData;", "GetRead_JHandler")]
		public abstract TagReadData[] Read(long p0);

		static Delegate cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III;
		static Delegate GetReadTagMemBytes_Lcom_thingmagic_TagFilter_IIIHandler()
		{
			if (cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III == null)
				cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLIII_L(n_ReadTagMemBytes_Lcom_thingmagic_TagFilter_III));
			return cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III;
		}

		static IntPtr n_ReadTagMemBytes_Lcom_thingmagic_TagFilter_III(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITagFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
			// The byte[] from the override becomes a new Java byte[]. The three int arguments are
			// forwarded unchanged.
			return JNIEnv.NewArray(__this.ReadTagMemBytes(p0, p1, p2, p3));
		}

		[Register("readTagMemBytes", "(Lcom/thingmagic/TagFilter;III)[B", "GetReadTagMemBytes_Lcom_thingmagic_TagFilter_IIIHandler")]
		public abstract byte[] ReadTagMemBytes(ITagFilter p0, int p1, int p2, int p3);

		static Delegate cb_readTagMemWords_Lcom_thingmagic_TagFilter_III;
		static Delegate GetReadTagMemWords_Lcom_thingmagic_TagFilter_IIIHandler()
		{
			if (cb_readTagMemWords_Lcom_thingmagic_TagFilter_III == null)
				cb_readTagMemWords_Lcom_thingmagic_TagFilter_III = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLIII_L(n_ReadTagMemWords_Lcom_thingmagic_TagFilter_III));
			return cb_readTagMemWords_Lcom_thingmagic_TagFilter_III;
		}

		static IntPtr n_ReadTagMemWords_Lcom_thingmagic_TagFilter_III(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITagFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
			// Same as ReadTagMemBytes, but word results are returned to Java as short[].
			return JNIEnv.NewArray(__this.ReadTagMemWords(p0, p1, p2, p3));
		}

		[Register("readTagMemWords", "(Lcom/thingmagic/TagFilter;III)[S", "GetReadTagMemWords_Lcom_thingmagic_TagFilter_IIIHandler")]
		public abstract short[] ReadTagMemWords(ITagFilter p0, int p1, int p2, int p3);

		static Delegate cb_removeReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_;
		static Delegate GetRemoveReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_Handler()
		{
			if (cb_removeReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_ == null)
				cb_removeReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_RemoveReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_));
			return cb_removeReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_;
		}

		static void n_RemoveReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = global::Java.Lang.Object.GetObject<IReadExceptionListener>(native_listener, JniHandleOwnership.DoNotTransfer);
			__this.RemoveReadExceptionListener(listener);
		}

		/// <summary>
		/// Mirrors AddReadExceptionListener. The ReadException event's remove accessor calls this
		/// once its implementor has no handlers left.
		/// </summary>
		[Register("removeReadExceptionListener", "(Lcom/thingmagic/ReadExceptionListener;)V", "GetRemoveReadExceptionListener_Lcom_thingmagic_ReadExceptionListener_Handler")]
		public virtual unsafe void RemoveReadExceptionListener(IReadExceptionListener listener)
		{
			const string __id = "removeReadExceptionListener.(Lcom/thingmagic/ReadExceptionListener;)V";
			try
			{
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(listener);
			}
		}

		static Delegate cb_removeReadListener_Lcom_thingmagic_ReadListener_;
		static Delegate GetRemoveReadListener_Lcom_thingmagic_ReadListener_Handler()
		{
			if (cb_removeReadListener_Lcom_thingmagic_ReadListener_ == null)
				cb_removeReadListener_Lcom_thingmagic_ReadListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_RemoveReadListener_Lcom_thingmagic_ReadListener_));
			return cb_removeReadListener_Lcom_thingmagic_ReadListener_;
		}

		static void n_RemoveReadListener_Lcom_thingmagic_ReadListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = global::Java.Lang.Object.GetObject<IReadListener>(native_listener, JniHandleOwnership.DoNotTransfer);
			__this.RemoveReadListener(listener);
		}

		/// <summary>
		/// Mirrors AddReadListener. The ReadEvent event unregisters its implementor through this
		/// method.
		/// </summary>
		[Register("removeReadListener", "(Lcom/thingmagic/ReadListener;)V", "GetRemoveReadListener_Lcom_thingmagic_ReadListener_Handler")]
		public virtual unsafe void RemoveReadListener(IReadListener listener)
		{
			const string __id = "removeReadListener.(Lcom/thingmagic/ReadListener;)V";
			try
			{
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
				__args[0] = new global::Java.Interop.JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object)listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(listener);
			}
		}

		static Delegate cb_removeTransportListener_Lcom_thingmagic_TransportListener_;
		static Delegate GetRemoveTransportListener_Lcom_thingmagic_TransportListener_Handler()
		{
			if (cb_removeTransportListener_Lcom_thingmagic_TransportListener_ == null)
				cb_removeTransportListener_Lcom_thingmagic_TransportListener_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPL_V(n_RemoveTransportListener_Lcom_thingmagic_TransportListener_));
			return cb_removeTransportListener_Lcom_thingmagic_TransportListener_;
		}

		static void n_RemoveTransportListener_Lcom_thingmagic_TransportListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITransportListener>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveTransportListener(p0);
		}

		[Register("removeTransportListener", "(Lcom/thingmagic/TransportListener;)V", "GetRemoveTransportListener_Lcom_thingmagic_TransportListener_Handler")]
		public abstract void RemoveTransportListener(ITransportListener p0);

		static Delegate cb_startReading;
		static Delegate GetStartReadingHandler()
		{
			if (cb_startReading == null)
				cb_startReading = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_StartReading));
			return cb_startReading;
		}

		static void n_StartReading(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartReading();
		}

		/// <summary>
		/// Concrete Java call with no arguments. Managed subclasses may override it, and Java calls
		/// reach the override through n_StartReading.
		/// </summary>
		[Register("startReading", "()V", "GetStartReadingHandler")]
		public virtual unsafe void StartReading()
		{
			const string __id = "startReading.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
		}

		static Delegate cb_stopReading;
		static Delegate GetStopReadingHandler()
		{
			if (cb_stopReading == null)
				cb_stopReading = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_StopReading));
			return cb_stopReading;
		}

		static void n_StopReading(IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopReading();
		}

		/// <summary>
		/// Counterpart of StartReading, with the same dispatch rules.
		/// </summary>
		[Register("stopReading", "()V", "GetStopReadingHandler")]
		public virtual unsafe void StopReading()
		{
			const string __id = "stopReading.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
		}

		static Delegate cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_;
		static Delegate GetWriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_Handler()
		{
			if (cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_ == null)
				cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_ = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLL_V(n_WriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_));
			return cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_;
		}

		static void n_WriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITagFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<TagData>(native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteTag(p0, p1);
		}

		[Register("writeTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagData;)V", "GetWriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_Handler")]
		public abstract void WriteTag(ITagFilter p0, TagData p1);

		static Delegate cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB;
		static Delegate GetWriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayBHandler()
		{
			if (cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB == null)
				cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLIIL_V(n_WriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB));
			return cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB;
		}

		static void n_WriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, IntPtr native_p3)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITagFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
			// The byte[] argument is copied into managed memory before the override runs.
			var p3 = (byte[])JNIEnv.GetArray(native_p3, JniHandleOwnership.DoNotTransfer, typeof(byte));
			__this.WriteTagMemBytes(p0, p1, p2, p3);
			// Changes the override makes to the byte array are copied back to the Java array
			// afterwards, as in GpoSet.
			if (p3 != null)
				JNIEnv.CopyArray(p3, native_p3);
		}

		[Register("writeTagMemBytes", "(Lcom/thingmagic/TagFilter;II[B)V", "GetWriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayBHandler")]
		public abstract void WriteTagMemBytes(ITagFilter p0, int p1, int p2, byte[] p3);

		static Delegate cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS;
		static Delegate GetWriteTagMemWords_Lcom_thingmagic_TagFilter_IIarraySHandler()
		{
			if (cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS == null)
				cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPLIIL_V(n_WriteTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS));
			return cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS;
		}

		static void n_WriteTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, IntPtr native_p3)
		{
			var __this = global::Java.Lang.Object.GetObject<Reader>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<ITagFilter>(native_p0, JniHandleOwnership.DoNotTransfer);
			// Same copy-in and copy-back as WriteTagMemBytes, for short[] data.
			var p3 = (short[])JNIEnv.GetArray(native_p3, JniHandleOwnership.DoNotTransfer, typeof(short));
			__this.WriteTagMemWords(p0, p1, p2, p3);
			if (p3 != null)
				JNIEnv.CopyArray(p3, native_p3);
		}

		[Register("writeTagMemWords", "(Lcom/thingmagic/TagFilter;II[S)V", "GetWriteTagMemWords_Lcom_thingmagic_TagFilter_IIarraySHandler")]
		public abstract void WriteTagMemWords(ITagFilter p0, int p1, int p2, short[] p3);

		/// <summary>
		/// Holds the single implementor shared by all ReadException handlers. It is held only
		/// through this WeakReference, so once it has been collected the next add creates and
		/// registers a new one.
		/// </summary>
		WeakReference weak_implementor_AddReadExceptionListener;

		public event EventHandler<ReadExceptionEventArgs> ReadException
		{
			add
			{
				// Adds the handler to the existing implementor if one is still alive. Otherwise it
				// creates one with __CreateIReadExceptionListenerImplementor and registers it with
				// Java through AddReadExceptionListener. As a result Java sees at most one
				// listener from this event at a time.
				global::Java.Interop.EventHelper.AddEventHandler<IReadExceptionListener, IReadExceptionListenerImplementor>(
						ref weak_implementor_AddReadExceptionListener,
						__CreateIReadExceptionListenerImplementor,
						AddReadExceptionListener,
						__h => __h.Handler += value);
			}
			remove
			{
				// Removes the handler, and once __IsEmpty reports that the implementor has no
				// handlers left, unregisters it from Java. Removing a handler that was never added
				// leaves the Java registration as it was.
				global::Java.Interop.EventHelper.RemoveEventHandler<IReadExceptionListener, IReadExceptionListenerImplementor>(
						ref weak_implementor_AddReadExceptionListener,
						IReadExceptionListenerImplementor.__IsEmpty,
						__v => RemoveReadExceptionListener(__v),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory passed to EventHelper. The implementor is given this reader, which it uses as
		/// the sender when it raises events.
		/// </summary>
		IReadExceptionListenerImplementor __CreateIReadExceptionListenerImplementor()
		{
			return new IReadExceptionListenerImplementor(this);
		}

		/// <summary>
		/// Same weak single-implementor scheme as ReadException, used for ReadEvent with
		/// AddReadListener and RemoveReadListener.
		/// </summary>
		WeakReference weak_implementor_AddReadListener;

		public event EventHandler<ReadEventArgs> ReadEvent
		{
			add
			{
				global::Java.Interop.EventHelper.AddEventHandler<IReadListener, IReadListenerImplementor>(
						ref weak_implementor_AddReadListener,
						__CreateIReadListenerImplementor,
						AddReadListener,
						__h => __h.Handler += value);
			}
			remove
			{
				global::Java.Interop.EventHelper.RemoveEventHandler<IReadListener, IReadListenerImplementor>(
						ref weak_implementor_AddReadListener,
						IReadListenerImplementor.__IsEmpty,
						__v => RemoveReadListener(__v),
						__h => __h.Handler -= value);
			}
		}

		IReadListenerImplementor __CreateIReadListenerImplementor()
		{
			return new IReadListenerImplementor(this);
		}

		/// <summary>
		/// Same scheme for the Transport event. Registration goes through the abstract
		/// Add/RemoveTransportListener methods.
		/// </summary>
		WeakReference weak_implementor_AddTransportListener;

		public event EventHandler<TransportEventArgs> Transport
		{
			add
			{
				global::Java.Interop.EventHelper.AddEventHandler<ITransportListener, ITransportListenerImplementor>(
						ref weak_implementor_AddTransportListener,
						__CreateITransportListenerImplementor,
						AddTransportListener,
						__h => __h.Handler += value);
			}
			remove
			{
				global::Java.Interop.EventHelper.RemoveEventHandler<ITransportListener, ITransportListenerImplementor>(
						ref weak_implementor_AddTransportListener,
						ITransportListenerImplementor.__IsEmpty,
						__v => RemoveTransportListener(__v),
						__h => __h.Handler -= value);
			}
		}

		ITransportListenerImplementor __CreateITransportListenerImplementor()
		{
			return new ITransportListenerImplementor(this);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='Reader.GpioPin']"
		[Register("com/thingmagic/Reader$GpioPin", DoNotGenerateAcw = true)]
		public class GpioPin : global::Java.Lang.Object
		{
			/// <summary>
			/// Member table for the nested Java class Reader$GpioPin. It is separate from the outer
			/// _members, because field IDs belong to their own class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Reader$GpioPin", typeof(GpioPin));

			/// <summary>
			/// Reads and writes the Java boolean field high directly on each access. Nothing is
			/// cached on the managed side.
			/// </summary>
			[Register("high")]
			public bool High
			{
				get
				{
					const string __id = "high.Z";

					var __v = _members.InstanceFields.GetBooleanValue(__id, this);
					return __v;
				}
				set
				{
					const string __id = "high.Z";

					_members.InstanceFields.SetValue(__id, this, value);
				}
			}

			/// <summary>
			/// Reads and writes the Java int field id on each access. As with High, the Java object
			/// is the only store.
			/// </summary>
			[Register("id")]
			public int Id
			{
				get
				{
					const string __id = "id.I";

					var __v = _members.InstanceFields.GetInt32Value(__id, this);
					return __v;
				}
				set
				{
					const string __id = "id.I";

					_members.InstanceFields.SetValue(__id, this, value);
				}
			}

			internal static IntPtr class_ref
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when the runtime wraps a GpioPin that already exists in Java.
			/// </summary>
			protected GpioPin(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// Creates a new Java GpioPin from an id and a pin level. The base call starts with no
			/// handle, so the body must create the Java object.
			/// </summary>
			[Register(".ctor", "(IZ)V", "")]
			public unsafe GpioPin(int id, bool high) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				const string __id = "(IZ)V";

				// A handle is already set when the runtime is activating this managed object for a
				// Java instance that already exists. Creating a second Java object would then be
				// wrong, so construction stops here.
				if (((global::Java.Lang.Object)this).Handle != IntPtr.Zero)
					return;

				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[2];
				__args[0] = new global::Java.Interop.JniArgumentValue(id);
				__args[1] = new global::Java.Interop.JniArgumentValue(high);
				// Creation is split into two steps. StartCreateInstance allocates the Java object
				// for this runtime type, and SetHandle binds it to the wrapper, so the handle
				// exists before FinishCreateInstance runs the (IZ)V constructor with id and high.
				var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), __args);
				SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(__id, this, __args);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='Reader.Region']"
		[Register("com/thingmagic/Reader$Region", DoNotGenerateAcw = true)]
		public sealed class Region : global::Java.Lang.Enum
		{
			/// <summary>
			/// Member table for the Java enum Reader$Region. Each constant below is read as a
			/// static field through it.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/thingmagic/Reader$Region", typeof(Region));

			/// <summary>
			/// Each constant property reads the Java static field on every access. GetObject
			/// returns the registered managed peer for that enum object when one exists, so
			/// repeated reads can compare by reference.
			/// </summary>
			[Register("EU")]
			public static Reader.Region Eu
			{
				get { return GetField("EU.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("EU2")]
			public static Reader.Region Eu2
			{
				get { return GetField("EU2.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("EU3")]
			public static Reader.Region Eu3
			{
				get { return GetField("EU3.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("IN")]
			public static Reader.Region In
			{
				get { return GetField("IN.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("JP")]
			public static Reader.Region Jp
			{
				get { return GetField("JP.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("KR")]
			public static Reader.Region Kr
			{
				get { return GetField("KR.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("KR2")]
			public static Reader.Region Kr2
			{
				get { return GetField("KR2.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("NA")]
			public static Reader.Region Na
			{
				get { return GetField("NA.Lcom/thingmagic/Reader$Region;"); }
			}

			/// <summary>
			/// NONE and OPEN are ordinary constants here. Nothing in this wrapper treats them
			/// differently from the other regions.
			/// </summary>
			[Register("NONE")]
			public static Reader.Region None
			{
				get { return GetField("NONE.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("OPEN")]
			public static Reader.Region Open
			{
				get { return GetField("OPEN.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("PRC")]
			public static Reader.Region Prc
			{
				get { return GetField("PRC.Lcom/thingmagic/Reader$Region;"); }
			}

			[Register("PRC2")]
			public static Reader.Region Prc2
			{
				get { return GetField("PRC2.Lcom/thingmagic/Reader$Region;"); }
			}

			/// <summary>
			/// Looks up one static Region field by its "NAME.signature" key, and transfers the
			/// returned local reference to the wrapper.
			/// </summary>
			static Reader.Region GetField(string __id)
			{
				var __v = _members.StaticFields.GetObjectValue(__id);
				return global::Java.Lang.Object.GetObject<Reader.Region>(__v.Handle, JniHandleOwnership.TransferLocalRef);
			}

			internal static IntPtr class_ref
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers
			{
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass
			{
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType
			{
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, because Region values only come from Java. Managed code cannot create new
			/// enum constants.
			/// </summary>
			internal Region(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// Calls the Java enum's valueOf. The name must match a constant's Java name exactly,
			/// for example "EU2", not the managed property name Eu2. An unknown name makes the Java
			/// side throw IllegalArgumentException.
			/// </summary>
			[Register("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Reader$Region;", "")]
			public static unsafe Reader.Region ValueOf(string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/thingmagic/Reader$Region;";
				IntPtr native_name = JNIEnv.NewString(name);
				try
				{
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
					__args[0] = new global::Java.Interop.JniArgumentValue(native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
					return global::Java.Lang.Object.GetObject<Reader.Region>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
				finally
				{
					// Frees the Java copy of the name after the lookup, whether it succeeded or
					// threw.
					JNIEnv.DeleteLocalRef(native_name);
				}
			}

			/// <summary>
			/// Returns all constants in the Java enum's declaration order, which need not match the
			/// order of the properties above. Each call builds a new managed array from the Java
			/// array.
			/// </summary>
			[Register("values", "()[Lcom/thingmagic/Reader$Region;", "")]
			public static unsafe Reader.Region[] Values()
			{
				const string __id = "values.()[Lcom/thingmagic/Reader$Region;";
				var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
				return (Reader.Region[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(Reader.Region));
			}
		}
	}
}
