/*
 * Connects a Java reader class to managed code through JNI in both directions. Managed calls go
 * through an override that packs its arguments into a stack buffer of JniArgumentValue and calls
 * the Java method by name and signature through the shared _members table. Calls coming from Java
 * go through a static n_ function. That function rebuilds managed arguments, calls the virtual
 * override so a managed subclass's version runs, and marshals the result back. Arrays are copied
 * across the boundary both ways around a call, local references created here are freed in finally
 * blocks, and GC.KeepAlive keeps each managed argument reachable until its Java call returns.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Java.Lang;


namespace Com.Garveza {
	/// <summary>
	/// Managed peer for the Java class com/garveza/R902Reader. DoNotGenerateAcw means no Java
	/// callable wrapper is produced, so the Java class must already exist in the app. Every
	/// override forwards to the Java method through JNI, and each has a static callback so that
	/// Java code calling a method overridden in a managed subclass reaches that override.
	/// </summary>
	[global::Android.Runtime.Register ("com/garveza/R902Reader", DoNotGenerateAcw=true)]
	public class R902Reader : global::Com.Garveza.Reader {
		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists. The handle
		/// and its ownership rule pass straight to the base class, and no Java constructor runs.
		/// </summary>
		protected R902Reader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Binds this constructor to the Java no-argument constructor, signature ()V.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe R902Reader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached to this peer, as when Java
			// created the object first and the runtime built the managed side for it. Creating a
			// second Java object here would leave that first object without its peer, so the
			// constructor stops.
			if (Handle != IntPtr.Zero)
				return;

			// The same ()V signature must be given to both the start and finish steps below,
			// because they describe one constructor.
			const string __id = "()V";
			// GetType() is used instead of typeof(R902Reader) so that a managed subclass starts
			// construction of the Java type registered for that subclass, not of the base Java
			// class. The null argument list matches the empty parameter list.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Ownership of the new object's local reference passes to this peer. This must happen
			// before FinishCreateInstance, so that any Java code run during construction that
			// calls back into managed overrides finds this peer already bound to the object.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes the two-step creation for the ()V constructor on the object that this peer
			// now holds.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Holds the delegate that the runtime binds as the native entry for Java calls to
		/// AsyncStartReading__. Because the field is static, the delegate stays reachable for as
		/// long as native code may call through it.
		/// </summary>
		private static Delegate cb_AsyncStartReading___I;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on AsyncStartReading__ names this method, so the runtime asks it
		/// for the entry point when a managed subclass overrides the method. The delegate is built
		/// on the first request, and the same instance is returned after that.
		/// </summary>
		static Delegate GetAsyncStartReading___IHandler ()
		{
			// CreateDelegate wraps n_AsyncStartReading___I so that a managed exception thrown
			// inside it becomes a pending Java exception and does not unwind across JNI. The cast
			// fixes the delegate's shape to JNIEnv, the Java this and one int, returning nothing.
			if (cb_AsyncStartReading___I == null)
				cb_AsyncStartReading___I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_AsyncStartReading___I);
			return cb_AsyncStartReading___I;
		}

		/// <summary>
		/// Java reaches the managed override through this function. option arrives as a plain JNI
		/// int and needs no conversion.
		/// </summary>
		static void n_AsyncStartReading___I (IntPtr jnienv, IntPtr native__this, int option)
		{
			// Finds or creates the managed peer for the Java this. DoNotTransfer leaves the local
			// reference with the JNI caller, which owns it for the length of the call.
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The virtual call dispatches to the subclass override, which is why the peer is
			// fetched as a managed object rather than the method being called over JNI again.
			__this.AsyncStartReading__ (option);
		}
#pragma warning restore 0169

		/// <summary>
		/// The first two values are the Java method name and its JNI signature (one int, void). The
		/// third value names the handler that Java calls use when a subclass overrides this method.
		/// </summary>
		[Register ("AsyncStartReading__", "(I)V", "GetAsyncStartReading___IHandler")]
		protected override unsafe void AsyncStartReading__ (int option)
		{
			// The argument buffer lives on the stack, so each call allocates nothing on the heap.
			// Its length must match the number of parameters in the signature.
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (option);
			// The string joins the Java name and signature with a dot, and _members uses it to
			// find the Java method ID. InvokeVirtualVoidMethod chooses virtual or non-virtual JNI
			// dispatch from the instance's managed type. Because of that, a subclass override that
			// calls base reaches the Java implementation and does not loop back into itself.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("AsyncStartReading__.(I)V", this, __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for AsyncStopReading__. The handler below fills it in on first
		/// use.
		/// </summary>
		static Delegate cb_AsyncStopReading__;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Uses the same create-once-and-reuse scheme as the other handlers. The delegate takes
		/// only JNIEnv and the Java this, and returns nothing.
		/// </summary>
		static Delegate GetAsyncStopReading__Handler ()
		{
			if (cb_AsyncStopReading__ == null)
				cb_AsyncStopReading__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_AsyncStopReading__);
			return cb_AsyncStopReading__;
		}

		static void n_AsyncStopReading__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A Java call with no arguments runs the subclass override directly.
			__this.AsyncStopReading__ ();
		}
#pragma warning restore 0169

		[Register ("AsyncStopReading__", "()V", "GetAsyncStopReading__Handler")]
		protected override unsafe void AsyncStopReading__ ()
		{
			// The method has no parameters, so null is passed in place of an argument buffer.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("AsyncStopReading__.()V", this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for BootApp_, kept in a static field so that native code can call
		/// it for as long as it needs.
		/// </summary>
		static Delegate cb_BootApp_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// The runtime asks for this handler, named in the Register attribute below, when a
		/// subclass overrides BootApp_.
		/// </summary>
		static Delegate GetBootApp_Handler ()
		{
			if (cb_BootApp_ == null)
				cb_BootApp_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_BootApp_);
			return cb_BootApp_;
		}

		static void n_BootApp_ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BootApp_ ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds to the Java method BootApp_, which takes no parameters and returns nothing.
		/// </summary>
		[Register ("BootApp_", "()V", "GetBootApp_Handler")]
		protected override unsafe void BootApp_ ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("BootApp_.()V", this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for CustomCmd__, whose name spells out its three object parameter
		/// types.
		/// </summary>
		static Delegate cb_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, typed for three object references plus JNIEnv and this, with
		/// one object reference returned.
		/// </summary>
		static Delegate GetCustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler ()
		{
			if (cb_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ == null)
				cb_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_);
			return cb_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
		}

		/// <summary>
		/// Receives three Java object references besides this and returns one reference. Each
		/// incoming reference is wrapped with DoNotTransfer because the JNI caller still owns it.
		/// </summary>
		static IntPtr n_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_type, IntPtr native_para)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The filter arrives as a reference to the Java TagFilter interface and is wrapped as
			// ITagFilter. A null Java reference gives null, despite the null-forgiving operator.
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer)!;
			// Java nested types such as Custom$CustomCmdType map to managed nested types, here
			// Custom.CustomCmdType.
			global::Com.Garveza.Custom.CustomCmdType? type = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomCmdType> (native_type, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.Custom.CustomPara? para = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomPara> (native_para, JniHandleOwnership.DoNotTransfer)!;
			// The subclass override builds the CustomResult that Java receives.
			global::Com.Garveza.Custom.CustomResult __ret = __this.CustomCmd__ (target, type, para);
			// ToLocalJniHandle gives Java a new local reference to the result's Java object, and
			// Java then owns it. A null result goes back as a null reference.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// In the signature, $ separates the nested types CustomCmdType, CustomPara and
		/// CustomResult from their outer Java class Custom.
		/// </summary>
		[Register ("CustomCmd__", "(Lcom/garveza/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;", "GetCustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler")]
		protected override unsafe global::Com.Garveza.Custom.CustomResult CustomCmd__ (global::Com.Garveza.ITagFilter? target, global::Com.Garveza.Custom.CustomCmdType? type, global::Com.Garveza.Custom.CustomPara? para)
		{
			// Only GC.KeepAlive work is needed in finally, because this method creates no local
			// references of its own before the call.
			try {
				var __args = stackalloc JniArgumentValue [3];
				// Each object argument is cast to Java.Lang.Object to read its Handle, and a null
				// argument becomes a null Java reference. A non-null argument must therefore be a
				// Java-backed object, or the cast throws.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target) == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) type) == null ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) para) == null ? IntPtr.Zero : ((global::Java.Lang.Object) para).Handle);
				// The Java result comes back as a local reference, which the next line takes over.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("CustomCmd__.(Lcom/garveza/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;", this, __args);
				// TransferLocalRef hands the local reference to the managed wrapper, which
				// releases it after taking its own reference, so repeated calls do not pile up
				// local references.
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Without these calls, the collector could reclaim a wrapper as soon as its Handle
				// had been read. Finalizing it could then release the Java reference while Java is
				// still using it.
				GC.KeepAlive (target);
				GC.KeepAlive (type);
				GC.KeepAlive (para);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for DisConnect.
		/// </summary>
		static Delegate cb_DisConnect;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on first request for a subclass that overrides DisConnect.
		/// </summary>
		static Delegate GetDisConnectHandler ()
		{
			if (cb_DisConnect == null)
				cb_DisConnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisConnect);
			return cb_DisConnect;
		}

		static void n_DisConnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DisConnect ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Public, unlike most overrides here. It takes no parameters and returns nothing.
		/// </summary>
		[Register ("DisConnect", "()V", "GetDisConnectHandler")]
		public override unsafe void DisConnect ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("DisConnect.()V", this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for EndTagEvent__, which returns a boolean to Java.
		/// </summary>
		static Delegate cb_EndTagEvent__;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// The delegate shape here takes only JNIEnv and this and returns a JNI boolean.
		/// </summary>
		static Delegate GetEndTagEvent__Handler ()
		{
			if (cb_EndTagEvent__ == null)
				cb_EndTagEvent__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_EndTagEvent__);
			return cb_EndTagEvent__;
		}

		/// <summary>
		/// The bool from the subclass override goes back to Java as a JNI boolean, unchanged.
		/// </summary>
		static bool n_EndTagEvent__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EndTagEvent__ ();
		}
#pragma warning restore 0169

		[Register ("EndTagEvent__", "()Z", "GetEndTagEvent__Handler")]
		protected override unsafe bool EndTagEvent__ ()
		{
			// InvokeVirtualBooleanMethod returns the Java boolean result as a bool.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("EndTagEvent__.()Z", this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for Eobject.
		/// </summary>
		static Delegate cb_Eobject;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, typed to return a single object reference.
		/// </summary>
		static Delegate GetEobjectHandler ()
		{
			if (cb_Eobject == null)
				cb_Eobject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Eobject);
			return cb_Eobject;
		}

		static IntPtr n_Eobject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The EventSourceObject from the override is handed to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.Eobject ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Public override that returns the Java EventSourceObject linked to this reader.
		/// </summary>
		[Register ("Eobject", "()Lcom/garveza/EventSourceObject;", "GetEobjectHandler")]
		public override unsafe global::Com.Garveza.EventSourceObject Eobject ()
		{
			// The id string is the Java method name and signature, used by _members to look up the
			// method.
			const string __id = "Eobject.()Lcom/garveza/EventSourceObject;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The returned local reference passes to the wrapper under TransferLocalRef. If Java
			// returns null, the result is null despite the ! operator.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.EventSourceObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for FirmwareLoad__, which takes a file name string and a listener.
		/// </summary>
		static Delegate cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, typed for two object references and no result.
		/// </summary>
		static Delegate GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler ()
		{
			if (cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ == null)
				cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_);
			return cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
		}

		/// <summary>
		/// A Java string and a listener object arrive as references that the JNI caller still owns.
		/// </summary>
		static void n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filename, IntPtr native_listener)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string into a managed string and leaves the Java reference
			// with the caller.
			string? filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer)!;
			// The listener is wrapped through its Java interface so that the override can call
			// back into Java.
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener? listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer)!;
			__this.FirmwareLoad__ (filename, listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// filename is declared as a non-nullable string, while listener may be null.
		/// </summary>
		[Register ("FirmwareLoad__", "(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", "GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
		protected override unsafe void FirmwareLoad__ (string filename, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener? listener)
		{
			// NewString makes a Java copy of filename as a new local reference that this method
			// owns. The finally block deletes it whether or not the Java call throws.
			IntPtr native_filename = JNIEnv.NewString (filename);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filename);
				// The listener is passed by its existing Handle, so no extra reference is created
				// for it.
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) listener) == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("FirmwareLoad__.(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filename);
				// Only the listener needs KeepAlive. filename was already copied into a Java
				// string, while the listener's Java object is reached only through its wrapper's
				// handle.
				GC.KeepAlive (listener);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for GPIGet__.
		/// </summary>
		static Delegate cb_GPIGet__;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, typed to return an array reference.
		/// </summary>
		static Delegate GetGPIGet__Handler ()
		{
			if (cb_GPIGet__ == null)
				cb_GPIGet__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GPIGet__);
			return cb_GPIGet__;
		}

		static IntPtr n_GPIGet__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewArray copies the managed GPioPin array into a new Java array and returns its
			// local reference, which Java receives as the result.
			return JNIEnv.NewArray (__this.GPIGet__ ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java method returns an array of GPioPin objects, shown by [L in the signature.
		/// </summary>
		[Register ("GPIGet__", "()[Lcom/garveza/GPioPin;", "GetGPIGet__Handler")]
		protected override unsafe global::Com.Garveza.GPioPin?[]? GPIGet__ ()
		{
			const string __id = "GPIGet__.()[Lcom/garveza/GPioPin;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray copies each element of the Java array into a new managed GPioPin array and,
			// under TransferLocalRef, deletes the Java array's local reference. A null Java array
			// gives null.
			return (global::Com.Garveza.GPioPin?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.GPioPin));
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for GPOSet__, which takes a GPioPin array.
		/// </summary>
		static Delegate cb_GPOSet___arrayLcom_garveza_GPioPin_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, typed for one array reference and no result.
		/// </summary>
		static Delegate GetGPOSet___arrayLcom_garveza_GPioPin_Handler ()
		{
			if (cb_GPOSet___arrayLcom_garveza_GPioPin_ == null)
				cb_GPOSet___arrayLcom_garveza_GPioPin_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GPOSet___arrayLcom_garveza_GPioPin_);
			return cb_GPOSet___arrayLcom_garveza_GPioPin_;
		}

		static void n_GPOSet___arrayLcom_garveza_GPioPin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_state)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override works on a managed copy of Java's array, not on the Java array itself.
			global::Com.Garveza.GPioPin?[]? state = (global::Com.Garveza.GPioPin?[]?) JNIEnv.GetArray  (native_state, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Garveza.GPioPin));
			__this.GPOSet__ (state);
			// Copying the elements back makes any slot the override replaced visible in Java's
			// array, so the parameter behaves as in-out. A null array has nothing to copy.
			if (state != null)
				JNIEnv.CopyArray<global::Com.Garveza.GPioPin> (state, native_state);
		}
#pragma warning restore 0169

		[Register ("GPOSet__", "([Lcom/garveza/GPioPin;)V", "GetGPOSet___arrayLcom_garveza_GPioPin_Handler")]
		protected override unsafe void GPOSet__ (global::Com.Garveza.GPioPin?[]? state)
		{
			// A null state becomes a null Java reference. Otherwise this is a new Java array
			// holding the current elements, as a local reference owned by this method.
			IntPtr native_state = JNIEnv.NewArray<global::Com.Garveza.GPioPin> (state);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_state);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("GPOSet__.([Lcom/garveza/GPioPin;)V", this, __args);
			} finally {
				// For a non-null array, the elements Java left behind are copied back into state
				// and the local array reference is freed. When state is null there is no Java
				// array, so neither step applies. Example: a three-element state gives a
				// three-element Java array, and after the call all three slots of state hold what
				// Java left in those slots.
				if (state != null) {
					JNIEnv.CopyArray<global::Com.Garveza.GPioPin> (native_state, state);
					JNIEnv.DeleteLocalRef (native_state);
				}
				// Keeps the managed array, and the wrappers it holds, reachable until the
				// copy-back has finished.
				GC.KeepAlive (state);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for GetIP_arm7b.
		/// </summary>
		static Delegate cb_GetIP_arm7b;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once for a method with no parameters that returns an array
		/// reference.
		/// </summary>
		static Delegate GetGetIP_arm7bHandler ()
		{
			if (cb_GetIP_arm7b == null)
				cb_GetIP_arm7b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIP_arm7b);
			return cb_GetIP_arm7b;
		}

		static IntPtr n_GetIP_arm7b (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed string array from the override is copied into a new Java String array
			// for the caller.
			return JNIEnv.NewArray (__this.GetIP_arm7b ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Public override that returns a Java String array.
		/// </summary>
		[Register ("GetIP_arm7b", "()[Ljava/lang/String;", "GetGetIP_arm7bHandler")]
		public override unsafe string?[]? GetIP_arm7b ()
		{
			const string __id = "GetIP_arm7b.()[Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The elements come back as managed strings, and TransferLocalRef releases the Java
			// array's local reference.
			return (string?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for GpioGet_arm7b.
		/// </summary>
		static Delegate cb_GpioGet_arm7b;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on first request, typed like the one for GPIGet__.
		/// </summary>
		static Delegate GetGpioGet_arm7bHandler ()
		{
			if (cb_GpioGet_arm7b == null)
				cb_GpioGet_arm7b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GpioGet_arm7b);
			return cb_GpioGet_arm7b;
		}

		static IntPtr n_GpioGet_arm7b (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed GPioPin array is copied into a new Java array that is returned to the
			// caller.
			return JNIEnv.NewArray (__this.GpioGet_arm7b ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Public, and marshalled the same way as the protected GPIGet__, with the same Java
		/// signature shape.
		/// </summary>
		[Register ("GpioGet_arm7b", "()[Lcom/garveza/GPioPin;", "GetGpioGet_arm7bHandler")]
		public override unsafe global::Com.Garveza.GPioPin?[]? GpioGet_arm7b ()
		{
			const string __id = "GpioGet_arm7b.()[Lcom/garveza/GPioPin;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Builds a managed copy of the returned GPioPin array and releases the Java local
			// reference.
			return (global::Com.Garveza.GPioPin?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.GPioPin));
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for GpioSet_arm7b, which takes a GPioPin array and returns a
		/// boolean.
		/// </summary>
		static Delegate cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, typed for one array reference with a JNI boolean result.
		/// </summary>
		static Delegate GetGpioSet_arm7b_arrayLcom_garveza_GPioPin_Handler ()
		{
			if (cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ == null)
				cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_GpioSet_arm7b_arrayLcom_garveza_GPioPin_);
			return cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_;
		}

		static bool n_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gp)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override receives a managed copy of Java's array.
			global::Com.Garveza.GPioPin?[]? gp = (global::Com.Garveza.GPioPin?[]?) JNIEnv.GetArray  (native_gp, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Garveza.GPioPin));
			// The result is stored before the copy-back, so both the override's return value and
			// its changes to gp reach Java.
			bool __ret = __this.GpioSet_arm7b (gp);
			if (gp != null)
				JNIEnv.CopyArray<global::Com.Garveza.GPioPin> (gp, native_gp);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Public counterpart of GPOSet__ that also reports a boolean result from Java.
		/// </summary>
		[Register ("GpioSet_arm7b", "([Lcom/garveza/GPioPin;)Z", "GetGpioSet_arm7b_arrayLcom_garveza_GPioPin_Handler")]
		public override unsafe bool GpioSet_arm7b (global::Com.Garveza.GPioPin?[]? gp)
		{
			// A null gp becomes a null Java reference. Otherwise a new local array reference owned
			// by this method is created.
			IntPtr native_gp = JNIEnv.NewArray<global::Com.Garveza.GPioPin> (gp);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_gp);
				// The return happens inside the try block, so finally still copies the elements
				// back and frees the array before the bool leaves the method.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("GpioSet_arm7b.([Lcom/garveza/GPioPin;)Z", this, __args);
			} finally {
				// The copy-back and the deletion of the reference happen only when an actual Java
				// array was created.
				if (gp != null) {
					JNIEnv.CopyArray<global::Com.Garveza.GPioPin> (native_gp, gp);
					JNIEnv.DeleteLocalRef (native_gp);
				}
				GC.KeepAlive (gp);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for InitMrdr.
		/// </summary>
		static Delegate cb_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, typed for two object references and no result.
		/// </summary>
		static Delegate GetInitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_Handler ()
		{
			if (cb_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_ == null)
				cb_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_);
			return cb_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_;
		}

		/// <summary>
		/// type and comm are wrapped as the nested ReaderTypeE type and the ICommunication
		/// interface. Their handles stay owned by Java.
		/// </summary>
		static void n_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_ (IntPtr jnienv, IntPtr native__this, IntPtr native_type, IntPtr native_comm)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ReaderType.ReaderTypeE? type = global::Java.Lang.Object.GetObject<global::Com.Garveza.ReaderType.ReaderTypeE> (native_type, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Communication.Inf.ICommunication? comm = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (native_comm, JniHandleOwnership.DoNotTransfer)!;
			__this.InitMrdr (type, comm);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java nested type ReaderType$ReaderTypeE appears here as ReaderType.ReaderTypeE.
		/// </summary>
		[Register ("InitMrdr", "(Lcom/garveza/ReaderType$ReaderTypeE;Lcom/communication/inf/Communication;)V", "GetInitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_Handler")]
		protected override unsafe void InitMrdr (global::Com.Garveza.ReaderType.ReaderTypeE? type, global::Com.Communication.Inf.ICommunication? comm)
		{
			try {
				var __args = stackalloc JniArgumentValue [2];
				// A null type or comm is sent as a null Java reference.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) type) == null ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				// comm must be backed by a Java object, because it is cast to Java.Lang.Object to
				// read its Handle.
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) comm) == null ? IntPtr.Zero : ((global::Java.Lang.Object) comm).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("InitMrdr.(Lcom/garveza/ReaderType$ReaderTypeE;Lcom/communication/inf/Communication;)V", this, __args);
			} finally {
				// Both wrappers are kept alive until Java has returned, because only their raw
				// handles were passed.
				GC.KeepAlive (type);
				GC.KeepAlive (comm);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for InitTag__.
		/// </summary>
		static Delegate cb_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once for two object parameters and no result.
		/// </summary>
		static Delegate GetInitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_Handler ()
		{
			if (cb_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_ == null)
				cb_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_);
			return cb_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_;
		}

		/// <summary>
		/// The filter and the TagData object both arrive as references that the caller still owns.
		/// </summary>
		static void n_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_epc)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.TagData? epc = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagData> (native_epc, JniHandleOwnership.DoNotTransfer)!;
			__this.InitTag__ (target, epc);
		}
#pragma warning restore 0169

		/// <summary>
		/// target is declared non-nullable here, while epc is nullable. Both are passed as handles,
		/// and a null becomes a null reference.
		/// </summary>
		[Register ("InitTag__", "(Lcom/garveza/TagFilter;Lcom/garveza/TagData;)V", "GetInitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_Handler")]
		protected override unsafe void InitTag__ (global::Com.Garveza.ITagFilter target, global::Com.Garveza.TagData? epc)
		{
			try {
				var __args = stackalloc JniArgumentValue [2];
				// Each argument is cast to Java.Lang.Object to reach its handle, so both must be
				// Java-backed objects.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target) == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) epc) == null ? IntPtr.Zero : ((global::Java.Lang.Object) epc).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("InitTag__.(Lcom/garveza/TagFilter;Lcom/garveza/TagData;)V", this, __args);
			} finally {
				// Keeps both wrappers reachable until the Java call has finished.
				GC.KeepAlive (target);
				GC.KeepAlive (epc);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for KillTag__.
		/// </summary>
		static Delegate cb_KillTag___Lcom_garveza_TagFilter_I;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, typed for one object reference and one int.
		/// </summary>
		static Delegate GetKillTag___Lcom_garveza_TagFilter_IHandler ()
		{
			if (cb_KillTag___Lcom_garveza_TagFilter_I == null)
				cb_KillTag___Lcom_garveza_TagFilter_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_KillTag___Lcom_garveza_TagFilter_I);
			return cb_KillTag___Lcom_garveza_TagFilter_I;
		}

		/// <summary>
		/// The int password arrives by value alongside the filter reference.
		/// </summary>
		static void n_KillTag___Lcom_garveza_TagFilter_I (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int password)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer)!;
			__this.KillTag__ (target, password);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds to the Java method that takes a TagFilter and an int and returns nothing.
		/// </summary>
		[Register ("KillTag__", "(Lcom/garveza/TagFilter;I)V", "GetKillTag___Lcom_garveza_TagFilter_IHandler")]
		protected override unsafe void KillTag__ (global::Com.Garveza.ITagFilter? target, int password)
		{
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target) == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// password is passed as a JNI int with no conversion, so all 32 bits reach Java
				// unchanged.
				__args [1] = new JniArgumentValue (password);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("KillTag__.(Lcom/garveza/TagFilter;I)V", this, __args);
			} finally {
				GC.KeepAlive (target);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for LockTag__.
		/// </summary>
		static Delegate cb_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once for two object parameters and no result.
		/// </summary>
		static Delegate GetLockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_Handler ()
		{
			if (cb_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_ == null)
				cb_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_);
			return cb_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_;
		}

		/// <summary>
		/// The filter and the TagLockAction are wrapped without taking over the caller's
		/// references.
		/// </summary>
		static void n_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_action)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.TagLockAction? action = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagLockAction> (native_action, JniHandleOwnership.DoNotTransfer)!;
			__this.LockTag__ (target, action);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds to the Java method that takes a TagFilter and a TagLockAction.
		/// </summary>
		[Register ("LockTag__", "(Lcom/garveza/TagFilter;Lcom/garveza/TagLockAction;)V", "GetLockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_Handler")]
		protected override unsafe void LockTag__ (global::Com.Garveza.ITagFilter? target, global::Com.Garveza.TagLockAction? action)
		{
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target) == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// action may be null, in which case a null Java reference is sent.
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) action) == null ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("LockTag__.(Lcom/garveza/TagFilter;Lcom/garveza/TagLockAction;)V", this, __args);
			} finally {
				GC.KeepAlive (target);
				GC.KeepAlive (action);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for ReadTagMemBytes__.
		/// </summary>
		static Delegate cb_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, typed for two object references and two ints, with an array
		/// result.
		/// </summary>
		static Delegate GetReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IIHandler ()
		{
			if (cb_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II == null)
				cb_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLII_L) n_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II);
			return cb_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II;
		}

		/// <summary>
		/// The bank arrives typed only as java.lang.Enum, and byteAddress and byteCount arrive as
		/// plain ints.
		/// </summary>
		static IntPtr n_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int byteAddress, int byteCount)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer)!;
			// Because the Java parameter type is java.lang.Enum, the bank is wrapped as a plain
			// Java.Lang.Object, and the override gets no more specific type.
			global::Java.Lang.Object? bank = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_bank, JniHandleOwnership.DoNotTransfer)!;
			// The managed byte array is copied into a new Java byte[] returned to the caller.
			return JNIEnv.NewArray (__this.ReadTagMemBytes__ (target, bank, byteAddress, byteCount));
		}
#pragma warning restore 0169

		/// <summary>
		/// The signature returns [B, a Java byte array.
		/// </summary>
		[Register ("ReadTagMemBytes__", "(Lcom/garveza/TagFilter;Ljava/lang/Enum;II)[B", "GetReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IIHandler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends java.lang.Enum<E>"})]
		protected override unsafe byte []? ReadTagMemBytes__ (global::Com.Garveza.ITagFilter? target, global::Java.Lang.Object? bank, int byteAddress, int byteCount)
		{
			// ToLocalJniHandle makes a new local reference for bank rather than reading its
			// Handle. That reference belongs to this method and is deleted in finally.
			IntPtr native_bank = JNIEnv.ToLocalJniHandle (bank);
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target) == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (native_bank);
				__args [2] = new JniArgumentValue (byteAddress);
				__args [3] = new JniArgumentValue (byteCount);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ReadTagMemBytes__.(Lcom/garveza/TagFilter;Ljava/lang/Enum;II)[B", this, __args);
				// The Java byte[] is copied into a managed byte array and its local reference
				// released. The array's length is whatever Java returned, not byteCount.
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Deleted whether or not the Java call throws, so each call leaves no local
				// reference behind.
				JNIEnv.DeleteLocalRef (native_bank);
				GC.KeepAlive (target);
				// bank is kept alive as well, because its local reference was taken from its
				// wrapper.
				GC.KeepAlive (bank);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for ReadTagMemWords__.
		/// </summary>
		static Delegate cb_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, typed like the one for ReadTagMemBytes__.
		/// </summary>
		static Delegate GetReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IIHandler ()
		{
			if (cb_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II == null)
				cb_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLII_L) n_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II);
			return cb_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II;
		}

		static IntPtr n_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int wordAddress, int wordCount)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer)!;
			// Here the bank has the concrete type Gen2.MemBankE, so it is wrapped as that type.
			global::Com.Garveza.Gen2.MemBankE? bank = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (native_bank, JniHandleOwnership.DoNotTransfer)!;
			// The managed short array is copied into a new Java short[] for the caller.
			return JNIEnv.NewArray (__this.ReadTagMemWords__ (target, bank, wordAddress, wordCount));
		}
#pragma warning restore 0169

		/// <summary>
		/// Differs from ReadTagMemBytes__ in taking a typed Gen2.MemBankE bank and returning [S, a
		/// Java short array.
		/// </summary>
		[Register ("ReadTagMemWords__", "(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;II)[S", "GetReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IIHandler")]
		protected override unsafe short []? ReadTagMemWords__ (global::Com.Garveza.ITagFilter? target, global::Com.Garveza.Gen2.MemBankE? bank, int wordAddress, int wordCount)
		{
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target) == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// bank has a concrete type, so its Handle is passed directly and no extra local
				// reference is made.
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) bank) == null ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [2] = new JniArgumentValue (wordAddress);
				__args [3] = new JniArgumentValue (wordCount);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ReadTagMemWords__.(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;II)[S", this, __args);
				// Java short maps to C# short, and both are signed 16-bit. A word whose bits are
				// all ones therefore reads as -1.
				return (short[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (short));
			} finally {
				GC.KeepAlive (target);
				GC.KeepAlive (bank);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for ResetModule_arm7b.
		/// </summary>
		static Delegate cb_ResetModule_arm7b;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once for a method with no parameters and no result.
		/// </summary>
		static Delegate GetResetModule_arm7bHandler ()
		{
			if (cb_ResetModule_arm7b == null)
				cb_ResetModule_arm7b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResetModule_arm7b);
			return cb_ResetModule_arm7b;
		}

		static void n_ResetModule_arm7b (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ResetModule_arm7b ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Public override that takes no parameters and returns nothing.
		/// </summary>
		[Register ("ResetModule_arm7b", "()V", "GetResetModule_arm7bHandler")]
		public override unsafe void ResetModule_arm7b ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("ResetModule_arm7b.()V", this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for ResetSettings__.
		/// </summary>
		static Delegate cb_ResetSettings___Z;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, typed for one JNI boolean in and one out.
		/// </summary>
		static Delegate GetResetSettings___ZHandler ()
		{
			if (cb_ResetSettings___Z == null)
				cb_ResetSettings___Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_ResetSettings___Z);
			return cb_ResetSettings___Z;
		}

		/// <summary>
		/// The incoming boolean is handed to the override, and its bool result goes back to Java
		/// unchanged.
		/// </summary>
		static bool n_ResetSettings___Z (IntPtr jnienv, IntPtr native__this, bool bl)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ResetSettings__ (bl);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds to the Java method that takes a boolean and returns a boolean.
		/// </summary>
		[Register ("ResetSettings__", "(Z)Z", "GetResetSettings___ZHandler")]
		protected override unsafe bool ResetSettings__ (bool bl)
		{
			var __args = stackalloc JniArgumentValue [1];
			// bl is passed as a JNI boolean.
			__args [0] = new JniArgumentValue (bl);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("ResetSettings__.(Z)Z", this, __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for SetIP_arm7b, which takes three strings.
		/// </summary>
		static Delegate cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, typed for three object references and no result.
		/// </summary>
		static Delegate GetSetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Three Java string references arrive, all still owned by the caller.
		/// </summary>
		static void n_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ip, IntPtr native_subnet, IntPtr native_gateway)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Each Java string is copied into a managed string. A null reference gives null.
			string? ip = JNIEnv.GetString (native_ip, JniHandleOwnership.DoNotTransfer)!;
			string? subnet = JNIEnv.GetString (native_subnet, JniHandleOwnership.DoNotTransfer)!;
			string? gateway = JNIEnv.GetString (native_gateway, JniHandleOwnership.DoNotTransfer)!;
			__this.SetIP_arm7b (ip, subnet, gateway);
		}
#pragma warning restore 0169

		/// <summary>
		/// Public override that takes three strings and returns nothing.
		/// </summary>
		[Register ("SetIP_arm7b", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void SetIP_arm7b (string? ip, string? subnet, string? gateway)
		{
			// Each string becomes its own Java string local reference. A null string becomes a
			// null reference.
			IntPtr native_ip = JNIEnv.NewString (ip);
			IntPtr native_subnet = JNIEnv.NewString (subnet);
			IntPtr native_gateway = JNIEnv.NewString (gateway);
			// The buffer holds the three string references in the order the signature lists them.
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_ip);
				__args [1] = new JniArgumentValue (native_subnet);
				__args [2] = new JniArgumentValue (native_gateway);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("SetIP_arm7b.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// All three references are deleted even if the Java call throws. No GC.KeepAlive
				// is needed, because the strings were copied into Java strings before the call.
				JNIEnv.DeleteLocalRef (native_ip);
				JNIEnv.DeleteLocalRef (native_subnet);
				JNIEnv.DeleteLocalRef (native_gateway);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for StartTagEvent__.
		/// </summary>
		static Delegate cb_StartTagEvent__;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, typed for no parameters and a JNI boolean result.
		/// </summary>
		static Delegate GetStartTagEvent__Handler ()
		{
			if (cb_StartTagEvent__ == null)
				cb_StartTagEvent__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_StartTagEvent__);
			return cb_StartTagEvent__;
		}

		static bool n_StartTagEvent__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override's bool goes back to Java as a JNI boolean.
			return __this.StartTagEvent__ ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Pairs with EndTagEvent__ and uses the same marshalling.
		/// </summary>
		[Register ("StartTagEvent__", "()Z", "GetStartTagEvent__Handler")]
		protected override unsafe bool StartTagEvent__ ()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("StartTagEvent__.()Z", this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for WriteTagMemBytes__.
		/// </summary>
		static Delegate cb_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, typed for two object references, an int and an array
		/// reference.
		/// </summary>
		static Delegate GetWriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayBHandler ()
		{
			if (cb_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB == null)
				cb_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_V) n_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB);
			return cb_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB;
		}

		/// <summary>
		/// wordaddress arrives as a plain JNI int, and the data array reference stays owned by the
		/// caller.
		/// </summary>
		static void n_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int wordaddress, IntPtr native_data)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer)!;
			// As in ReadTagMemBytes__, the bank arrives typed only as java.lang.Enum and is
			// wrapped as a plain Java.Lang.Object.
			global::Java.Lang.Object? bank = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_bank, JniHandleOwnership.DoNotTransfer)!;
			// The override receives a managed copy of the Java byte array.
			byte[]? data = (byte[]?) JNIEnv.GetArray  (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.WriteTagMemBytes__ (target, bank, wordaddress, data);
			// Changes the override made to the managed copy are written back into Java's array
			// before returning.
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds to the Java method with signature (TagFilter, Enum, int, byte[]) and void return.
		/// </summary>
		[Register ("WriteTagMemBytes__", "(Lcom/garveza/TagFilter;Ljava/lang/Enum;I[B)V", "GetWriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayBHandler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends java.lang.Enum<E>"})]
		protected override unsafe void WriteTagMemBytes__ (global::Com.Garveza.ITagFilter? target, global::Java.Lang.Object? bank, int wordaddress, byte[]? data)
		{
			// Two local references are created here, one for the bank and one for the Java byte
			// array. This method owns both and releases them in finally.
			IntPtr native_bank = JNIEnv.ToLocalJniHandle (bank);
			// A null data becomes a null reference. Otherwise a new Java byte[] holds a copy of
			// the bytes.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target) == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (native_bank);
				__args [2] = new JniArgumentValue (wordaddress);
				__args [3] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("WriteTagMemBytes__.(Lcom/garveza/TagFilter;Ljava/lang/Enum;I[B)V", this, __args);
			} finally {
				// The bank reference is deleted first, whatever happens to the array.
				JNIEnv.DeleteLocalRef (native_bank);
				// The byte array is copied back and freed only when data was non-null, because
				// null data produced no Java array.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// All three managed arguments stay reachable until the copy-back and reference
				// cleanup have run.
				GC.KeepAlive (target);
				GC.KeepAlive (bank);
				GC.KeepAlive (data);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for WriteTagMemWords__.
		/// </summary>
		static Delegate cb_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, typed like the one for WriteTagMemBytes__.
		/// </summary>
		static Delegate GetWriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarraySHandler ()
		{
			if (cb_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS == null)
				cb_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_V) n_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS);
			return cb_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS;
		}

		static void n_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int address, IntPtr native_data)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer)!;
			// Here the bank has the concrete type Gen2.MemBankE.
			global::Com.Garveza.Gen2.MemBankE? bank = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (native_bank, JniHandleOwnership.DoNotTransfer)!;
			// The override receives a managed copy of the Java short array.
			short[]? data = (short[]?) JNIEnv.GetArray  (native_data, JniHandleOwnership.DoNotTransfer, typeof (short));
			__this.WriteTagMemWords__ (target, bank, address, data);
			// Writes the override's changes back into Java's array.
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
#pragma warning restore 0169

		/// <summary>
		/// Word variant of WriteTagMemBytes__: a typed bank and a Java short[] of data.
		/// </summary>
		[Register ("WriteTagMemWords__", "(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;I[S)V", "GetWriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarraySHandler")]
		protected override unsafe void WriteTagMemWords__ (global::Com.Garveza.ITagFilter? target, global::Com.Garveza.Gen2.MemBankE? bank, int address, short[]? data)
		{
			// Only the data array needs a new local reference. bank is passed by its Handle.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				var __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target) == null ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) bank) == null ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("WriteTagMemWords__.(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;I[S)V", this, __args);
			} finally {
				// The copy-back and freeing of the reference happen only when a Java array was
				// created from non-null data.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// Keeps the wrappers and the array reachable until the Java call and the copy-back
				// are done.
				GC.KeepAlive (target);
				GC.KeepAlive (bank);
				GC.KeepAlive (data);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Native entry delegate for the Java method read__.
		/// </summary>
		static Delegate cb_read___J;
#pragma warning restore 0169

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once, typed for one JNI long and an array result.
		/// </summary>
		static Delegate GetRead___JHandler ()
		{
			if (cb_read___J == null)
				cb_read___J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_Read___J);
			return cb_read___J;
		}

		/// <summary>
		/// duration arrives as a JNI long, a 64-bit value, and is passed on unchanged.
		/// </summary>
		static IntPtr n_Read___J (IntPtr jnienv, IntPtr native__this, long duration)
		{
			global::Com.Garveza.R902Reader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Reader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The TagReadData array from the override is copied into a new Java array for the
			// caller.
			return JNIEnv.NewArray (__this.Read__ (duration));
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java method is named read__ in lower case, while the managed override is Read__. A
		/// Java call to read__ reaches a subclass through GetRead___JHandler.
		/// </summary>
		[Register ("read__", "(J)[Lcom/garveza/TagReadData;", "GetRead___JHandler")]
		protected override unsafe global::Com.Garveza.TagReadData?[]? Read__ (long duration)
		{
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (duration);
			const string __id = "read__.(J)[Lcom/garveza/TagReadData;";
			// The lookup string uses the Java name read__, not the managed name.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// Each TagReadData in the returned Java array gets a managed wrapper in a new array. A
			// null Java result gives null.
			return (global::Com.Garveza.TagReadData?[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.TagReadData));
		}

		/// <summary>
		/// The class's shared lookup table. It links the Java class com/garveza/R902Reader to this
		/// managed type and resolves the method IDs named by the name.(signature) strings above. It
		/// is static and readonly, so it is created once and used by every method in the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/R902Reader", typeof (R902Reader));

		/// <summary>
		/// Gives other code in the assembly the Java class reference held by _members. The
		/// reference belongs to _members, and callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override unsafe global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}
}
