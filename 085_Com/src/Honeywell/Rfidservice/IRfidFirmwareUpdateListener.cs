/*
 * Exposes a Java listener for firmware update progress, failure and completion to .NET code, in
 * both directions across JNI. When managed code holds a Java object that implements the listener,
 * the invoker wraps it and calls its Java methods through cached method IDs on a class reference
 * it owns. When Java calls a listener, the static n_* callbacks find the managed peer and forward
 * the call. The implementor is a Java-visible object that turns the three callbacks into
 * EventHandler invocations with a stored sender, and ProgressChangedEventArgs carries the int from
 * progress calls.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Rfidservice
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.honeywell.rfidservice']/interface[@name='RfidFirmwareUpdateListener']"
	[Register ("com/honeywell/rfidservice/RfidFirmwareUpdateListener", "", "Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListenerInvoker")]
	public partial interface IRfidFirmwareUpdateListener : IJavaObject, IJavaPeerable {

		/// <summary>
		/// The third Register argument names the invoker's static handler getter and the assembly
		/// holding it; "(I)V" is the JNI signature for one int argument and a void return.
		/// </summary>
		[Register ("onProgressChanged", "(I)V", "GetOnProgressChanged_IHandler:Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListenerInvoker, BrilaZo")]
		void OnProgressChanged (int p0);

		[Register ("onUpdateFailed", "()V", "GetOnUpdateFailedHandler:Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListenerInvoker, BrilaZo")]
		void OnUpdateFailed ();

		[Register ("onUpdateFinished", "()V", "GetOnUpdateFinishedHandler:Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListenerInvoker, BrilaZo")]
		void OnUpdateFinished ();
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.honeywell.rfidservice']/interface[@name='RfidFirmwareUpdateListener']"
	[global::Android.Runtime.Register ("com/honeywell/rfidservice/RfidFirmwareUpdateListener", DoNotGenerateAcw=true)]
	internal class IRfidFirmwareUpdateListenerInvoker : global::Java.Lang.Object, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener {

		/// <summary>
		/// The Java class of the listener interface itself, shared by all instances and used only
		/// by Validate; class_ref below is the concrete class of each wrapped object.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer already registered for the handle, or a new wrapper, with
		/// ownership of the reference handled as the transfer value says.
		/// </summary>
		public static new IRfidFirmwareUpdateListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IRfidFirmwareUpdateListener> (handle, transfer);
		}

		/// <summary>
		/// Validate runs as an argument to the base constructor, so a handle whose Java object
		/// doesn't implement the listener throws InvalidCastException before any wrapper state
		/// exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.honeywell.rfidservice.RfidFirmwareUpdateListener"));
			return handle;
		}

		/// <summary>
		/// Zeroing class_ref after deleting it means a second Dispose skips DeleteGlobalRef instead
		/// of freeing the reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The object's class is promoted to a global reference so it outlives the current JNI
		/// local frame, and the local reference is then released.
		/// </summary>
		public IRfidFirmwareUpdateListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/honeywell/rfidservice/RfidFirmwareUpdateListener", typeof (IRfidFirmwareUpdateListenerInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Holds the JNI-callable delegate, built on first request and then reused for every later
		/// request.
		/// </summary>
		static Delegate cb_onProgressChanged_I;
#pragma warning disable 0169
		static Delegate GetOnProgressChanged_IHandler ()
		{
			if (cb_onProgressChanged_I == null)
				cb_onProgressChanged_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_OnProgressChanged_I);
			return cb_onProgressChanged_I;
		}

		/// <summary>
		/// Java calls this with a raw object pointer; DoNotTransfer leaves the reference with the
		/// caller, and the call goes to whatever managed object implements the listener.
		/// </summary>
		static void n_OnProgressChanged_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnProgressChanged (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// A zero ID means not yet looked up; it is resolved once against this object's concrete
		/// class and reused on later calls.
		/// </summary>
		IntPtr id_onProgressChanged_I;
		public unsafe void OnProgressChanged (int p0)
		{
			if (id_onProgressChanged_I == IntPtr.Zero)
				id_onProgressChanged_I = JNIEnv.GetMethodID (class_ref, "onProgressChanged", "(I)V");
			// A one-slot JValue array on the stack holds the single int argument for
			// CallVoidMethod.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_onProgressChanged_I, __args);
		}

		static Delegate cb_onUpdateFailed;
#pragma warning disable 0169
		static Delegate GetOnUpdateFailedHandler ()
		{
			if (cb_onUpdateFailed == null)
				cb_onUpdateFailed = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnUpdateFailed);
			return cb_onUpdateFailed;
		}

		static void n_OnUpdateFailed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnUpdateFailed ();
		}
#pragma warning restore 0169

		IntPtr id_onUpdateFailed;
		/// <summary>
		/// With no arguments, the call needs no JValue array.
		/// </summary>
		public void OnUpdateFailed ()
		{
			if (id_onUpdateFailed == IntPtr.Zero)
				id_onUpdateFailed = JNIEnv.GetMethodID (class_ref, "onUpdateFailed", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onUpdateFailed);
		}

		static Delegate cb_onUpdateFinished;
#pragma warning disable 0169
		static Delegate GetOnUpdateFinishedHandler ()
		{
			if (cb_onUpdateFinished == null)
				cb_onUpdateFinished = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnUpdateFinished);
			return cb_onUpdateFinished;
		}

		static void n_OnUpdateFinished (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener __this = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnUpdateFinished ();
		}
#pragma warning restore 0169

		IntPtr id_onUpdateFinished;
		public void OnUpdateFinished ()
		{
			if (id_onUpdateFinished == IntPtr.Zero)
				id_onUpdateFinished = JNIEnv.GetMethodID (class_ref, "onUpdateFinished", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onUpdateFinished);
		}

	}

	/// <summary>
	/// Carries the int passed to OnProgressChanged to event handlers, exposed read-only through P0.
	/// </summary>
	public class ProgressChangedEventArgs : global::System.EventArgs {

		public ProgressChangedEventArgs (int p0)
		{
			this.p0 = p0;
		}

		int p0;
		public int P0 {
			get { return p0; }
		}
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.honeywell.rfidservice']/interface[@name='RfidFirmwareUpdateListener']"
	[Register ("mono/com/honeywell/rfidservice/RfidFirmwareUpdateListenerImplementor")]
	internal sealed class IRfidFirmwareUpdateListenerImplementor : global::Java.Lang.Object, IRfidFirmwareUpdateListener {

		/// <summary>
		/// True only when all three handlers are null, so a caller can tell that the implementor
		/// has no handlers left.
		/// </summary>
		internal static bool __IsEmpty (global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListenerImplementor value)
		{
			return
				value.OnProgressChangedHandler == null &&
				value.OnUpdateFailedHandler == null &&
				value.OnUpdateFinishedHandler == null;
		}

		/// <summary>
		/// Passed as the sender argument on every handler invocation.
		/// </summary>
		object sender;


		/// <summary>
		/// Creation is split around the base constructor: StartCreateInstance makes the Java object
		/// with its no-argument constructor, the wrapper takes over its local reference, and
		/// FinishCreateInstance completes it once Handle is set.
		/// </summary>
		public IRfidFirmwareUpdateListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/honeywell/rfidservice/RfidFirmwareUpdateListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public global::System.EventHandler<global::Com.Honeywell.Rfidservice.ProgressChangedEventArgs> OnProgressChangedHandler;
		public void OnProgressChanged (int p0)
		{
			// Copying the delegate to a local before the null check means a handler removed after
			// the check is still not invoked through a null field.
			global::System.EventHandler<global::Com.Honeywell.Rfidservice.ProgressChangedEventArgs> __h = OnProgressChangedHandler;
			if (__h != null)
				__h (sender, new global::Com.Honeywell.Rfidservice.ProgressChangedEventArgs (p0));
		}

		public global::System.EventHandler OnUpdateFailedHandler;
		public void OnUpdateFailed ()
		{
			global::System.EventHandler __h = OnUpdateFailedHandler;
			// A new empty EventArgs is created for each notification.
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		public global::System.EventHandler OnUpdateFinishedHandler;
		public void OnUpdateFinished ()
		{
			global::System.EventHandler __h = OnUpdateFinishedHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}
	}

}
