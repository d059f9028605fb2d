/*
 * Exposes a Java Bluetooth LE connector class to .NET through JNI, as a subclass of the managed
 * Connector wrapper. Each static UUID property reads the matching Java static field on every
 * access. Each instance method packs its arguments into a JniArgumentValue array and invokes the
 * Java method by name and signature through the shared _members table. Each method also has a
 * cached delegate and an n_ callback that the Android runtime registers, using the handler name in
 * its Register attribute, so Java calls on a managed subclass reach the C# override. Reference
 * arguments are kept alive until the Java call returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Rfidservice.Bluetooth {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']"
	[global::Android.Runtime.Register ("com/honeywell/rfidservice/bluetooth/BleConnector", DoNotGenerateAcw=true)]
	public partial class BleConnector : global::Com.Honeywell.Rfidservice.Connector {
		/// <summary>
		/// Caches the JNI class, field and method IDs for this Java class. Every call, field read
		/// and constructor below finds its target through this one table by name and JNI signature.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/honeywell/rfidservice/bluetooth/BleConnector", typeof (BleConnector));

		/// <summary>
		/// Raw JNI handle of the Java class. 'new' hides the base Connector's class_ref, so code in
		/// this type gets this class rather than the parent one.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the runtime compare the instance's real type with
		/// this declared type. When the instance is a managed subclass, the Invoke calls below call
		/// the Java method non-virtually, so a C# override that calls base does not loop back into
		/// itself.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/field[@name='CCCD']"
		[Register ("CCCD")]
		public static global::Java.Util.UUID Cccd {
			get {
				// Each read fetches the static field again and wraps a new local reference, which
				// TransferLocalRef hands to the wrapper to release. The '!' only silences the null
				// warning, so a null Java field still comes back as null.
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("CCCD.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/field[@name='UART_CHAR_NOTIFY_UUID']"
		[Register ("UART_CHAR_NOTIFY_UUID")]
		public static global::Java.Util.UUID UartCharNotifyUuid {
			get {
				// Same read-and-wrap pattern as Cccd; nothing is cached between reads, so each
				// access costs a JNI field lookup.
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("UART_CHAR_NOTIFY_UUID.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/field[@name='UART_CHAR_WRITE_UUID']"
		[Register ("UART_CHAR_WRITE_UUID")]
		public static global::Java.Util.UUID UartCharWriteUuid {
			get {
				// Returns a fresh wrapper on each read, so comparing two results by reference is
				// not meaningful; compare the UUID values instead.
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("UART_CHAR_WRITE_UUID.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/field[@name='UART_SERVICE_UUID']"
		[Register ("UART_SERVICE_UUID")]
		public static global::Java.Util.UUID UartServiceUuid {
			get {
				// Reads the static field through _members like the other UUID properties.
				return global::Java.Lang.Object.GetObject<global::Java.Util.UUID> (_members.StaticFields.GetObjectValue ("UART_SERVICE_UUID.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the reference passed in.
		/// </summary>
		protected BleConnector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/constructor[@name='BleConnector' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe BleConnector (global::Android.Content.Context? ctx) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists, as when Java itself created
			// the instance and the runtime is attaching this managed peer. Creating another here
			// would leave two Java objects.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// stackalloc keeps the single argument on the stack, which is why the constructor
				// is unsafe. A null ctx is sent as a Java null.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((ctx == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctx).Handle);
				const string __id = "(Landroid/content/Context;)V";

				// StartCreateInstance yields the Java object for the runtime type, SetHandle binds
				// this wrapper to it and takes over the local reference, and FinishCreateInstance
				// completes construction. The handle has to be set before finishing.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps ctx reachable until the JNI call has finished, so its Java reference
				// cannot be released by a finalizer mid-call.
				global::System.GC.KeepAlive (ctx);
			}
		}

		/// <summary>
		/// Delegate for the Java bleConnect callback, built on first request and reused for later
		/// registrations.
		/// </summary>
		static Delegate? cb_bleConnect_Landroid_content_Context_Ljava_lang_String_;

#pragma warning disable 0169

		/// <summary>
		/// Named in BleConnect's Register attribute. The runtime asks for it when registering
		/// natives for a managed subclass that overrides BleConnect.
		/// </summary>
		static Delegate GetBleConnect_Landroid_content_Context_Ljava_lang_String_Handler ()
		{
			cb_bleConnect_Landroid_content_Context_Ljava_lang_String_ ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_Z (n_BleConnect_Landroid_content_Context_Ljava_lang_String_));
			return cb_bleConnect_Landroid_content_Context_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point when Java calls bleConnect on a managed subclass. It wraps the raw handles
		/// without taking ownership, copies the Java string into a .NET string, and dispatches
		/// virtually to the C# BleConnect, returning its bool to Java.
		/// </summary>
		static bool n_BleConnect_Landroid_content_Context_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ctx, IntPtr native_mac)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Bluetooth.BleConnector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var ctx = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_ctx, JniHandleOwnership.DoNotTransfer)!;
			var mac = JNIEnv.GetString (native_mac, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.BleConnect (ctx, mac);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/method[@name='bleConnect' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String']]"
		[Register ("bleConnect", "(Landroid/content/Context;Ljava/lang/String;)Z", "GetBleConnect_Landroid_content_Context_Ljava_lang_String_Handler")]
		public virtual unsafe bool BleConnect (global::Android.Content.Context? ctx, string? mac)
		{
			// Copies the managed string into a new Java string local reference, freed in the
			// finally block whether or not the call throws. A null mac becomes a Java null.
			IntPtr native_mac = JNIEnv.NewString (mac);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((ctx == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctx).Handle);
				__args [1] = new JniArgumentValue (native_mac);
				const string __id = "bleConnect.(Landroid/content/Context;Ljava/lang/String;)Z";
				// BleConnect is virtual rather than an override, so it is declared fresh on this
				// class; the Java bleConnect result is returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_mac);
				global::System.GC.KeepAlive (ctx);
			}
			
		}

		static Delegate? cb_connect_Landroid_content_Context_Ljava_lang_Object_;

		/// <summary>
		/// Factory named by Connect's Register attribute; it caches the delegate in the field
		/// above.
		/// </summary>
		static Delegate GetConnect_Landroid_content_Context_Ljava_lang_Object_Handler ()
		{
			cb_connect_Landroid_content_Context_Ljava_lang_Object_ ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLL_Z (n_Connect_Landroid_content_Context_Ljava_lang_Object_));
			return cb_connect_Landroid_content_Context_Ljava_lang_Object_;
		}

		/// <summary>
		/// Works like the bleConnect callback, but arg stays a plain Java.Lang.Object wrapper, and
		/// ctx and arg may both arrive as null.
		/// </summary>
		static bool n_Connect_Landroid_content_Context_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ctx, IntPtr native_arg)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Bluetooth.BleConnector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var ctx = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_ctx, JniHandleOwnership.DoNotTransfer);
			var arg = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_arg, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Connect (ctx, arg);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/method[@name='connect' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.Object']]"
		[Register ("connect", "(Landroid/content/Context;Ljava/lang/Object;)Z", "GetConnect_Landroid_content_Context_Ljava_lang_Object_Handler")]
		public override unsafe bool Connect (global::Android.Content.Context? ctx, global::Java.Lang.Object? arg)
		{
			// Both references are passed as raw handles, with null sent as a Java null, and both
			// are kept alive to the end of the call.
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((ctx == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ctx).Handle);
				__args [1] = new JniArgumentValue ((arg == null) ? IntPtr.Zero : ((global::Java.Lang.Object) arg).Handle);
				const string __id = "connect.(Landroid/content/Context;Ljava/lang/Object;)Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (ctx);
				global::System.GC.KeepAlive (arg);
			}
		}

		static Delegate? cb_disconnect;

		static Delegate GetDisconnectHandler ()
		{
			cb_disconnect ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_Disconnect));
			return cb_disconnect;
		}

		/// <summary>
		/// Disconnect takes no arguments, so this callback only resolves the managed instance and
		/// forwards its result.
		/// </summary>
		static bool n_Disconnect (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Bluetooth.BleConnector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Disconnect ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/method[@name='disconnect' and count(parameter)=0]"
		[Register ("disconnect", "()Z", "GetDisconnectHandler")]
		public override unsafe bool Disconnect ()
		{
			const string __id = "disconnect.()Z";
			// Passing null as the argument pointer is how a zero-argument JNI method is called.
			// With no reference arguments, there is nothing to keep alive.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		static Delegate? cb_send_Lcom_honeywell_rfidservice_Message_;

		static Delegate GetSend_Lcom_honeywell_rfidservice_Message_Handler ()
		{
			cb_send_Lcom_honeywell_rfidservice_Message_ ??= JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_Z (n_Send_Lcom_honeywell_rfidservice_Message_));
			return cb_send_Lcom_honeywell_rfidservice_Message_;
		}

		/// <summary>
		/// The Message handle arrives without ownership and may resolve to null before it is
		/// forwarded to Send.
		/// </summary>
		static bool n_Send_Lcom_honeywell_rfidservice_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_msg)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Bluetooth.BleConnector> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var msg = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.Message> (native_msg, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Send (msg);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.bluetooth']/class[@name='BleConnector']/method[@name='send' and count(parameter)=1 and parameter[1][@type='com.honeywell.rfidservice.Message']]"
		[Register ("send", "(Lcom/honeywell/rfidservice/Message;)Z", "GetSend_Lcom_honeywell_rfidservice_Message_Handler")]
		public override unsafe bool Send (global::Com.Honeywell.Rfidservice.Message? msg)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null msg is sent as a Java null; the returned bool is exactly what the Java
				// send reported.
				__args [0] = new JniArgumentValue ((msg == null) ? IntPtr.Zero : ((global::Java.Lang.Object) msg).Handle);
				const string __id = "send.(Lcom/honeywell/rfidservice/Message;)Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (msg);
			}
		}
	}
}
