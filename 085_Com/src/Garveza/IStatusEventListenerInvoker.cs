/*
 * Lets managed code call StatusCatch on a Java object that implements the status listener
 * interface, and lets Java reach a managed implementation of it. The constructor checks the handle
 * against the interface class and keeps a global reference to the object's concrete class.
 * StatusCatch uses that reference to look up and cache its method ID, and Dispose releases it. The
 * static n_ callback runs the other way: it resolves the managed peer for a Java this and calls
 * its StatusCatch.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
	/// <summary>
	/// Wraps a Java object that implements com.garveza.StatusEventListener so managed code can
	/// call it through JNI; DoNotGenerateAcw keeps a Java callable wrapper from being generated for
	/// this type.
	/// </summary>
	[global::Android.Runtime.Register ("com/garveza/StatusEventListener", DoNotGenerateAcw=true)]
	internal class IStatusEventListenerInvoker : global::Java.Lang.Object, global::Com.Garveza.IStatusEventListener {
		/// <summary>
		/// Class of the interface itself, used only by Validate. Method IDs come from class_ref,
		/// the object's concrete class.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		IntPtr class_ref;
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			get { return _members.ManagedPeerType; }
		}

		public static global::Com.Garveza.IStatusEventListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.IStatusEventListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor call, so a handle of the wrong type throws
		/// InvalidCastException before the wrapper stores it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.garveza.StatusEventListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete means a second Dispose call does not delete the same global
			// reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IStatusEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global one so it stays
			// usable on later calls and other threads, then freed so the local reference table
			// does not fill.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_StatusCatch_Ljava_lang_Object_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the JNI-facing delegate once and caches it in a static field, so every request
		/// returns the same delegate instance.
		/// </summary>
		static Delegate GetStatusCatch_Ljava_lang_Object_Handler ()
		{
			if (cb_StatusCatch_Ljava_lang_Object_ == null)
				cb_StatusCatch_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_StatusCatch_Ljava_lang_Object_);
			return cb_StatusCatch_Ljava_lang_Object_;
		}

		static void n_StatusCatch_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because the handles belong to the Java caller, so the
			// looked-up wrappers must not release them.
			global::Com.Garveza.IStatusEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.IStatusEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.StatusCatch (p0);
		}
#pragma warning restore 0169

		IntPtr id_StatusCatch_Ljava_lang_Object_;
		public unsafe void StatusCatch (global::Java.Lang.Object p0)
		{
			// The method ID is resolved by name and JNI signature on first use and cached per
			// instance. "(Ljava/lang/Object;)V" means one Object argument and no return value.
			if (id_StatusCatch_Ljava_lang_Object_ == IntPtr.Zero)
				id_StatusCatch_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "StatusCatch", "(Ljava/lang/Object;)V");
			JValue* __args = stackalloc JValue [1];
			// A null argument is passed to Java as a zero handle, which Java sees as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_StatusCatch_Ljava_lang_Object_, __args);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/StatusEventListener", typeof (IStatusEventListenerInvoker));
	}

}
