/*
 * Exposes a Java reader class to C# through JNI. Each public member forwards to the Java field or
 * method of the same name through the shared _members table. Each static n_ method does the
 * reverse: it turns a call coming from Java into a call on the managed object. On that Java-to-C#
 * path, the method looks up the existing C# peer for the native handle without taking ownership,
 * wraps each argument handle, calls the virtual C# member, and turns any result into a new local
 * handle for Java. Each n_ method is wrapped once in a lazily built static delegate, whose getter
 * is named in the member's Register attribute.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']"
	[global::Android.Runtime.Register ("com/thingmagic/SerialReader", DoNotGenerateAcw=true)]
	public partial class SerialReader : global::Com.Thingmagic.Reader {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/field[@name='TMR_SR_MODEL_M4E']"
		[Register ("TMR_SR_MODEL_M4E")]
		 public const int TmrSrModelM4e = (int) 3;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/field[@name='TMR_SR_MODEL_M5E']"
		[Register ("TMR_SR_MODEL_M5E")]
		 public const int TmrSrModelM5e = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/field[@name='TMR_SR_MODEL_M5E_COMPACT']"
		[Register ("TMR_SR_MODEL_M5E_COMPACT")]
		 public const int TmrSrModelM5eCompact = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/field[@name='TMR_SR_MODEL_M5E_EU']"
		[Register ("TMR_SR_MODEL_M5E_EU")]
		 public const int TmrSrModelM5eEu = (int) 2;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/field[@name='TMR_SR_MODEL_M6E']"
		[Register ("TMR_SR_MODEL_M6E")]
		 public const int TmrSrModelM6e = (int) 24;

		/// <summary>
		/// Reads and writes the Java boolean field directly on the Java object, so no managed copy
		/// exists and changes are seen by Java code at once. In the id, the part after the dot is
		/// the JNI type code, Z for boolean; the name and type must match the Java field exactly or
		/// the field lookup finds nothing.
		/// </summary>
		[Register ("hasSerialListeners")]
		protected bool HasSerialListeners {
			get {
				const string __id = "hasSerialListeners.Z";
				return _members.InstanceFields.GetBooleanValue (__id, this);
			}
			set {
				const string __id = "hasSerialListeners.Z";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		/// <summary>
		/// Exposes the Java List field as a non-generic IList. The id's suffix is the JNI
		/// descriptor for java.util.List.
		/// </summary>
		[Register ("serialListeners")]
		protected System.Collections.IList SerialListeners {
			get {
				const string __id = "serialListeners.Ljava/util/List;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef gives the local reference returned by the field read to the
				// JavaList wrapper, which then owns it. That way the read leaves no dangling local
				// reference behind.
				return global::Android.Runtime.JavaList.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "serialListeners.Ljava/util/List;";

				// Gets a local JNI reference to a Java list for value. The finally deletes that
				// local reference once the field has been set, and also when SetValue throws, so
				// repeated sets do not build up local references.
				IntPtr native_value = global::Android.Runtime.JavaList.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Hides the base class's class_ref with this type's own Java class handle. The handle is
		/// taken from the peer table rather than looked up by name on each use.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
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

		/// <summary>
		/// Used when an existing Java object is wrapped. The handle is adopted as given and no Java
		/// constructor runs; transfer says whether this wrapper takes over the reference or only
		/// borrows it.
		/// </summary>
		protected SerialReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/constructor[@name='SerialReader' and count(parameter)=1 and parameter[1][@type='Communication']]"
		[Register (".ctor", "(Lcom/communication/inf/Communication;)V", "")]
		public unsafe SerialReader (global::Com.Communication.Inf.ICommunication st)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already attached means the Java object exists, so no second Java
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One stack slot holds the single argument. A null st is passed to Java as a null
				// reference, IntPtr.Zero.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((st == null) ? IntPtr.Zero : ((global::Java.Lang.Object) st).Handle);
				// StartCreateInstance begins creating the Java object for the runtime type of
				// this, which may be a subclass. SetHandle must come between the start and finish
				// calls, so the new local reference is owned by this peer before
				// FinishCreateInstance completes construction with the same signature and
				// arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/communication/inf/Communication;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/communication/inf/Communication;)V", this, __args);
			} finally {
				// Only st's raw handle went to Java, so KeepAlive stops the managed wrapper from
				// being collected until the constructor call has returned.
				global::System.GC.KeepAlive (st);
			}
		}

		/// <summary>
		/// Holds the delegate for n_GetSerialTransport. It is null until the handler getter below
		/// first runs.
		/// </summary>
		static Delegate cb_getSerialTransport;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns the same instance afterwards. The
		/// runtime finds this getter by the name given as the third Register argument on the
		/// SerialTransport getter.
		/// </summary>
		static Delegate GetGetSerialTransportHandler ()
		{
			if (cb_getSerialTransport == null)
				cb_getSerialTransport = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSerialTransport);
			return cb_getSerialTransport;
		}

		/// <summary>
		/// Java-to-C# path for getSerialTransport. It finds the managed peer for native__this with
		/// DoNotTransfer, because Java still owns that reference. It then reads the virtual
		/// SerialTransport, so a C# override's value is what Java receives, returned as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GetSerialTransport (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SerialTransport);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='getSerialTransport' and count(parameter)=0]"
		public virtual unsafe global::Com.Communication.Inf.ICommunication SerialTransport {
			[Register ("getSerialTransport", "()Lcom/communication/inf/Communication;", "GetGetSerialTransportHandler")]
			get {
				// The id is the Java method name plus its JNI signature. InvokeVirtualObjectMethod
				// dispatches virtually, so a Java override runs. TransferLocalRef hands the
				// returned local reference to the wrapper, and a null Java result yields null.
				const string __id = "getSerialTransport.()Lcom/communication/inf/Communication;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<Com.Communication.Inf.ICommunication> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_AsyncStartReading___I;
#pragma warning disable 0169
		static Delegate GetAsyncStartReading___IHandler ()
		{
			if (cb_AsyncStartReading___I == null)
				cb_AsyncStartReading___I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_AsyncStartReading___I);
			return cb_AsyncStartReading___I;
		}

		/// <summary>
		/// The int option arrives by value, so it needs no handle conversion before the managed
		/// override is called.
		/// </summary>
		static void n_AsyncStartReading___I (IntPtr jnienv, IntPtr native__this, int option)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AsyncStartReading__ (option);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='AsyncStartReading' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("AsyncStartReading__", "(I)V", "GetAsyncStartReading___IHandler")]
		public override unsafe void AsyncStartReading__ (int option)
		{
			// The id's (I)V means one int in and nothing returned. The int goes in a one-slot
			// stack array, and no references need releasing afterwards.
			const string __id = "AsyncStartReading__.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (option);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for n_AsyncStopReading__, created on the first request through the
		/// getter below.
		/// </summary>
		static Delegate cb_AsyncStopReading__;
#pragma warning disable 0169
		static Delegate GetAsyncStopReading__Handler ()
		{
			if (cb_AsyncStopReading__ == null)
				cb_AsyncStopReading__ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_AsyncStopReading__);
			return cb_AsyncStopReading__;
		}

		/// <summary>
		/// Maps the Java this-handle to its managed peer and runs the virtual C# method, so a C#
		/// override handles calls made from Java.
		/// </summary>
		static void n_AsyncStopReading__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AsyncStopReading__ ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='AsyncStopReading' and count(parameter)=0]"
		[Register ("AsyncStopReading__", "()V", "GetAsyncStopReading__Handler")]
		public override unsafe void AsyncStopReading__ ()
		{
			// With no parameters, null is passed in place of an argument array.
			const string __id = "AsyncStopReading__.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for n_BootApp, filled once by GetBootAppHandler.
		/// </summary>
		static Delegate cb_BootApp;
#pragma warning disable 0169
		static Delegate GetBootAppHandler ()
		{
			if (cb_BootApp == null)
				cb_BootApp = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_BootApp);
			return cb_BootApp;
		}

		/// <summary>
		/// Java-to-C# entry for BootApp. It resolves the peer without owning the handle and calls
		/// the override.
		/// </summary>
		static void n_BootApp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BootApp ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='BootApp' and count(parameter)=0]"
		[Register ("BootApp", "()V", "GetBootAppHandler")]
		public override unsafe void BootApp ()
		{
			// The id ()V means no arguments and no result. Any Java exception from the call comes
			// back through the invoke.
			const string __id = "BootApp.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// The field name spells out the Java parameter types in order: TagFilter, then
		/// Custom$CustomCmdType, then Custom$CustomPara.
		/// </summary>
		static Delegate cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
#pragma warning disable 0169
		static Delegate GetCustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler ()
		{
			if (cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ == null)
				cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_);
			return cb_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
		}

		/// <summary>
		/// Wraps each of the three argument handles with DoNotTransfer, since Java still owns them.
		/// The result goes back to Java as a fresh local reference, or as a null reference when the
		/// override returns null.
		/// </summary>
		static IntPtr n_CustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_type, IntPtr native_para)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter __target = global::Java.Lang.Object.GetObject<Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomCmdType __type = global::Java.Lang.Object.GetObject<Com.Garveza.Custom.CustomCmdType> (native_type, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomPara __para = global::Java.Lang.Object.GetObject<Com.Garveza.Custom.CustomPara> (native_para, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomResult __ret = __this.CustomCmd__ (__target, __type, __para);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='CustomCmd' and count(parameter)=3 and parameter[1][@type='TagFilter'] and parameter[2][@type='Custom.CustomCmdType'] and parameter[3][@type='Custom.CustomPara']]"
		[Register ("CustomCmd__", "(Lcom/thingmagic/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;", "GetCustomCmd___Lcom_thingmagic_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler")]
		public override unsafe global::Com.Garveza.Custom.CustomResult CustomCmd__ (global::Com.Thingmagic.ITagFilter target, global::Com.Garveza.Custom.CustomCmdType type, global::Com.Garveza.Custom.CustomPara para)
		{
			const string __id = "CustomCmd__.(Lcom/thingmagic/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null argument becomes IntPtr.Zero. Each non-null argument is cast to
				// Java.Lang.Object to read its handle, and the order of the slots must match the
				// signature in the id.
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [2] = new JniArgumentValue ((para == null) ? IntPtr.Zero : ((global::Java.Lang.Object) para).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef lets the CustomResult wrapper take over the returned local
				// reference.
				return global::Java.Lang.Object.GetObject<Com.Garveza.Custom.CustomResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The three wrappers stay reachable until the Java call has finished, because only
				// their raw handles were passed.
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (type);
				global::System.GC.KeepAlive (para);
			}
		}

		/// <summary>
		/// Cached delegate for n_EndTagEvent__. Its Func type ends in bool to match the Java
		/// boolean result.
		/// </summary>
		static Delegate cb_EndTagEvent__;
#pragma warning disable 0169
		static Delegate GetEndTagEvent__Handler ()
		{
			if (cb_EndTagEvent__ == null)
				cb_EndTagEvent__ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_EndTagEvent__);
			return cb_EndTagEvent__;
		}

		/// <summary>
		/// A bool result needs no handle conversion and is returned to Java as it is.
		/// </summary>
		static bool n_EndTagEvent__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.EndTagEvent__ ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='EndTagEvent' and count(parameter)=0]"
		[Register ("EndTagEvent__", "()Z", "GetEndTagEvent__Handler")]
		public override unsafe bool EndTagEvent__ ()
		{
			// The id ()Z means no arguments and a boolean result, read with
			// InvokeVirtualBooleanMethod.
			const string __id = "EndTagEvent__.()Z";
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for n_Eobject, built once on first request.
		/// </summary>
		static Delegate cb_Eobject;
#pragma warning disable 0169
		static Delegate GetEobjectHandler ()
		{
			if (cb_Eobject == null)
				cb_Eobject = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Eobject);
			return cb_Eobject;
		}

		/// <summary>
		/// Calls the managed Eobject on the resolved peer and returns its result to Java as a new
		/// local reference.
		/// </summary>
		static IntPtr n_Eobject (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Eobject ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='Eobject' and count(parameter)=0]"
		[Register ("Eobject", "()Lcom/garveza/EventSourceObject;", "GetEobjectHandler")]
		public override unsafe global::Com.Garveza.EventSourceObject Eobject ()
		{
			// The returned local reference is owned by the EventSourceObject wrapper after this
			// call, and a null Java result gives null.
			const string __id = "Eobject.()Lcom/garveza/EventSourceObject;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<Com.Garveza.EventSourceObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// The field name encodes a Java String parameter followed by an RfidFirmwareUpdateListener
		/// parameter.
		/// </summary>
		static Delegate cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
#pragma warning disable 0169
		static Delegate GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler ()
		{
			if (cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ == null)
				cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_);
			return cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
		}

		static void n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_firmware, IntPtr native_listener)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is read into a .NET string. The listener handle is only wrapped,
			// without taking ownership.
			string __firmware = JNIEnv.GetString (native_firmware, JniHandleOwnership.DoNotTransfer);
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener __listener = global::Java.Lang.Object.GetObject<Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareLoad__ (__firmware, __listener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='FirmwareLoad' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='RfidFirmwareUpdateListener']]"
		[Register ("FirmwareLoad__", "(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", "GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
		public override unsafe void FirmwareLoad__ (string firmware, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener listener)
		{
			const string __id = "FirmwareLoad__.(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V";
			// NewString creates a Java string as a local reference. The finally deletes it whether
			// the call succeeds or throws, so repeated loads do not fill the local reference
			// table.
			var native_firmware = JNIEnv.NewString (firmware);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_firmware);
				__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_firmware);
				// Keeps the listener's wrapper alive for the duration of the call, because Java
				// received only its handle.
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Cached delegate for n_GetIP, filled by GetGetIPHandler on first use.
		/// </summary>
		static Delegate cb_GetIP;
#pragma warning disable 0169
		static Delegate GetGetIPHandler ()
		{
			if (cb_GetIP == null)
				cb_GetIP = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIP);
			return cb_GetIP;
		}

		/// <summary>
		/// NewArray turns the managed array returned by GetIP into a new Java array handle for the
		/// caller.
		/// </summary>
		static IntPtr n_GetIP (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewArray (Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetIP ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The remaining slots follow the same naming as the handlers above. Each name gives the
		/// Java method name and then its parameter types: L...; names a class, array marks an
		/// array, and the letters I, Z, B, J and S stand for int, boolean, byte, long and short.
		/// </summary>
		static Delegate cb_GetLogAntConf;
		static Delegate cb_IOGET_Arm;
		static Delegate cb_IOSET_Arm_arrayLcom_garveza_GPioPin_;
		static Delegate cb_ResetModule_arm7b;
		static Delegate cb_ResetSettings___Z;
		static Delegate cb_SetIP_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_StartTagEvent__;
		static Delegate cb_addTransportListener_Lcom_thingmagic_TransportListener_;
		/// <summary>
		/// Here blockPermaLock takes a TagFilter, a byte, a Gen2 Bank, an int, a byte and a byte
		/// array, in that order, as the name spells out.
		/// </summary>
		static Delegate cb_blockPermaLock_Lcom_thingmagic_TagFilter_BLcom_thingmagic_Gen2_Bank_IBarrayB;
		static Delegate cb_blockWrite_Lcom_thingmagic_TagFilter_Lcom_thingmagic_Gen2_Bank_IBarrayB;
		static Delegate cb_cmdAntennaDetect;
		static Delegate cb_cmdBlockPermaLock_IBLcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_;
		static Delegate cb_cmdBlockWrite_ILcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_;
		static Delegate cb_cmdBootBootloader;
		static Delegate cb_cmdBootFirmware;
		static Delegate cb_cmdClearTagBuffer;
		static Delegate cb_cmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_II;
		static Delegate cb_cmdEraseFlash_II;
		static Delegate cb_cmdGen2LockTag_IIIILcom_thingmagic_TagFilter_;
		static Delegate cb_cmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_;
		static Delegate cb_cmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_;
		/// <summary>
		/// Overloads of the same Java method get separate slots, told apart only by their parameter
		/// suffix, as with this pair of cmdGetAntennaConfiguration entries.
		/// </summary>
		static Delegate cb_cmdGetAntennaConfiguration;
		static Delegate cb_cmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_;
		static Delegate cb_cmdGetAntennaPortPowers;
		static Delegate cb_cmdGetAntennaPortPowersAndSettlingTime;
		static Delegate cb_cmdGetAntennaSearchList;
		static Delegate cb_cmdGetAvailableProtocols;
		static Delegate cb_cmdGetAvailableRegions;
		static Delegate cb_cmdGetCurrentProgram;
		static Delegate cb_cmdGetFrequencyHopTable;
		static Delegate cb_cmdGetFrequencyHopTime;
		static Delegate cb_cmdGetGPIO;
		static Delegate cb_cmdGetGPIODirection_I;
		static Delegate cb_cmdGetHardwareVersion_II;
		static Delegate cb_cmdGetPowerMode;
		static Delegate cb_cmdGetProtocol;
		static Delegate cb_cmdGetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_;
		static Delegate cb_cmdGetReadTxPower;
		static Delegate cb_cmdGetReadTxPowerWithLimits;
		static Delegate cb_cmdGetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_;
		static Delegate cb_cmdGetReaderStatistics_Ljava_util_Set_;
		static Delegate cb_cmdGetRegion;
		static Delegate cb_cmdGetRegionConfiguration_Lcom_thingmagic_SerialReader_RegionConfiguration_;
		static Delegate cb_cmdGetSectorSize_I;
		static Delegate cb_cmdGetSerialNumber_II;
		/// <summary>
		/// The three cmdGetTagBuffer slots differ only in their parameter lists, so each overload
		/// keeps its own delegate.
		/// </summary>
		static Delegate cb_cmdGetTagBuffer_IZLcom_thingmagic_TagProtocol_;
		static Delegate cb_cmdGetTagBuffer_IIZLcom_thingmagic_TagProtocol_;
		static Delegate cb_cmdGetTagBuffer_Ljava_util_Set_ZLcom_thingmagic_TagProtocol_;
		static Delegate cb_cmdHiggs3FastLoadImage_IIIIIarrayB;
		static Delegate cb_cmdHiggs3LoadImage_IIIIIarrayB;
		static Delegate cb_cmdIso180006bLockTag_IILcom_thingmagic_TagFilter_;
		static Delegate cb_cmdIso180006bReadTagData_IIILcom_thingmagic_TagFilter_;
		static Delegate cb_cmdIso180006bWriteTagData_IIarrayBLcom_thingmagic_TagFilter_;
		static Delegate cb_cmdKillTag_IILcom_thingmagic_TagFilter_;
		static Delegate cb_cmdModifyFlash_IIIIarrayBI;
		static Delegate cb_cmdMultiProtocolSearch_ILjava_util_HashMap_Lcom_thingmagic_TagReadData_TagMetadataFlag_IILjava_util_List_;
		static Delegate cb_cmdNxpCalibrate_II;
		static Delegate cb_cmdNxpChangeEas_IIZ;
		static Delegate cb_cmdNxpEasAlarm_ILcom_thingmagic_Gen2_DivideRatio_Lcom_thingmagic_Gen2_TagEncoding_Lcom_thingmagic_Gen2_TrExt_;
		static Delegate cb_cmdNxpResetReadProtect_II;
		static Delegate cb_cmdNxpSetReadProtect_II;
		static Delegate cb_cmdRaw_IarrayB;
		static Delegate cb_cmdReadFlash_III;
		static Delegate cb_cmdReadTagAndDataReadMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_II;
		static Delegate cb_cmdReadTagAndDataWriteMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IarrayB;
		static Delegate cb_cmdReadTagAndKillMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_II;
		static Delegate cb_cmdReadTagAndLockMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_III;
		static Delegate cb_cmdReadTagMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_TagFilter_;
		static Delegate cb_cmdReadTagSingle_ILjava_util_Set_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_;
		static Delegate cb_cmdResetReaderStatistics_Ljava_util_Set_;
		/// <summary>
		/// arrayarrayI names a parameter that is an array of int arrays.
		/// </summary>
		static Delegate cb_cmdSetAntennaPortPowers_arrayarrayI;
		static Delegate cb_cmdSetAntennaPortPowersAndSettlingTime_arrayarrayI;
		static Delegate cb_cmdSetAntennaSearchList_arrayarrayI;
		static Delegate cb_cmdSetBaudRate_I;
		static Delegate cb_cmdSetFrequencyHopTable_arrayI;
		static Delegate cb_cmdSetFrequencyHopTime_I;
		static Delegate cb_cmdSetGPIO_IZ;
		static Delegate cb_cmdSetGPIODirection_IZ;
		static Delegate cb_cmdSetPowerMode_Lcom_thingmagic_SerialReader_PowerMode_;
		static Delegate cb_cmdSetProtocol_Lcom_thingmagic_TagProtocol_;
		static Delegate cb_cmdSetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Ljava_lang_Object_;
		static Delegate cb_cmdSetProtocolLicenseKey_arrayB;
		static Delegate cb_cmdSetReadTxPower_I;
		static Delegate cb_cmdSetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Ljava_lang_Object_;
		static Delegate cb_cmdSetRegion_Lcom_thingmagic_Reader_Region_;
		static Delegate cb_cmdSetRegionLbt_Lcom_thingmagic_Reader_Region_Z;
		static Delegate cb_cmdSetTxRxPorts_II;
		static Delegate cb_cmdSetUserMode_Lcom_thingmagic_SerialReader_UserMode_;
		static Delegate cb_cmdSetUserProfile_Lcom_thingmagic_SerialReader_SetUserProfileOption_Lcom_thingmagic_SerialReader_ConfigKey_Lcom_thingmagic_SerialReader_ConfigValue_;
		static Delegate cb_cmdSetWriteTxPower_I;
		static Delegate cb_cmdTestSendCw_Z;
		static Delegate cb_cmdTestSendPrbs_I;
		static Delegate cb_cmdTestSetFrequency_I;
		static Delegate cb_cmdVerifyImage;
		/// <summary>
		/// cmdVersion with no parameters and cmdVersion taking a SerialReader Message are two
		/// overloads with separate slots.
		/// </summary>
		static Delegate cb_cmdVersion;
		static Delegate cb_cmdVersion_Lcom_thingmagic_SerialReader_Message_;
		static Delegate cb_cmdWriteFlash_IIIIarrayBI;
		static Delegate cb_cmdWriteTagEpc_IarrayBZILcom_thingmagic_TagFilter_;
		static Delegate cb_connect;
		static Delegate cb_destroy;
		static Delegate cb_executeTagOp_Lcom_thingmagic_TagOp_Lcom_thingmagic_TagFilter_;
		static Delegate cb_firmwareLoad_Ljava_io_InputStream_;
		static Delegate cb_getGPIODirection_Z;
		static Delegate cb_gpiGet;
		static Delegate cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_;
		static Delegate cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_;
		static Delegate cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_;
		static Delegate cb_msgSetupReadTagSingle_Lcom_thingmagic_TagReadData_TagMetadataFlag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_S;
		/// <summary>
		/// read_J names an overload of read that takes one long.
		/// </summary>
		static Delegate cb_read_J;
		static Delegate cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III;
		static Delegate cb_readTagMemWords_Lcom_thingmagic_TagFilter_III;
		static Delegate cb_removeTransportListener_Lcom_thingmagic_TransportListener_;
		static Delegate cb_setAntennaPort_arrayLcom_garveza_AntPower_;
		static Delegate cb_setCurrentAntenna_I;
		static Delegate cb_setGPIODirection_ZarrayI;
		static Delegate cb_setProtocol_Lcom_thingmagic_TagProtocol_;
		static Delegate cb_setSearchAntennaList_arrayI;
		static Delegate cb_setSerialBaudRate_I;
		static Delegate cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_;
		static Delegate cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB;
		/// <summary>
		/// arrayS at the end marks a short array parameter, after TagFilter and two ints.
		/// </summary>
		static Delegate cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS;

		/// <summary>
		/// Holds its target weakly, so this reader does not keep that object alive by itself. Code
		/// that reads Target must expect null once the object has been collected.
		/// </summary>
		WeakReference weak_implementor_AddTransportListener;
	}
}
