/*
 * Wraps a Java reader object so managed code can call its reading, tag memory, GPIO, firmware,
 * parameter and connection methods, and lets Java call back into managed overrides of those same
 * methods. Each Java method is served by three cooperating members: a public method that packs its
 * arguments into JNI values and invokes the Java method through the shared _members table; a
 * static n_ method that Java enters when the call must reach a managed override, which unwraps the
 * raw handles and calls the virtual member; and a Get...Handler method that builds the delegate
 * for that n_ method once and caches it in a static cb_ field. The Register attribute on each
 * public method ties the Java name and JNI descriptor to the handler name. Strings and arrays
 * cross the boundary as copies, so array arguments are copied back after each call to carry
 * changes made on the other side. The Transport event puts .NET event handlers on top of
 * AddTransportListener and RemoveTransportListener.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {
	/// <summary>
	/// DoNotGenerateAcw=true means no Java wrapper class is emitted for this type, so the Java
	/// class named here must already exist on the Java side; this class is its managed peer and
	/// extends the managed Reader peer.
	/// </summary>
	[global::Android.Runtime.Register ("com/thingmagic/RqlReader", DoNotGenerateAcw=true)]
	public class RqlReader : global::Com.Thingmagic.Reader {
		/// <summary>
		/// Cached delegate for n_AsyncStartReading___I. It stays null until its handler is first
		/// requested and is then reused for every later request; each cb_ field below follows the
		/// same pattern for its own n_ method.
		/// </summary>
		static Delegate? cb_AsyncStartReading___I;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on AsyncStartReading__, which is
		/// how the runtime finds it when a managed override must be connected to the Java method.
		/// The cast to _JniMarshal_PPI_V must match the n_ method's parameters (environment,
		/// receiver, int) and its void return, or the delegate cannot be built.
		/// </summary>
		static Delegate GetAsyncStartReading___IHandler ()
		{
			if (cb_AsyncStartReading___I == null)
				cb_AsyncStartReading___I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_AsyncStartReading___I);
			return cb_AsyncStartReading___I;
		}

		/// <summary>
		/// Java enters here with its environment pointer and a handle to the receiving object.
		/// GetObject with DoNotTransfer finds or creates the managed peer without taking over the
		/// borrowed handle, and the virtual call then reaches the most-derived managed override of
		/// AsyncStartReading__; the int option passes through unchanged.
		/// </summary>
		static void n_AsyncStartReading___I (IntPtr jnienv, IntPtr native__this, int option)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AsyncStartReading__ (option);
		}
#pragma warning restore 0169

		static Delegate? cb_AsyncStopReading__;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy build-and-cache as above; the marshal type has no extra parameter because
		/// AsyncStopReading__ takes no arguments.
		/// </summary>
		static Delegate GetAsyncStopReading__Handler ()
		{
			if (cb_AsyncStopReading__ == null)
				cb_AsyncStopReading__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_AsyncStopReading__);
			return cb_AsyncStopReading__;
		}

		/// <summary>
		/// Resolves the managed peer from the borrowed receiver handle and forwards the call with
		/// no arguments.
		/// </summary>
		static void n_AsyncStopReading__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AsyncStopReading__ ();
		}
#pragma warning restore 0169

		static Delegate? cb_BootApp;
#pragma warning disable 0169
		/// <summary>
		/// Handler for BootApp; the delegate is created on first use and returned from cb_BootApp
		/// afterwards.
		/// </summary>
		static Delegate GetBootAppHandler ()
		{
			if (cb_BootApp == null)
				cb_BootApp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_BootApp);
			return cb_BootApp;
		}

		/// <summary>
		/// Forwards a Java call of BootApp to the managed override on the resolved peer.
		/// </summary>
		static void n_BootApp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BootApp ();
		}
#pragma warning restore 0169

		static Delegate? cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for CustomCmd__; its marshal type takes three object handles and returns one,
		/// matching the n_ method below.
		/// </summary>
		static Delegate GetCustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler ()
		{
			if (cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ == null)
				cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_);
			return cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
		}

		/// <summary>
		/// Each of the three object arguments is unwrapped with DoNotTransfer, so the Java caller
		/// keeps its references. A Java null arrives as a managed null; the ! only quiets
		/// nullability analysis, so the override can still receive nulls. The CustomResult goes
		/// back to Java as a new local reference from ToLocalJniHandle, which is IntPtr.Zero when
		/// the override returns null.
		/// </summary>
		static IntPtr n_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_type, IntPtr native_para)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomCmdType? type = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomCmdType> (native_type, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomPara? para = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomPara> (native_para, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomResult __ret = __this.CustomCmd__ (target!, type!, para!);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static Delegate? cb_EndTagEvent__;
#pragma warning disable 0169
		/// <summary>
		/// Handler for EndTagEvent__; its delegate returns a boolean to Java.
		/// </summary>
		static Delegate GetEndTagEvent__Handler ()
		{
			if (cb_EndTagEvent__ == null)
				cb_EndTagEvent__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_EndTagEvent__);
			return cb_EndTagEvent__;
		}

		/// <summary>
		/// The override's bool is returned to Java unchanged.
		/// </summary>
		static bool n_EndTagEvent__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.EndTagEvent__ ();
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_Eobject;
#pragma warning disable 0169
		/// <summary>
		/// Handler for Eobject, whose delegate returns an object handle.
		/// </summary>
		static Delegate GetEobjectHandler ()
		{
			if (cb_Eobject == null)
				cb_Eobject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Eobject);
			return cb_Eobject;
		}

		/// <summary>
		/// The EventSourceObject from the override is handed to Java as a fresh local reference, or
		/// IntPtr.Zero when it is null.
		/// </summary>
		static IntPtr n_Eobject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.EventSourceObject __ret = __this.Eobject ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static Delegate? cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for the two-argument FirmwareLoad__ overload; a separate handler exists for the
		/// stream overload further down.
		/// </summary>
		static Delegate GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler ()
		{
			if (cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ == null)
				cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_);
			return cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
		}

		/// <summary>
		/// GetString copies the Java string into a managed string and leaves the Java reference
		/// with the caller; the listener handle is wrapped as IRfidFirmwareUpdateListener, and
		/// either may be null.
		/// </summary>
		static void n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmware, IntPtr native_listener)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? firmware = JNIEnv.GetString (native_firmware, JniHandleOwnership.DoNotTransfer);
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener? listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareLoad__ (firmware!, listener!);
		}
#pragma warning restore 0169

		static Delegate? cb_ResetSettings___Z;
#pragma warning disable 0169
		/// <summary>
		/// Handler for ResetSettings__, which takes and returns a boolean.
		/// </summary>
		static Delegate GetResetSettings___ZHandler ()
		{
			if (cb_ResetSettings___Z == null)
				cb_ResetSettings___Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_ResetSettings___Z);
			return cb_ResetSettings___Z;
		}

		/// <summary>
		/// The boolean flag goes to the override and its boolean result comes back to Java
		/// unchanged.
		/// </summary>
		static bool n_ResetSettings___Z (IntPtr jnienv, IntPtr native__this, bool bl)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.ResetSettings__ (bl);
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_StartTagEvent__;
#pragma warning disable 0169
		/// <summary>
		/// Handler for StartTagEvent__.
		/// </summary>
		static Delegate GetStartTagEvent__Handler ()
		{
			if (cb_StartTagEvent__ == null)
				cb_StartTagEvent__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_StartTagEvent__);
			return cb_StartTagEvent__;
		}

		/// <summary>
		/// Returns the override's boolean directly to the Java caller.
		/// </summary>
		static bool n_StartTagEvent__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.StartTagEvent__ ();
			return __ret;
		}
#pragma warning restore 0169

		static Delegate? cb_addTransportListener_Lcom_thingmagic_TransportListener_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for addTransportListener; the field name keeps the Java spelling while the n_
		/// method uses the managed one.
		/// </summary>
		static Delegate GetAddTransportListener_Lcom_thingmagic_TransportListener_Handler ()
		{
			if (cb_addTransportListener_Lcom_thingmagic_TransportListener_ == null)
				cb_addTransportListener_Lcom_thingmagic_TransportListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddTransportListener_Lcom_thingmagic_TransportListener_);
			return cb_addTransportListener_Lcom_thingmagic_TransportListener_;
		}

		/// <summary>
		/// Wraps the listener handle as ITransportListener and passes it to the managed
		/// AddTransportListener, which may be an override.
		/// </summary>
		static void n_AddTransportListener_Lcom_thingmagic_TransportListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_l)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITransportListener? l = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITransportListener> (native_l, JniHandleOwnership.DoNotTransfer);
			__this.AddTransportListener (l!);
		}
#pragma warning restore 0169

		static Delegate? cb_cmdGetParam_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for cmdGetParam, which takes and returns a string.
		/// </summary>
		static Delegate GetCmdGetParam_Ljava_lang_String_Handler ()
		{
			if (cb_cmdGetParam_Ljava_lang_String_ == null)
				cb_cmdGetParam_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CmdGetParam_Ljava_lang_String_);
			return cb_cmdGetParam_Ljava_lang_String_;
		}

		/// <summary>
		/// The field name is copied in from Java; the managed result is copied out through
		/// NewString into a new local reference that Java receives, IntPtr.Zero if the override
		/// returns null.
		/// </summary>
		static IntPtr n_CmdGetParam_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_field)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? field = JNIEnv.GetString (native_field, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.CmdGetParam (field!);
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		static Delegate? cb_cmdSetParam_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for cmdSetParam with two string arguments.
		/// </summary>
		static Delegate GetCmdSetParam_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_cmdSetParam_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_cmdSetParam_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_CmdSetParam_Ljava_lang_String_Ljava_lang_String_);
			return cb_cmdSetParam_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both strings are copied into managed strings before the call; the Java references stay
		/// owned by the caller.
		/// </summary>
		static void n_CmdSetParam_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_field, IntPtr native_value)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? field = JNIEnv.GetString (native_field, JniHandleOwnership.DoNotTransfer);
			string? value = JNIEnv.GetString (native_value, JniHandleOwnership.DoNotTransfer);
			__this.CmdSetParam (field!, value!);
		}
#pragma warning restore 0169

		static Delegate? cb_connect;
#pragma warning disable 0169
		/// <summary>
		/// Handler for connect.
		/// </summary>
		static Delegate GetConnectHandler ()
		{
			if (cb_connect == null)
				cb_connect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Connect);
			return cb_connect;
		}

		/// <summary>
		/// Forwards Java's connect to the managed Connect override.
		/// </summary>
		static void n_Connect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Connect ();
		}
#pragma warning restore 0169

		static Delegate? cb_destroy;
#pragma warning disable 0169
		/// <summary>
		/// Handler for destroy.
		/// </summary>
		static Delegate GetDestroyHandler ()
		{
			if (cb_destroy == null)
				cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
			return cb_destroy;
		}

		/// <summary>
		/// Forwards Java's destroy to the managed Destroy override.
		/// </summary>
		static void n_Destroy (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Destroy ();
		}
#pragma warning restore 0169

		static Delegate? cb_firmwareLoad_Ljava_io_InputStream_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for the InputStream overload of firmwareLoad.
		/// </summary>
		static Delegate GetFirmwareLoad_Ljava_io_InputStream_Handler ()
		{
			if (cb_firmwareLoad_Ljava_io_InputStream_ == null)
				cb_firmwareLoad_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_FirmwareLoad_Ljava_io_InputStream_);
			return cb_firmwareLoad_Ljava_io_InputStream_;
		}

		/// <summary>
		/// InputStreamInvoker wraps the Java InputStream as a managed Stream, so reads the override
		/// makes on fwStr are forwarded to the Java stream while the call runs.
		/// </summary>
		static void n_FirmwareLoad_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fwStr)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::System.IO.Stream fwStr = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_fwStr, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareLoad (fwStr);
		}
#pragma warning restore 0169

		static Delegate? cb_gpiGet;
#pragma warning disable 0169
		/// <summary>
		/// Handler for gpiGet, which returns an array handle.
		/// </summary>
		static Delegate GetGpiGetHandler ()
		{
			if (cb_gpiGet == null)
				cb_gpiGet = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GpiGet);
			return cb_gpiGet;
		}

		/// <summary>
		/// NewArray builds a new Java array holding the elements of the managed result and returns
		/// its local reference to Java.
		/// </summary>
		static IntPtr n_GpiGet (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.Reader.GpioPin[] __ret = __this.GpiGet ();
			return JNIEnv.NewArray (__ret);
		}
#pragma warning restore 0169

		static Delegate? cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for gpoSet, taking a GpioPin array.
		/// </summary>
		static Delegate GetGpoSet_arrayLcom_thingmagic_Reader_GpioPin_Handler ()
		{
			if (cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_ == null)
				cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GpoSet_arrayLcom_thingmagic_Reader_GpioPin_);
			return cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_;
		}

		/// <summary>
		/// GetArray copies the Java array into a new managed GpioPin array that the override
		/// receives.
		/// </summary>
		static void n_GpoSet_arrayLcom_thingmagic_Reader_GpioPin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_state)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.Reader.GpioPin[]? state = (global::Com.Thingmagic.Reader.GpioPin[]?) JNIEnv.GetArray (native_state, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Thingmagic.Reader.GpioPin));
			__this.GpoSet (state!);
			// Copies the managed array back into the Java array so any element the override
			// replaced is visible to the Java caller; skipped when Java passed null, because no
			// managed array exists then.
			if (state != null)
				JNIEnv.CopyArray (state, native_state);
		}
#pragma warning restore 0169

		static Delegate? cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for killTag.
		/// </summary>
		static Delegate GetKillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_Handler ()
		{
			if (cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_ == null)
				cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_KillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_);
			return cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_;
		}

		/// <summary>
		/// Unwraps the filter and the TagAuthentication handles, both borrowed from Java, and
		/// forwards them to KillTag.
		/// </summary>
		static void n_KillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_auth)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagAuthentication? auth = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagAuthentication> (native_auth, JniHandleOwnership.DoNotTransfer);
			__this.KillTag (target!, auth!);
		}
#pragma warning restore 0169

		static Delegate? cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for lockTag.
		/// </summary>
		static Delegate GetLockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_Handler ()
		{
			if (cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_ == null)
				cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_);
			return cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_;
		}

		static void n_LockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native__lock)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagLockAction? @lock = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagLockAction> (native__lock, JniHandleOwnership.DoNotTransfer);
			__this.LockTag (target!, @lock!);
		}
#pragma warning restore 0169

		static Delegate? cb_read_J;
#pragma warning disable 0169
		/// <summary>
		/// Handler for read, taking a long duration.
		/// </summary>
		static Delegate GetRead_JHandler ()
		{
			if (cb_read_J == null)
				cb_read_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_Read_J);
			return cb_read_J;
		}

		/// <summary>
		/// The long duration passes through as-is; the returned TagReadData array is copied into a
		/// new Java array for the caller.
		/// </summary>
		static IntPtr n_Read_J (IntPtr jnienv, IntPtr native__this, long duration)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.TagReadData[] __ret = __this.Read (duration);
			return JNIEnv.NewArray (__ret);
		}
#pragma warning restore 0169

		static Delegate? cb_readInternal_JLcom_thingmagic_ReadPlan_Ljava_util_List_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for readInternal, which mixes a long with two object handles.
		/// </summary>
		static Delegate GetReadInternal_JLcom_thingmagic_ReadPlan_Ljava_util_List_Handler ()
		{
			if (cb_readInternal_JLcom_thingmagic_ReadPlan_Ljava_util_List_ == null)
				cb_readInternal_JLcom_thingmagic_ReadPlan_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJLL_V) n_ReadInternal_JLcom_thingmagic_ReadPlan_Ljava_util_List_);
			return cb_readInternal_JLcom_thingmagic_ReadPlan_Ljava_util_List_;
		}

		/// <summary>
		/// JavaList.FromJniHandle wraps the Java list as an IList&lt;TagReadData&gt; without
		/// copying, so items the override adds or removes act on the list the Java caller passed.
		/// </summary>
		static void n_ReadInternal_JLcom_thingmagic_ReadPlan_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, long duration, IntPtr native_rp, IntPtr native_tagvec)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ReadPlan? rp = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ReadPlan> (native_rp, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Com.Thingmagic.TagReadData>? tagvec = global::Android.Runtime.JavaList<global::Com.Thingmagic.TagReadData>.FromJniHandle (native_tagvec, JniHandleOwnership.DoNotTransfer);
			__this.ReadInternal (duration, rp!, tagvec!);
		}
#pragma warning restore 0169

		static Delegate? cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III;
#pragma warning disable 0169
		/// <summary>
		/// Handler for readTagMemBytes, taking a filter and three ints.
		/// </summary>
		static Delegate GetReadTagMemBytes_Lcom_thingmagic_TagFilter_IIIHandler ()
		{
			if (cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III == null)
				cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_L) n_ReadTagMemBytes_Lcom_thingmagic_TagFilter_III);
			return cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III;
		}

		/// <summary>
		/// The bank, address and count ints go to the override unchanged, and the resulting byte
		/// array is copied into a new Java byte array.
		/// </summary>
		static IntPtr n_ReadTagMemBytes_Lcom_thingmagic_TagFilter_III (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int bank, int address, int count)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			byte[] __ret = __this.ReadTagMemBytes (target!, bank, address, count);
			return JNIEnv.NewArray (__ret);
		}
#pragma warning restore 0169

		static Delegate? cb_readTagMemWords_Lcom_thingmagic_TagFilter_III;
#pragma warning disable 0169
		/// <summary>
		/// Handler for readTagMemWords.
		/// </summary>
		static Delegate GetReadTagMemWords_Lcom_thingmagic_TagFilter_IIIHandler ()
		{
			if (cb_readTagMemWords_Lcom_thingmagic_TagFilter_III == null)
				cb_readTagMemWords_Lcom_thingmagic_TagFilter_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_L) n_ReadTagMemWords_Lcom_thingmagic_TagFilter_III);
			return cb_readTagMemWords_Lcom_thingmagic_TagFilter_III;
		}

		/// <summary>
		/// Same shape as the byte variant, but the result is a short array copied into a Java short
		/// array.
		/// </summary>
		static IntPtr n_ReadTagMemWords_Lcom_thingmagic_TagFilter_III (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int bank, int address, int count)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			short[] __ret = __this.ReadTagMemWords (target!, bank, address, count);
			return JNIEnv.NewArray (__ret);
		}
#pragma warning restore 0169

		static Delegate? cb_removeTransportListener_Lcom_thingmagic_TransportListener_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for removeTransportListener.
		/// </summary>
		static Delegate GetRemoveTransportListener_Lcom_thingmagic_TransportListener_Handler ()
		{
			if (cb_removeTransportListener_Lcom_thingmagic_TransportListener_ == null)
				cb_removeTransportListener_Lcom_thingmagic_TransportListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveTransportListener_Lcom_thingmagic_TransportListener_);
			return cb_removeTransportListener_Lcom_thingmagic_TransportListener_;
		}

		/// <summary>
		/// Wraps the listener handle and forwards it to the managed RemoveTransportListener.
		/// </summary>
		static void n_RemoveTransportListener_Lcom_thingmagic_TransportListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_l)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITransportListener? l = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITransportListener> (native_l, JniHandleOwnership.DoNotTransfer);
			__this.RemoveTransportListener (l!);
		}
#pragma warning restore 0169

		static Delegate? cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for writeTag.
		/// </summary>
		static Delegate GetWriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_Handler ()
		{
			if (cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_ == null)
				cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_WriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_);
			return cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_;
		}

		/// <summary>
		/// The first argument is a tag filter and the second a TagData, both borrowed from the Java
		/// caller and forwarded to WriteTag.
		/// </summary>
		static void n_WriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_oldID, IntPtr native_newID)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITagFilter? oldID = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_oldID, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagData? newID = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (native_newID, JniHandleOwnership.DoNotTransfer);
			__this.WriteTag (oldID!, newID!);
		}
#pragma warning restore 0169

		static Delegate? cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB;
#pragma warning disable 0169
		/// <summary>
		/// Handler for writeTagMemBytes, whose last argument is a byte array handle.
		/// </summary>
		static Delegate GetWriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayBHandler ()
		{
			if (cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB == null)
				cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIL_V) n_WriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB);
			return cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB;
		}

		/// <summary>
		/// The Java byte array is copied into a managed byte[] for the override.
		/// </summary>
		static void n_WriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int bank, int address, IntPtr native_data)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			byte[]? data = (byte[]?) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.WriteTagMemBytes (target!, bank, address, data!);
			// Writes the managed bytes back into the Java array afterwards, so changes the
			// override made to data reach the caller; no copy happens when Java passed null.
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
#pragma warning restore 0169

		static Delegate? cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS;
#pragma warning disable 0169
		/// <summary>
		/// Handler for writeTagMemWords, whose last argument is a short array handle.
		/// </summary>
		static Delegate GetWriteTagMemWords_Lcom_thingmagic_TagFilter_IIarraySHandler ()
		{
			if (cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS == null)
				cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIL_V) n_WriteTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS);
			return cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS;
		}

		/// <summary>
		/// Copies the Java short array in, calls the override, then copies any changes back into
		/// the Java array when it was not null.
		/// </summary>
		static void n_WriteTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int bank, int address, IntPtr native_data)
		{
			global::Com.Thingmagic.RqlReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.RqlReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			short[]? data = (short[]?) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (short));
			__this.WriteTagMemWords (target!, bank, address, data!);
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java method through _members, which looks up and caches the method ID under
		/// __id, the Java name joined to its JNI descriptor by a dot; __id must match the name and
		/// descriptor in the Register attribute exactly. The single int is placed in a
		/// stack-allocated argument array whose size equals the parameter count.
		/// </summary>
		[global::Android.Runtime.Register ("AsyncStartReading__", "(I)V", "GetAsyncStartReading___IHandler")]
		public override unsafe void AsyncStartReading__ (int option)
		{
			const string __id = "AsyncStartReading__.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (option);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// With no parameters, null is passed in place of an argument array.
		/// </summary>
		[global::Android.Runtime.Register ("AsyncStopReading__", "()V", "GetAsyncStopReading__Handler")]
		public override unsafe void AsyncStopReading__ ()
		{
			const string __id = "AsyncStopReading__.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Invokes the Java BootApp method with no arguments.
		/// </summary>
		[global::Android.Runtime.Register ("BootApp", "()V", "GetBootAppHandler")]
		public override unsafe void BootApp ()
		{
			const string __id = "BootApp.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Invokes the Java CustomCmd__ method and wraps its result. The interface-typed arguments
		/// are cast to Java.Lang.Object to reach their handles, so each non-null argument must be a
		/// Java-backed object or the cast throws InvalidCastException.
		/// </summary>
		[global::Android.Runtime.Register ("CustomCmd__", "(Lcom/thingmagic/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;", "GetCustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler")]
		public override unsafe global::Com.Garveza.Custom.CustomResult CustomCmd__ (global::Com.Thingmagic.ITagFilter? target, global::Com.Garveza.Custom.CustomCmdType? type, global::Com.Garveza.Custom.CustomPara? para)
		{
			const string __id = "CustomCmd__.(Lcom/thingmagic/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null argument is sent as IntPtr.Zero, which Java sees as null.
				__args [0] = new JniArgumentValue (target == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (type == null ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [2] = new JniArgumentValue (para == null ? IntPtr.Zero : ((global::Java.Lang.Object) para).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to GetObject, which takes it
				// over when wrapping it; a Java null result comes back as null despite the !.
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps each argument's wrapper reachable until the Java call has returned, so
				// collection cannot release a handle Java is still using; the finally block runs
				// even when the call throws.
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (type);
				global::System.GC.KeepAlive (para);
			}
		}

		/// <summary>
		/// Returns Java's boolean result directly.
		/// </summary>
		[global::Android.Runtime.Register ("EndTagEvent__", "()Z", "GetEndTagEvent__Handler")]
		public override unsafe bool EndTagEvent__ ()
		{
			const string __id = "EndTagEvent__.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Wraps the returned EventSourceObject, taking over its local reference.
		/// </summary>
		[global::Android.Runtime.Register ("Eobject", "()Lcom/garveza/EventSourceObject;", "GetEobjectHandler")]
		public override unsafe global::Com.Garveza.EventSourceObject Eobject ()
		{
			const string __id = "Eobject.()Lcom/garveza/EventSourceObject;";
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.EventSourceObject> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// NewString copies firmware into a new Java string local reference, IntPtr.Zero for null,
		/// before the call.
		/// </summary>
		[global::Android.Runtime.Register ("FirmwareLoad__", "(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", "GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
		public override unsafe void FirmwareLoad__ (string? firmware, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener? listener)
		{
			const string __id = "FirmwareLoad__.(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V";
			IntPtr native_firmware = JNIEnv.NewString (firmware);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_firmware);
				__args [1] = new JniArgumentValue (listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The local string reference is deleted even when the Java call throws, so
				// repeated calls do not accumulate local references.
				JNIEnv.DeleteLocalRef (native_firmware);
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// The bool argument and the bool result both pass straight through the JNI call.
		/// </summary>
		[global::Android.Runtime.Register ("ResetSettings__", "(Z)Z", "GetResetSettings___ZHandler")]
		public override unsafe bool ResetSettings__ (bool bl)
		{
			const string __id = "ResetSettings__.(Z)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (bl);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		}

		/// <summary>
		/// Invokes Java's StartTagEvent__ and returns its boolean.
		/// </summary>
		[global::Android.Runtime.Register ("StartTagEvent__", "()Z", "GetStartTagEvent__Handler")]
		public override unsafe bool StartTagEvent__ ()
		{
			const string __id = "StartTagEvent__.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Registers the listener with the Java object; the Transport event below also calls this
		/// when its first handler is added.
		/// </summary>
		[global::Android.Runtime.Register ("addTransportListener", "(Lcom/thingmagic/TransportListener;)V", "GetAddTransportListener_Lcom_thingmagic_TransportListener_Handler")]
		public override unsafe void AddTransportListener (global::Com.Thingmagic.ITransportListener? l)
		{
			const string __id = "addTransportListener.(Lcom/thingmagic/TransportListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (l == null ? IntPtr.Zero : ((global::Java.Lang.Object) l).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (l);
			}
		}

		/// <summary>
		/// Declared virtual here rather than override. The field string is copied into a new Java
		/// string for the call, and the returned Java string is copied into a managed string while
		/// its local reference is taken over and released by GetString.
		/// </summary>
		[global::Android.Runtime.Register ("cmdGetParam", "(Ljava/lang/String;)Ljava/lang/String;", "GetCmdGetParam_Ljava_lang_String_Handler")]
		public virtual unsafe string CmdGetParam (string? field)
		{
			const string __id = "cmdGetParam.(Ljava/lang/String;)Ljava/lang/String;";
			IntPtr native_field = JNIEnv.NewString (field);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_field);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				JNIEnv.DeleteLocalRef (native_field);
			}
		}

		/// <summary>
		/// Both strings become separate local references, and both are deleted in the finally block
		/// whatever the outcome of the call.
		/// </summary>
		[global::Android.Runtime.Register ("cmdSetParam", "(Ljava/lang/String;Ljava/lang/String;)V", "GetCmdSetParam_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void CmdSetParam (string? field, string? value)
		{
			const string __id = "cmdSetParam.(Ljava/lang/String;Ljava/lang/String;)V";
			IntPtr native_field = JNIEnv.NewString (field);
			IntPtr native_value = JNIEnv.NewString (value);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_field);
				__args [1] = new JniArgumentValue (native_value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_field);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Invokes the Java connect method with no arguments.
		/// </summary>
		[global::Android.Runtime.Register ("connect", "()V", "GetConnectHandler")]
		public override unsafe void Connect ()
		{
			const string __id = "connect.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Invokes the Java destroy method with no arguments.
		/// </summary>
		[global::Android.Runtime.Register ("destroy", "()V", "GetDestroyHandler")]
		public override unsafe void Destroy ()
		{
			const string __id = "destroy.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// InputStreamAdapter exposes the managed Stream to Java as an InputStream, so Java reads
		/// pull bytes from fwStr during the call; its local reference is deleted and fwStr kept
		/// alive until the call ends.
		/// </summary>
		[global::Android.Runtime.Register ("firmwareLoad", "(Ljava/io/InputStream;)V", "GetFirmwareLoad_Ljava_io_InputStream_Handler")]
		public override unsafe void FirmwareLoad (global::System.IO.Stream? fwStr)
		{
			const string __id = "firmwareLoad.(Ljava/io/InputStream;)V";
			IntPtr native_fwStr = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (fwStr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fwStr);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_fwStr);
				global::System.GC.KeepAlive (fwStr);
			}
		}

		/// <summary>
		/// GetArray copies the returned Java array into a new managed GpioPin array and, under
		/// TransferLocalRef, releases the Java reference.
		/// </summary>
		[global::Android.Runtime.Register ("gpiGet", "()[Lcom/thingmagic/Reader$GpioPin;", "GetGpiGetHandler")]
		public override unsafe global::Com.Thingmagic.Reader.GpioPin[] GpiGet ()
		{
			const string __id = "gpiGet.()[Lcom/thingmagic/Reader$GpioPin;";
			return (global::Com.Thingmagic.Reader.GpioPin[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.Reader.GpioPin))!;
		}

		/// <summary>
		/// NewArray copies state into a new Java array for the call; no Java array is made when
		/// state is null.
		/// </summary>
		[global::Android.Runtime.Register ("gpoSet", "([Lcom/thingmagic/Reader$GpioPin;)V", "GetGpoSet_arrayLcom_thingmagic_Reader_GpioPin_Handler")]
		public override unsafe void GpoSet (global::Com.Thingmagic.Reader.GpioPin[]? state)
		{
			const string __id = "gpoSet.([Lcom/thingmagic/Reader$GpioPin;)V";
			IntPtr native_state = JNIEnv.NewArray (state);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_state);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// After the call the Java array is copied back into state, so any element the Java
				// method replaced shows up in the caller's array, and only then is the local
				// reference deleted.
				if (state != null) {
					JNIEnv.CopyArray (native_state, state);
					JNIEnv.DeleteLocalRef (native_state);
				}
				global::System.GC.KeepAlive (state);
			}
		}

		/// <summary>
		/// TagAuthentication is a class, so its Handle is read directly, while the filter is an
		/// interface and has to be cast first.
		/// </summary>
		[global::Android.Runtime.Register ("killTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagAuthentication;)V", "GetKillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_Handler")]
		public override unsafe void KillTag (global::Com.Thingmagic.ITagFilter? target, global::Com.Thingmagic.TagAuthentication? auth)
		{
			const string __id = "killTag.(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagAuthentication;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (target == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (auth == null ? IntPtr.Zero : auth.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (auth);
			}
		}

		/// <summary>
		/// Same packing as KillTag, with a TagLockAction as the second argument.
		/// </summary>
		[global::Android.Runtime.Register ("lockTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagLockAction;)V", "GetLockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_Handler")]
		public override unsafe void LockTag (global::Com.Thingmagic.ITagFilter? target, global::Com.Thingmagic.TagLockAction? @lock)
		{
			const string __id = "lockTag.(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagLockAction;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (target == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (@lock == null ? IntPtr.Zero : @lock.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (@lock);
			}
		}

		/// <summary>
		/// The duration is sent as a JNI long; the returned Java array is copied into a new managed
		/// TagReadData array and its reference released.
		/// </summary>
		[global::Android.Runtime.Register ("read", "(J)[Lcom/thingmagic/TagReadData;", "GetRead_JHandler")]
		public override unsafe global::Com.Thingmagic.TagReadData[] Read (long duration)
		{
			const string __id = "read.(J)[Lcom/thingmagic/TagReadData;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (duration);
			return (global::Com.Thingmagic.TagReadData[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.TagReadData))!;
		}

		/// <summary>
		/// Declared virtual here. ToLocalJniHandle gives a Java list reference for tagvec that the
		/// call receives and that is deleted in the finally block; a null read plan is sent as
		/// IntPtr.Zero.
		/// </summary>
		[global::Android.Runtime.Register ("readInternal", "(JLcom/thingmagic/ReadPlan;Ljava/util/List;)V", "GetReadInternal_JLcom_thingmagic_ReadPlan_Ljava_util_List_Handler")]
		public virtual unsafe void ReadInternal (long duration, global::Com.Thingmagic.ReadPlan? rp, global::System.Collections.Generic.IList<global::Com.Thingmagic.TagReadData>? tagvec)
		{
			const string __id = "readInternal.(JLcom/thingmagic/ReadPlan;Ljava/util/List;)V";
			IntPtr native_tagvec = global::Android.Runtime.JavaList<global::Com.Thingmagic.TagReadData>.ToLocalJniHandle (tagvec);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (duration);
				__args [1] = new JniArgumentValue (rp == null ? IntPtr.Zero : rp.Handle);
				__args [2] = new JniArgumentValue (native_tagvec);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_tagvec);
				global::System.GC.KeepAlive (rp);
				global::System.GC.KeepAlive (tagvec);
			}
		}

		/// <summary>
		/// Bank, address and count are sent as three separate JNI ints in that order. The returned
		/// Java byte array is copied into a new byte[], and a Java null result comes back as null.
		/// </summary>
		[global::Android.Runtime.Register ("readTagMemBytes", "(Lcom/thingmagic/TagFilter;III)[B", "GetReadTagMemBytes_Lcom_thingmagic_TagFilter_IIIHandler")]
		public override unsafe byte[] ReadTagMemBytes (global::Com.Thingmagic.ITagFilter? target, int bank, int address, int count)
		{
			const string __id = "readTagMemBytes.(Lcom/thingmagic/TagFilter;III)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (target == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (bank);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (count);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte))!;
			} finally {
				global::System.GC.KeepAlive (target);
			}
		}

		/// <summary>
		/// Same as ReadTagMemBytes except that the Java result is a short array copied into
		/// short[].
		/// </summary>
		[global::Android.Runtime.Register ("readTagMemWords", "(Lcom/thingmagic/TagFilter;III)[S", "GetReadTagMemWords_Lcom_thingmagic_TagFilter_IIIHandler")]
		public override unsafe short[] ReadTagMemWords (global::Com.Thingmagic.ITagFilter? target, int bank, int address, int count)
		{
			const string __id = "readTagMemWords.(Lcom/thingmagic/TagFilter;III)[S";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (target == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (bank);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (count);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (short[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (short))!;
			} finally {
				global::System.GC.KeepAlive (target);
			}
		}

		/// <summary>
		/// Unregisters the listener on the Java object; the Transport event calls this once its
		/// last handler is removed.
		/// </summary>
		[global::Android.Runtime.Register ("removeTransportListener", "(Lcom/thingmagic/TransportListener;)V", "GetRemoveTransportListener_Lcom_thingmagic_TransportListener_Handler")]
		public override unsafe void RemoveTransportListener (global::Com.Thingmagic.ITransportListener? l)
		{
			const string __id = "removeTransportListener.(Lcom/thingmagic/TransportListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (l == null ? IntPtr.Zero : ((global::Java.Lang.Object) l).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (l);
			}
		}

		/// <summary>
		/// Packs the filter and the new TagData as object handles, using IntPtr.Zero for null.
		/// </summary>
		[global::Android.Runtime.Register ("writeTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagData;)V", "GetWriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_Handler")]
		public override unsafe void WriteTag (global::Com.Thingmagic.ITagFilter? oldID, global::Com.Thingmagic.TagData? newID)
		{
			const string __id = "writeTag.(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (oldID == null ? IntPtr.Zero : ((global::Java.Lang.Object) oldID).Handle);
				__args [1] = new JniArgumentValue (newID == null ? IntPtr.Zero : newID.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (oldID);
				global::System.GC.KeepAlive (newID);
			}
		}

		/// <summary>
		/// NewArray copies data into a Java byte array for the call. For a 4-byte data, a 4-element
		/// Java array is sent, and afterwards its 4 elements are copied back into data before the
		/// reference is deleted.
		/// </summary>
		[global::Android.Runtime.Register ("writeTagMemBytes", "(Lcom/thingmagic/TagFilter;II[B)V", "GetWriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayBHandler")]
		public override unsafe void WriteTagMemBytes (global::Com.Thingmagic.ITagFilter? target, int bank, int address, byte[]? data)
		{
			const string __id = "writeTagMemBytes.(Lcom/thingmagic/TagFilter;II[B)V";
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (target == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (bank);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Same flow as WriteTagMemBytes for a short array: copy out, call, copy back into data,
		/// then delete the local reference.
		/// </summary>
		[global::Android.Runtime.Register ("writeTagMemWords", "(Lcom/thingmagic/TagFilter;II[S)V", "GetWriteTagMemWords_Lcom_thingmagic_TagFilter_IIarraySHandler")]
		public override unsafe void WriteTagMemWords (global::Com.Thingmagic.ITagFilter? target, int bank, int address, short[]? data)
		{
			const string __id = "writeTagMemWords.(Lcom/thingmagic/TagFilter;II[S)V";
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (target == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (bank);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Shared by every Java call above: binds the Java class name to this type and caches the
		/// class and method lookups keyed by each __id.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/RqlReader", typeof (RqlReader));
		/// <summary>
		/// The new modifier hides Reader's class_ref, so code reaching it through RqlReader gets
		/// this class's JNI class handle rather than the base one.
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

		/// <summary>
		/// Used to wrap an existing Java object; transfer tells the base constructor whether the
		/// wrapper takes over javaReference or only borrows it.
		/// </summary>
		protected RqlReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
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
		/// Holds the single listener implementor shared by all Transport handlers; it is held
		/// weakly so this reader does not keep the implementor alive by itself.
		/// </summary>
		WeakReference? weak_implementor_AddTransportListener;
#pragma warning disable 0067
		/// <summary>
		/// On add, EventHelper reuses the implementor in the weak reference when it is still alive,
		/// or creates one with __CreateITransportListenerImplementor and registers it through
		/// AddTransportListener, then attaches the handler to it. On remove, the handler is
		/// detached, and once __IsEmpty reports the implementor has no handlers left it is passed
		/// to RemoveTransportListener. Adding the same handler twice attaches it twice.
		/// </summary>
		public event global::System.EventHandler<global::Com.Thingmagic.TransportEventArgs> Transport {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Thingmagic.ITransportListener, global::Com.Thingmagic.ITransportListenerImplementor>(
						ref weak_implementor_AddTransportListener,
						__CreateITransportListenerImplementor,
						AddTransportListener,
						h => h.Handler += value);
			}
			remove {
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Thingmagic.ITransportListener, global::Com.Thingmagic.ITransportListenerImplementor>(
						ref weak_implementor_AddTransportListener,
						global::Com.Thingmagic.ITransportListenerImplementor.__IsEmpty,
						v => RemoveTransportListener (v),
						h => h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory given to EventHelper; builds an implementor tied to this reader whenever the
		/// Transport event needs a new one.
		/// </summary>
		private global::Com.Thingmagic.ITransportListenerImplementor __CreateITransportListenerImplementor ()
		{
			return new global::Com.Thingmagic.ITransportListenerImplementor (this);
		}
#pragma warning restore 0067
	}
}
