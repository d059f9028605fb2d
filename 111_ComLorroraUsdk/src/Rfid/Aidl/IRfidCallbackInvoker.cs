/*
 * Lets managed code call a Java object that implements the RFID callback interface, and passes
 * calls made on the Java side to a managed IRfidCallback. The constructor first checks that the
 * handle's object implements the interface. It then keeps a global reference to that object's
 * concrete class. Each outgoing method uses this reference the first time it runs, to look up its
 * method ID, which it then caches. Dispose releases the reference. Calls coming from Java reach
 * static n_ handlers through delegates that are created once; each handler finds the managed peer,
 * converts any Java strings and calls the matching interface method.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Lorrora.Usdk.Rfid.Aidl
{
	[global::Android.Runtime.Register ("com/lorrora/usdk/rfid/aidl/IRfidCallback", DoNotGenerateAcw=true)]
	internal class IRfidCallbackInvoker : global::Java.Lang.Object, IRfidCallback {
		/// <summary>
		/// Ties this type to the Java interface name; java_class_ref reads the interface's class
		/// handle from here for the instance check in Validate.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/lorrora/usdk/rfid/aidl/IRfidCallback", typeof (IRfidCallbackInvoker));

		/// <summary>
		/// Global reference to the wrapped object's concrete class, not the interface. It is set in
		/// the constructor, released in Dispose, and used to resolve method IDs, so it must be
		/// nonzero whenever OnInventoryTag or OnInventoryTagEnd runs.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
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
			// Gives the per-instance concrete class rather than the interface class reported
			// through _members.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed wrapper for handle; transfer states whether the caller's JNI
		/// reference now belongs to the wrapper.
		/// </summary>
		public static global::Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor, so a handle whose object does not implement the
			// interface throws InvalidCastException naming its real class, and no wrapper is
			// built.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.lorrora.usdk.rfid.aidl.IRfidCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check, together with the reset on the next line, makes a second Dispose
			// skip DeleteGlobalRef instead of deleting the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IRfidCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame, so it is promoted to a global one and the local one is freed straight away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// The delegate is built on the first request and kept in a static field, so every
			// later registration reuses the same instance.
			if (cb_onInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_onInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_OnInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			// DoNotTransfer leaves ownership of the this reference and the three string references
			// with the Java caller; the handler only reads them.
			global::Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallback __this = global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnInventoryTag (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_onInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		public unsafe void OnInventoryTag (string? p0, string? p1, string? p2)
		{
			// The method ID is looked up on the first call against class_ref and cached in this
			// instance field.
			if (id_onInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_onInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInventoryTag", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
			// Each managed string becomes a new Java local reference; all three are deleted after
			// the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			JNIEnv.CallVoidMethod  (Handle, id_onInventoryTag_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
			// Freeing the references right after the call keeps repeated callbacks from piling up
			// local references in the caller's JNI frame.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}

		static Delegate? cb_onInventoryTagEnd;
#pragma warning disable 0169
		static Delegate GetOnInventoryTagEndHandler ()
		{
			if (cb_onInventoryTagEnd == null)
				cb_onInventoryTagEnd = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnInventoryTagEnd);
			return cb_onInventoryTagEnd;
		}

		/// <summary>
		/// Takes no arguments beyond the target, so only the peer lookup is needed before the call.
		/// </summary>
		static void n_OnInventoryTagEnd (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallback __this = global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnInventoryTagEnd ();
		}
#pragma warning restore 0169

		IntPtr id_onInventoryTagEnd;
		public unsafe void OnInventoryTagEnd ()
		{
			// The signature "()V" takes no parameters, so no argument array is allocated.
			if (id_onInventoryTagEnd == IntPtr.Zero)
				id_onInventoryTagEnd = JNIEnv.GetMethodID (class_ref, "onInventoryTagEnd", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_onInventoryTagEnd);
		}

	}
}
