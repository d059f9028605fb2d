/*
 * Wraps the Java exception com/garveza/HardwareAlertException, a ReaderException subclass, so
 * managed code can raise it with an ERROR value plus either an int code or a text. Both public
 * constructors follow the same sequence: they pack the arguments into JNI values, start the Java
 * instance, attach its handle and then finish construction. Throughout, they keep the managed
 * arguments alive until Java is done with them. The protected constructor instead wraps a Java
 * object the runtime already holds.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;

namespace Com.Garveza
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='HardwareAlertException']"
	[global::Android.Runtime.Register("com/garveza/HardwareAlertException", DoNotGenerateAcw=true)]
	public class HardwareAlertException : global::Com.Garveza.ReaderException
	{
		/// <summary>
		/// The lookups are keyed to the Java class "com/garveza/HardwareAlertException", so
		/// calls never resolve against the ReaderException base table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/HardwareAlertException", typeof (HardwareAlertException));

		/// <summary>
		/// JNI class reference for this exception type; new hides the one inherited from
		/// ReaderException.
		/// </summary>
		internal new static nint class_ref {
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
		/// ThresholdClass and ThresholdType report this class, not ReaderException, as the Java
		/// class and managed type this peer belongs to.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java exception; transfer says whether this peer
		/// takes over the JNI reference.
		/// </summary>
		protected HardwareAlertException (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='HardwareAlertException']/constructor[@name='HardwareAlertException' and count(parameter)=2 and parameter[1][@type='com.garveza.ReaderException.ERROR'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/ReaderException$ERROR;I)V", "")]
		public unsafe HardwareAlertException (global::Com.Garveza.ReaderException.ERROR error, int incode) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached, so none is created here.
			if (((global::Java.Lang.Throwable) this).Handle != global::System.IntPtr.Zero)
				return;

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null error is passed to Java as a null reference (IntPtr.Zero) rather than
				// failing on the managed side.
				__args [0] = new global::Java.Interop.JniArgumentValue ((error == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (incode);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/ReaderException$ERROR;I)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/ReaderException$ERROR;I)V", this, __args);
			} finally {
				// KeepAlive stops the error wrapper, and so its handle, from being collected while
				// Java still reads the raw handle passed in __args.
				global::System.GC.KeepAlive (error);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='HardwareAlertException']/constructor[@name='HardwareAlertException' and count(parameter)=2 and parameter[1][@type='com.garveza.ReaderException.ERROR'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", "")]
		public unsafe HardwareAlertException (global::Com.Garveza.ReaderException.ERROR error, string decribe) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Throwable) this).Handle != global::System.IntPtr.Zero)
				return;

			// The managed string becomes a JNI local reference, which the finally block below
			// releases after the call.
			IntPtr native_decribe = global::Android.Runtime.JNIEnv.NewString (decribe);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue ((error == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_decribe);
				// The signature string must match the Java constructor exactly; here it selects
				// the overload that takes an ERROR and a String.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", this, __args);
			} finally {
				// The local string reference is released whether or not construction throws, and
				// error is kept alive up to this point for the same reason as in the int overload.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_decribe); global::System.GC.KeepAlive (error);
			}
		}
	}
}
