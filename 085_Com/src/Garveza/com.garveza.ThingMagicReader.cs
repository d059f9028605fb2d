/*
 * Exposes a Java reader class to .NET on Android and carries calls in both directions. Each
 * override packs its arguments into JNI argument values, calls the Java method with the matching
 * name and signature, and turns any returned Java object, string or array back into a managed
 * value. The reverse path runs through the static n_ methods. The runtime binds each one using the
 * handler named in its Register attribute, so that Java calls on a managed subclass reach the
 * managed override. All of these paths share the single static _members table, and every call
 * needs a live Java peer, which the public constructor creates when none is attached yet.
 */
using System;

using Android.Runtime;
using Java.Interop;

namespace Com.Garveza
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='ThingMagicReader']"
	[global::Android.Runtime.Register ("com/garveza/ThingMagicReader", DoNotGenerateAcw=true)]
	public class ThingMagicReader : global::Com.Garveza.Reader {
		/// <summary>
		/// Holds the Java class for "com/garveza/ThingMagicReader" and resolves method IDs on
		/// demand, keyed by the "name.signature" strings passed to InstanceMethods. Every instance
		/// and every callback in this class shares this one table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/ThingMagicReader", typeof (ThingMagicReader));

		/// <summary>
		/// The new modifier hides the inherited class_ref, so code that asks this class for its
		/// handle gets the JNI class of this Java type rather than that of the Java base type.
		/// </summary>
		internal static new nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this class's table makes member lookups on this object resolve against
			// this Java class instead of the base type's.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, reports this Java class and managed type as the
			// boundary of the binding. The runtime uses this boundary when it handles instances of
			// managed subclasses.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// ManagedPeerType is the managed type the table was built for, here this class itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists. transfer
		/// tells the wrapper whether it takes over javaReference or only makes its own reference,
		/// and no Java constructor runs.
		/// </summary>
		protected ThingMagicReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='ThingMagicReader']/constructor[@name='ThingMagicReader' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ThingMagicReader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object was created first and the runtime is
			// attaching this managed peer to it. Construction stops here so that no second Java
			// instance is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Allocates the Java object for the "()V" constructor. Passing GetType() lets a
				// managed subclass get its own Java counterpart instead of a plain instance of
				// this class.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is set before FinishCreateInstance runs the Java constructor, so the
				// peer is already linked if that constructor calls back into overridden methods.
				// TransferLocalRef lets the wrapper take over the local reference from the
				// allocation.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the marshaling delegate. Because native code keeps only a pointer to the
		/// delegate, the static field is also what keeps it from being collected.
		/// </summary>
		static Delegate cb_AsyncStartReading___I;
#pragma warning disable 0169
		static Delegate GetAsyncStartReading___IHandler ()
		{
			// The delegate is created on the first request only. The type name _JniMarshal_PPI_V
			// spells out the native shape: two pointers (JNI environment and object), one int, and
			// a void result, which matches n_AsyncStartReading___I.
			if (cb_AsyncStartReading___I == null)
				cb_AsyncStartReading___I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_AsyncStartReading___I);
			return cb_AsyncStartReading___I;
		}

		/// <summary>
		/// Runs when Java calls AsyncStartReading__ on an object whose managed type overrides it.
		/// DoNotTransfer maps the handle back to its managed wrapper without taking ownership,
		/// because the reference belongs to the JNI call frame.
		/// </summary>
		static void n_AsyncStartReading___I (IntPtr jnienv, IntPtr native__this, int option)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// This is a virtual call, so the managed override runs here and not the Java
			// implementation.
			__this.AsyncStartReading__ (option);
		}
#pragma warning restore 0169
		[Register ("AsyncStartReading__", "(I)V", "GetAsyncStartReading___IHandler")]
		protected override unsafe void AsyncStartReading__ (int option)
		{
			// The argument block lives on the stack only for this call. Its length and order must
			// match "(I)V", which takes a single int.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (option);
			// When this object's runtime type is exactly this class, the helper dispatches
			// virtually. For a managed subclass it calls the Java method non-virtually, so an
			// override that calls base reaches the Java code instead of re-entering itself. The
			// key must match the Java name and signature exactly, or the lookup fails.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("AsyncStartReading__.(I)V", this, __args);
		}

		static Delegate cb_AsyncStopReading__;
#pragma warning disable 0169
		/// <summary>
		/// Follows the same lazy caching pattern as the handler above. _JniMarshal_PP_V means no
		/// arguments beyond the environment and object, and a void result.
		/// </summary>
		static Delegate GetAsyncStopReading__Handler ()
		{
			if (cb_AsyncStopReading__ == null)
				cb_AsyncStopReading__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_AsyncStopReading__);
			return cb_AsyncStopReading__;
		}

		/// <summary>
		/// Routes a Java call to the managed override in the same way as n_AsyncStartReading___I,
		/// with no arguments to convert.
		/// </summary>
		static void n_AsyncStopReading__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.AsyncStopReading__ ();
		}
#pragma warning restore 0169
		[Register ("AsyncStopReading__", "()V", "GetAsyncStopReading__Handler")]
		protected override unsafe void AsyncStopReading__ ()
		{
			// A null argument pointer matches the empty parameter list in "()V".
			_members.InstanceMethods.InvokeVirtualVoidMethod ("AsyncStopReading__.()V", this, null);
		}

		static Delegate cb_BootApp_;
#pragma warning disable 0169
		/// <summary>
		/// Like the other handlers, this builds its delegate once and returns the cached instance
		/// on every later call.
		/// </summary>
		static Delegate GetBootApp_Handler ()
		{
			if (cb_BootApp_ == null)
				cb_BootApp_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_BootApp_);
			return cb_BootApp_;
		}

		/// <summary>
		/// Java-to-managed entry for BootApp_. The override runs on the thread that made the Java
		/// call.
		/// </summary>
		static void n_BootApp_ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.BootApp_ ();
		}
#pragma warning restore 0169
		[Register ("BootApp_", "()V", "GetBootApp_Handler")]
		protected override unsafe void BootApp_ ()
		{
			// Calls the Java BootApp_ with no arguments; any Java exception it raises surfaces
			// from this call.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("BootApp_.()V", this, null);
		}

		static Delegate cb_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLLL_L means three object references in and one object reference out,
		/// matching the filter, command type and parameter passed to the Java method.
		/// </summary>
		static Delegate GetCustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler ()
		{
			if (cb_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ == null)
				cb_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_L) n_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_);
			return cb_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_;
		}

		/// <summary>
		/// Turns each of the three incoming Java references into a managed wrapper before calling
		/// the override. A zero handle from Java becomes a null argument; the ! operators only
		/// silence nullability warnings and perform no check.
		/// </summary>
		static IntPtr n_CustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_type, IntPtr native_para)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomCmdType? type = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomCmdType> (native_type, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomPara? para = global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomPara> (native_para, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Custom.CustomResult? __ret = __this.CustomCmd__ (target!, type!, para!);
			// Hands Java a new local reference to the result wrapper. That reference is then owned
			// by the JNI frame returning to Java, not by this method.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		[Register ("CustomCmd__", "(Lcom/garveza/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;", "GetCustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler")]
		protected override unsafe global::Com.Garveza.Custom.CustomResult? CustomCmd__ (global::Com.Garveza.ITagFilter? target, global::Com.Garveza.Custom.CustomCmdType? type, global::Com.Garveza.Custom.CustomPara? para)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The filter is typed as an interface, so it is cast to Java.Lang.Object to reach
				// Handle. A null argument goes out as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object) para == null) ? IntPtr.Zero : ((global::Java.Lang.Object) para).Handle);
				// The long key repeats the full JNI signature, including the $ in the nested
				// Custom types, because method lookup matches on the exact string.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("CustomCmd__.(Lcom/garveza/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;", this, __args);
				// TransferLocalRef gives the returned wrapper ownership of the local reference
				// from the call, so this method does not delete it.
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Each KeepAlive keeps a managed wrapper reachable until the Java call has
				// returned. Otherwise collection could release the Java references whose handles
				// are still in use in __args.
				GC.KeepAlive (target);
				GC.KeepAlive (type);
				GC.KeepAlive (para);
			}
		}

		static Delegate cb_DisConnect;
#pragma warning disable 0169
		/// <summary>
		/// Handler for the public DisConnect override. It follows the same caching pattern as the
		/// protected methods.
		/// </summary>
		static Delegate GetDisConnectHandler ()
		{
			if (cb_DisConnect == null)
				cb_DisConnect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisConnect);
			return cb_DisConnect;
		}

		/// <summary>
		/// Java-to-managed entry for DisConnect; with no arguments, it only resolves the object and
		/// calls the override.
		/// </summary>
		static void n_DisConnect (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.DisConnect ();
		}
#pragma warning restore 0169
		[Register ("DisConnect", "()V", "GetDisConnectHandler")]
		public override unsafe void DisConnect ()
		{
			// Unlike most members here, DisConnect is public, but it reaches Java through the same
			// virtual-or-nonvirtual call path.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("DisConnect.()V", this, null);
		}

		static Delegate cb_EndTagEvent__;
#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PP_Z describes a call with no extra arguments that returns a Java boolean.
		/// </summary>
		static Delegate GetEndTagEvent__Handler ()
		{
			if (cb_EndTagEvent__ == null)
				cb_EndTagEvent__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_EndTagEvent__);
			return cb_EndTagEvent__;
		}

		/// <summary>
		/// The boolean from the managed override goes straight back to the Java caller as the
		/// native method's result.
		/// </summary>
		static bool n_EndTagEvent__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.EndTagEvent__ ();
		}
#pragma warning restore 0169
		[Register ("EndTagEvent__", "()Z", "GetEndTagEvent__Handler")]
		protected override unsafe bool EndTagEvent__ ()
		{
			// Reads the Java boolean result directly; no object conversion is involved.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("EndTagEvent__.()Z", this, null);
		}

		static Delegate cb_Eobject;
#pragma warning disable 0169
		/// <summary>
		/// Handler for Eobject; _JniMarshal_PP_L means a call with no arguments that returns an
		/// object reference.
		/// </summary>
		static Delegate GetEobjectHandler ()
		{
			if (cb_Eobject == null)
				cb_Eobject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Eobject);
			return cb_Eobject;
		}

		/// <summary>
		/// Returns the managed override's event source to Java as a new local reference.
		/// </summary>
		static IntPtr n_Eobject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.EventSourceObject? __ret = __this.Eobject ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169
		[Register ("Eobject", "()Lcom/garveza/EventSourceObject;", "GetEobjectHandler")]
		public override unsafe global::Com.Garveza.EventSourceObject? Eobject ()
		{
			// Calls the Java getter for the event source object.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("Eobject.()Lcom/garveza/EventSourceObject;", this, null);
			// Takes over the returned local reference and wraps it as an EventSourceObject. If an
			// existing managed wrapper already stands for that Java object, the same wrapper can
			// come back.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.EventSourceObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
#pragma warning disable 0169
		static Delegate GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler ()
		{
			// _JniMarshal_PPLL_V means two object references in and no result: the file name and
			// the listener.
			if (cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ == null)
				cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_);
			return cb_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
		}

		static void n_FirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filename, IntPtr native_listener)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string into a managed string and leaves the JNI reference
			// with the caller.
			string? filename = Android.Runtime.JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			// The listener arrives as an interface wrapper. Its callbacks run on whatever thread
			// the Java side uses.
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener? listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareLoad__ (filename!, listener!);
		}
#pragma warning restore 0169
		[Register ("FirmwareLoad__", "(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", "GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
		protected override unsafe void FirmwareLoad__ (string? filename, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener? listener)
		{
			// NewString creates a local reference to a new Java string. The finally deletes it
			// once the call returns, so repeated calls do not keep filling the current JNI frame
			// with local references.
			IntPtr native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filename);
				// The listener's existing handle is passed as is. No new reference is created for
				// it, so nothing besides the KeepAlive needs cleaning up.
				__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("FirmwareLoad__.(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filename);
				GC.KeepAlive (listener);
			}
		}

		static Delegate cb_GPIGet__;
#pragma warning disable 0169
		/// <summary>
		/// Handler for GPIGet__, which returns a Java array of pin objects.
		/// </summary>
		static Delegate GetGPIGet__Handler ()
		{
			if (cb_GPIGet__ == null)
				cb_GPIGet__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GPIGet__);
			return cb_GPIGet__;
		}

		static IntPtr n_GPIGet__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewArray copies the managed pin array into a new Java array and passes its local
			// reference back as the native result.
			return JNIEnv.NewArray (__this.GPIGet__ ());
		}
#pragma warning restore 0169
		[Register ("GPIGet__", "()[Lcom/garveza/GPioPin;", "GetGPIGet__Handler")]
		protected override unsafe global::Com.Garveza.GPioPin[]? GPIGet__ ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("GPIGet__.()[Lcom/garveza/GPioPin;", this, null);
			// GetArray copies each element of the returned Java array into a managed GPioPin[].
			// Because of TransferLocalRef, it also releases the array reference afterward.
			return (global::Com.Garveza.GPioPin[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.GPioPin));
		}

		static Delegate cb_GPOSet___arrayLcom_garveza_GPioPin_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for GPOSet__; _JniMarshal_PPL_V means one object argument, the pin array, and no
		/// result.
		/// </summary>
		static Delegate GetGPOSet___arrayLcom_garveza_GPioPin_Handler ()
		{
			if (cb_GPOSet___arrayLcom_garveza_GPioPin_ == null)
				cb_GPOSet___arrayLcom_garveza_GPioPin_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GPOSet___arrayLcom_garveza_GPioPin_);
			return cb_GPOSet___arrayLcom_garveza_GPioPin_;
		}

		static void n_GPOSet___arrayLcom_garveza_GPioPin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_state)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java array into a managed array before the override runs. Afterward
			// CopyArray writes the elements back to the Java array, so any changes the override
			// made to the array are visible to the Java caller.
			global::Com.Garveza.GPioPin[]? state = (global::Com.Garveza.GPioPin[]?) JNIEnv.GetArray (native_state, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Garveza.GPioPin));
			__this.GPOSet__ (state!);
			if (state != null)
				JNIEnv.CopyArray (state, native_state);
		}
#pragma warning restore 0169
		[Register ("GPOSet__", "([Lcom/garveza/GPioPin;)V", "GetGPOSet___arrayLcom_garveza_GPioPin_Handler")]
		protected override unsafe void GPOSet__ (global::Com.Garveza.GPioPin[]? state)
		{
			// Copies the caller's managed array into a new Java array, because Java cannot work on
			// managed memory directly.
			IntPtr native_state = JNIEnv.NewArray (state);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_state);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("GPOSet__.([Lcom/garveza/GPioPin;)V", this, __args);
			} finally {
				// Only a non-null state has a Java copy to read back and delete. Copying back
				// before deleting lets elements the Java method replaced show up in the caller's
				// array. For example, a two-pin array goes out as a two-element Java array, and
				// any slot Java changes is changed in state afterward.
				if (state != null) {
					JNIEnv.CopyArray (native_state, state);
					JNIEnv.DeleteLocalRef (native_state);
				}
				GC.KeepAlive (state);
			}
		}

		static Delegate cb_GetIP_arm7b;
#pragma warning disable 0169
		static Delegate GetGetIP_arm7bHandler ()
		{
			if (cb_GetIP_arm7b == null)
				cb_GetIP_arm7b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetIP_arm7b);
			return cb_GetIP_arm7b;
		}

		/// <summary>
		/// Returns the override's string array to Java as a new Java String[].
		/// </summary>
		static IntPtr n_GetIP_arm7b (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.GetIP_arm7b ());
		}
#pragma warning restore 0169
		[Register ("GetIP_arm7b", "()[Ljava/lang/String;", "GetGetIP_arm7bHandler")]
		public override unsafe string[]? GetIP_arm7b ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("GetIP_arm7b.()[Ljava/lang/String;", this, null);
			// Each Java string in the returned array becomes a managed string, giving a string[]
			// with the same order and length.
			return (string[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static Delegate cb_GpioGet_arm7b;
#pragma warning disable 0169
		static Delegate GetGpioGet_arm7bHandler ()
		{
			if (cb_GpioGet_arm7b == null)
				cb_GpioGet_arm7b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GpioGet_arm7b);
			return cb_GpioGet_arm7b;
		}

		/// <summary>
		/// Java-to-managed entry for GpioGet_arm7b. It converts the managed result with NewArray,
		/// as n_GPIGet__ does.
		/// </summary>
		static IntPtr n_GpioGet_arm7b (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.GpioGet_arm7b ());
		}
#pragma warning restore 0169
		[Register ("GpioGet_arm7b", "()[Lcom/garveza/GPioPin;", "GetGpioGet_arm7bHandler")]
		public override unsafe global::Com.Garveza.GPioPin[]? GpioGet_arm7b ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("GpioGet_arm7b.()[Lcom/garveza/GPioPin;", this, null);
			// Converts the returned Java pin array the same way as GPIGet__.
			return (global::Com.Garveza.GPioPin[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.GPioPin));
		}

		static Delegate cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_;
#pragma warning disable 0169
		static Delegate GetGpioSet_arm7b_arrayLcom_garveza_GPioPin_Handler ()
		{
			// _JniMarshal_PPL_Z means one object argument and a boolean result.
			if (cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ == null)
				cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_GpioSet_arm7b_arrayLcom_garveza_GPioPin_);
			return cb_GpioSet_arm7b_arrayLcom_garveza_GPioPin_;
		}

		/// <summary>
		/// Combines the two conversion patterns: the array is copied in and written back as in
		/// n_GPOSet___arrayLcom_garveza_GPioPin_, and the boolean result is captured first so it
		/// can be returned after the copy-back.
		/// </summary>
		static bool n_GpioSet_arm7b_arrayLcom_garveza_GPioPin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gp)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.GPioPin[]? gp = (global::Com.Garveza.GPioPin[]?) JNIEnv.GetArray (native_gp, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Garveza.GPioPin));
			bool __ret = __this.GpioSet_arm7b (gp!);
			if (gp != null)
				JNIEnv.CopyArray (gp, native_gp);
			return __ret;
		}
#pragma warning restore 0169
		[Register ("GpioSet_arm7b", "([Lcom/garveza/GPioPin;)Z", "GetGpioSet_arm7b_arrayLcom_garveza_GPioPin_Handler")]
		public override unsafe bool GpioSet_arm7b (global::Com.Garveza.GPioPin[]? gp)
		{
			// The managed array is copied into a new Java array for the call.
			IntPtr native_gp = JNIEnv.NewArray (gp);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_gp);
				// The boolean is read before the finally runs, but the copy-back and the deletion
				// still take place before the value reaches the caller.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("GpioSet_arm7b.([Lcom/garveza/GPioPin;)Z", this, __args);
			} finally {
				if (gp != null) {
					JNIEnv.CopyArray (native_gp, gp);
					JNIEnv.DeleteLocalRef (native_gp);
				}
				GC.KeepAlive (gp);
			}
		}

		static Delegate cb_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_;
#pragma warning disable 0169
		/// <summary>
		/// Handler for InitMrdr, which takes a reader type and a communication object.
		/// </summary>
		static Delegate GetInitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_Handler ()
		{
			if (cb_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_ == null)
				cb_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_);
			return cb_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_;
		}

		static void n_InitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_ (IntPtr jnienv, IntPtr native__this, IntPtr native_type, IntPtr native_comm)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The reader type arrives as a wrapper object for the Java enum constant, not as an
			// ordinal number.
			global::Com.Garveza.ReaderType.ReaderTypeE? type = global::Java.Lang.Object.GetObject<global::Com.Garveza.ReaderType.ReaderTypeE> (native_type, JniHandleOwnership.DoNotTransfer);
			global::Com.Communication.Inf.ICommunication? comm = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (native_comm, JniHandleOwnership.DoNotTransfer);
			// InitMrdr has no trailing underscores but is still protected, so only subclasses can
			// call it.
			__this.InitMrdr (type!, comm!);
		}
#pragma warning restore 0169
		[Register ("InitMrdr", "(Lcom/garveza/ReaderType$ReaderTypeE;Lcom/communication/inf/Communication;)V", "GetInitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_Handler")]
		protected override unsafe void InitMrdr (global::Com.Garveza.ReaderType.ReaderTypeE? type, global::Com.Communication.Inf.ICommunication? comm)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The enum constant's own handle is passed; a null type goes out as a zero handle.
				__args [0] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				// The communication object is typed as an interface, so it is cast to
				// Java.Lang.Object to read its handle.
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object) comm == null) ? IntPtr.Zero : ((global::Java.Lang.Object) comm).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("InitMrdr.(Lcom/garveza/ReaderType$ReaderTypeE;Lcom/communication/inf/Communication;)V", this, __args);
			} finally {
				GC.KeepAlive (type);
				GC.KeepAlive (comm);
			}
		}

		static Delegate cb_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_;
#pragma warning disable 0169
		static Delegate GetInitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_Handler ()
		{
			if (cb_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_ == null)
				cb_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_);
			return cb_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_;
		}

		/// <summary>
		/// Resolves the filter and tag data wrappers, then calls the override.
		/// </summary>
		static void n_InitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tf, IntPtr native_td)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? tf = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_tf, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.TagData? td = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagData> (native_td, JniHandleOwnership.DoNotTransfer);
			__this.InitTag__ (tf!, td!);
		}
#pragma warning restore 0169
		[Register ("InitTag__", "(Lcom/garveza/TagFilter;Lcom/garveza/TagData;)V", "GetInitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_Handler")]
		protected override unsafe void InitTag__ (global::Com.Garveza.ITagFilter? tf, global::Com.Garveza.TagData? td)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) tf == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tf).Handle);
				// Order follows "(Lcom/garveza/TagFilter;Lcom/garveza/TagData;)V": the filter
				// first, then the data.
				__args [1] = new JniArgumentValue ((td == null) ? IntPtr.Zero : ((global::Java.Lang.Object) td).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("InitTag__.(Lcom/garveza/TagFilter;Lcom/garveza/TagData;)V", this, __args);
			} finally {
				GC.KeepAlive (tf);
				GC.KeepAlive (td);
			}
		}

		static Delegate cb_KillTag___Lcom_garveza_TagFilter_I;
#pragma warning disable 0169
		static Delegate GetKillTag___Lcom_garveza_TagFilter_IHandler ()
		{
			// _JniMarshal_PPLI_V reads as: two pointers, an object reference (the filter), an int
			// (password), and a void result. These are the same four-plus-void shape as
			// n_KillTag___Lcom_garveza_TagFilter_I.
			if (cb_KillTag___Lcom_garveza_TagFilter_I == null)
				cb_KillTag___Lcom_garveza_TagFilter_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_KillTag___Lcom_garveza_TagFilter_I);
			return cb_KillTag___Lcom_garveza_TagFilter_I;
		}

		/// <summary>
		/// password arrives as a plain Java int and is passed on unchanged.
		/// </summary>
		static void n_KillTag___Lcom_garveza_TagFilter_I (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int password)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			__this.KillTag__ (target!, password);
		}
#pragma warning restore 0169
		[Register ("KillTag__", "(Lcom/garveza/TagFilter;I)V", "GetKillTag___Lcom_garveza_TagFilter_IHandler")]
		protected override unsafe void KillTag__ (global::Com.Garveza.ITagFilter? target, int password)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// The int is copied by value into the argument block, so nothing needs releasing
				// for it.
				__args [1] = new JniArgumentValue (password);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("KillTag__.(Lcom/garveza/TagFilter;I)V", this, __args);
			} finally {
				GC.KeepAlive (target);
			}
		}

		static Delegate cb_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_;
#pragma warning disable 0169
		static Delegate GetLockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_Handler ()
		{
			if (cb_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_ == null)
				cb_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_);
			return cb_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_;
		}

		/// <summary>
		/// Converts the filter and lock action to wrappers before calling the override.
		/// </summary>
		static void n_LockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_action)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.TagLockAction? action = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagLockAction> (native_action, JniHandleOwnership.DoNotTransfer);
			__this.LockTag__ (target!, action!);
		}
#pragma warning restore 0169
		[Register ("LockTag__", "(Lcom/garveza/TagFilter;Lcom/garveza/TagLockAction;)V", "GetLockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_Handler")]
		protected override unsafe void LockTag__ (global::Com.Garveza.ITagFilter? target, global::Com.Garveza.TagLockAction? action)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// Order follows the signature: the filter first, then the lock action.
				__args [1] = new JniArgumentValue ((action == null) ? IntPtr.Zero : ((global::Java.Lang.Object) action).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("LockTag__.(Lcom/garveza/TagFilter;Lcom/garveza/TagLockAction;)V", this, __args);
			} finally {
				GC.KeepAlive (target);
				GC.KeepAlive (action);
			}
		}

		static Delegate cb_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II;
#pragma warning disable 0169
		static Delegate GetReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IIHandler ()
		{
			if (cb_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II == null)
				cb_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLII_L) n_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II);
			return cb_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II;
		}

		static IntPtr n_ReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_II (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int byteAddress, int byteCount)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			// bank is taken as a plain Java object, because the Java parameter is a generic type
			// bounded by Enum.
			global::Java.Lang.Object bank = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_bank, JniHandleOwnership.DoNotTransfer)!;
			// The override's byte[] is copied into a new Java byte array for the Java caller.
			return JNIEnv.NewArray (__this.ReadTagMemBytes__ (target!, bank, byteAddress, byteCount));
		}
#pragma warning restore 0169
		[Register ("ReadTagMemBytes__", "(Lcom/garveza/TagFilter;Ljava/lang/Enum;II)[B", "GetReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IIHandler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends java.lang.Enum<E>"})]
		protected override unsafe byte[]? ReadTagMemBytes__ (global::Com.Garveza.ITagFilter? target, global::Java.Lang.Object bank, int byteAddress, int byteCount)
		{
			// Unlike the other reference arguments, bank is passed through a new local reference
			// made here, which the finally deletes.
			IntPtr native_bank = JNIEnv.ToLocalJniHandle (bank);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (native_bank);
				__args [2] = new JniArgumentValue (byteAddress);
				__args [3] = new JniArgumentValue (byteCount);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ReadTagMemBytes__.(Lcom/garveza/TagFilter;Ljava/lang/Enum;II)[B", this, __args);
				// "[B" maps to byte[]. Java bytes are signed but C# byte is unsigned, so a Java
				// value of -1 reads as 255.
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_bank);
				GC.KeepAlive (target);
				GC.KeepAlive (bank);
			}
		}

		static Delegate cb_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II;
#pragma warning disable 0169
		static Delegate GetReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IIHandler ()
		{
			if (cb_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II == null)
				cb_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLII_L) n_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II);
			return cb_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II;
		}

		static IntPtr n_ReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_II (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int wordAddress, int wordCount)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			// The bank is a concrete enum wrapper here, unlike the byte variant's generic Enum.
			global::Com.Garveza.Gen2.MemBankE? bank = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (native_bank, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.ReadTagMemWords__ (target!, bank!, wordAddress, wordCount));
		}
#pragma warning restore 0169
		[Register ("ReadTagMemWords__", "(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;II)[S", "GetReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IIHandler")]
		protected override unsafe short[]? ReadTagMemWords__ (global::Com.Garveza.ITagFilter? target, global::Com.Garveza.Gen2.MemBankE? bank, int wordAddress, int wordCount)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [2] = new JniArgumentValue (wordAddress);
				__args [3] = new JniArgumentValue (wordCount);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ReadTagMemWords__.(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;II)[S", this, __args);
				// "[S" maps to short[], so each 16-bit word arrives signed. A word of 0xFFFF
				// therefore reads as -1, and callers that need unsigned values must convert.
				return (short[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (short));
			} finally {
				GC.KeepAlive (target);
				GC.KeepAlive (bank);
			}
		}

		static Delegate cb_ResetModule_arm7b;
#pragma warning disable 0169
		static Delegate GetResetModule_arm7bHandler ()
		{
			if (cb_ResetModule_arm7b == null)
				cb_ResetModule_arm7b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResetModule_arm7b);
			return cb_ResetModule_arm7b;
		}

		/// <summary>
		/// Java-to-managed entry for ResetModule_arm7b, with no arguments.
		/// </summary>
		static void n_ResetModule_arm7b (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ResetModule_arm7b ();
		}
#pragma warning restore 0169
		[Register ("ResetModule_arm7b", "()V", "GetResetModule_arm7bHandler")]
		public override unsafe void ResetModule_arm7b ()
		{
			// Calls the Java method with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("ResetModule_arm7b.()V", this, null);
		}

		static Delegate cb_ResetSettings___Z;
#pragma warning disable 0169
		static Delegate GetResetSettings___ZHandler ()
		{
			if (cb_ResetSettings___Z == null)
				cb_ResetSettings___Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_ResetSettings___Z);
			return cb_ResetSettings___Z;
		}

		/// <summary>
		/// The Java boolean argument arrives as a C# bool and is passed to the override; its result
		/// goes straight back.
		/// </summary>
		static bool n_ResetSettings___Z (IntPtr jnienv, IntPtr native__this, bool bl)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ResetSettings__ (bl);
		}
#pragma warning restore 0169
		[Register ("ResetSettings__", "(Z)Z", "GetResetSettings___ZHandler")]
		protected override unsafe bool ResetSettings__ (bool bl)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Packs the bool as the single Java boolean that "(Z)Z" expects.
			__args [0] = new JniArgumentValue (bl);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("ResetSettings__.(Z)Z", this, __args);
		}

		static Delegate cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Each of the three Java strings is copied into a managed string before the override runs.
		/// </summary>
		static void n_SetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ip, IntPtr native_subnet, IntPtr native_gateway)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? ip = Android.Runtime.JNIEnv.GetString (native_ip, JniHandleOwnership.DoNotTransfer);
			string? subnet = Android.Runtime.JNIEnv.GetString (native_subnet, JniHandleOwnership.DoNotTransfer);
			string? gateway = Android.Runtime.JNIEnv.GetString (native_gateway, JniHandleOwnership.DoNotTransfer);
			__this.SetIP_arm7b (ip!, subnet!, gateway!);
		}
#pragma warning restore 0169
		[Register ("SetIP_arm7b", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void SetIP_arm7b (string? ip, string? subnet, string? gateway)
		{
			// Each string gets its own local reference, and all three are released in the finally.
			// The argument order must stay ip, subnet, gateway to match the signature.
			IntPtr native_ip = JNIEnv.NewString (ip);
			IntPtr native_subnet = JNIEnv.NewString (subnet);
			IntPtr native_gateway = JNIEnv.NewString (gateway);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_ip);
				__args [1] = new JniArgumentValue (native_subnet);
				__args [2] = new JniArgumentValue (native_gateway);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("SetIP_arm7b.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_ip);
				JNIEnv.DeleteLocalRef (native_subnet);
				JNIEnv.DeleteLocalRef (native_gateway);
			}
		}

		static Delegate cb_StartTagEvent__;
#pragma warning disable 0169
		static Delegate GetStartTagEvent__Handler ()
		{
			if (cb_StartTagEvent__ == null)
				cb_StartTagEvent__ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_StartTagEvent__);
			return cb_StartTagEvent__;
		}

		/// <summary>
		/// Java-to-managed entry for StartTagEvent__, which returns a boolean.
		/// </summary>
		static bool n_StartTagEvent__ (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.StartTagEvent__ ();
		}
#pragma warning restore 0169
		[Register ("StartTagEvent__", "()Z", "GetStartTagEvent__Handler")]
		protected override unsafe bool StartTagEvent__ ()
		{
			// Reads the Java boolean result directly, as EndTagEvent__ does.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("StartTagEvent__.()Z", this, null);
		}

		static Delegate cb_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB;
#pragma warning disable 0169
		static Delegate GetWriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayBHandler ()
		{
			if (cb_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB == null)
				cb_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_V) n_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB);
			return cb_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB;
		}

		static void n_WriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int byteaddress, IntPtr native_data)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object bank = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_bank, JniHandleOwnership.DoNotTransfer)!;
			// data is copied from the Java byte array. After the override it is copied back, so
			// any bytes the override changed also change in the Java caller's array.
			byte[]? data = (byte[]?) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.WriteTagMemBytes__ (target!, bank, byteaddress, data!);
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
#pragma warning restore 0169
		[Register ("WriteTagMemBytes__", "(Lcom/garveza/TagFilter;Ljava/lang/Enum;I[B)V", "GetWriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayBHandler")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"E extends java.lang.Enum<E>"})]
		protected override unsafe void WriteTagMemBytes__ (global::Com.Garveza.ITagFilter? target, global::Java.Lang.Object bank, int byteaddress, byte[]? data)
		{
			// The bank needs its own local reference, as in ReadTagMemBytes__. The data array is
			// copied into a new Java array.
			IntPtr native_bank = JNIEnv.ToLocalJniHandle (bank);
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (native_bank);
				__args [2] = new JniArgumentValue (byteaddress);
				__args [3] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("WriteTagMemBytes__.(Lcom/garveza/TagFilter;Ljava/lang/Enum;I[B)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_bank);
				// The bank reference is always deleted, but the data copy is read back and deleted
				// only when data was non-null.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (target);
				GC.KeepAlive (bank);
				GC.KeepAlive (data);
			}
		}

		static Delegate cb_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS;
#pragma warning disable 0169
		static Delegate GetWriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarraySHandler ()
		{
			if (cb_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS == null)
				cb_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLIL_V) n_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS);
			return cb_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS;
		}

		static void n_WriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarrayS (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int address, IntPtr native_data)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.ITagFilter? target = global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.Gen2.MemBankE? bank = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (native_bank, JniHandleOwnership.DoNotTransfer);
			// The Java short array is copied into a managed short[]. After the override returns,
			// it is written back for the Java caller.
			short[]? data = (short[]?) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (short));
			__this.WriteTagMemWords__ (target!, bank!, address, data!);
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}
#pragma warning restore 0169
		[Register ("WriteTagMemWords__", "(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;I[S)V", "GetWriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarraySHandler")]
		protected override unsafe void WriteTagMemWords__ (global::Com.Garveza.ITagFilter? target, global::Com.Garveza.Gen2.MemBankE? bank, int address, short[]? data)
		{
			// Unlike the byte variant, only the data array needs a new reference here, because
			// bank is a concrete wrapper whose handle can be used directly.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("WriteTagMemWords__.(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;I[S)V", this, __args);
			} finally {
				// Copying back before deleting lets any words the Java method changed reach the
				// caller's array.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (target);
				GC.KeepAlive (bank);
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// The field carries the Java spelling read__, while the managed method is Read__. The
		/// Register attribute below keeps the lowercase Java name.
		/// </summary>
		static Delegate cb_read___J;
#pragma warning disable 0169
		static Delegate GetRead___JHandler ()
		{
			if (cb_read___J == null)
				cb_read___J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_Read___J);
			return cb_read___J;
		}

		/// <summary>
		/// duration arrives as a Java long and becomes a 64-bit C# long. The result goes back to
		/// Java as a new array of tag read objects.
		/// </summary>
		static IntPtr n_Read___J (IntPtr jnienv, IntPtr native__this, long duration)
		{
			global::Com.Garveza.ThingMagicReader __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.ThingMagicReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.Read__ (duration));
		}
#pragma warning restore 0169
		/// <summary>
		/// JNI lookup is case-sensitive, so both the Register name and the key string must stay
		/// "read__" even though the managed method is Read__.
		/// </summary>
		[Register ("read__", "(J)[Lcom/garveza/TagReadData;", "GetRead___JHandler")]
		protected override unsafe global::Com.Garveza.TagReadData[]? Read__ (long duration)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (duration);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("read__.(J)[Lcom/garveza/TagReadData;", this, __args);
			// Each returned Java tag read object becomes a managed wrapper in a new TagReadData[],
			// and the array reference is released afterward.
			return (global::Com.Garveza.TagReadData[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.TagReadData));
		}

	}
}
