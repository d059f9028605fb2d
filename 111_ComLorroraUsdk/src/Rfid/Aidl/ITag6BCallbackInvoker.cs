/*
 * Wraps a Java object that implements the 6B tag callback interface so managed code can call its
 * six methods, and passes calls from Java back to a managed ITag6BCallback. It follows the same
 * lifecycle as the other callback invoker: the constructor validates the handle and keeps a global
 * class reference, method IDs are cached per instance on first use, and Dispose frees the class
 * reference. One method takes two bytes, three take one byte and two take a string. Byte arguments
 * go straight into the argument array, while string arguments become Java local references that
 * are deleted after each call.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Lorrora.Usdk.Rfid.Aidl
{
	[global::Android.Runtime.Register ("com/lorrora/usdk/rfid/aidl/ITag6BCallback", DoNotGenerateAcw=true)]
	internal class ITag6BCallbackInvoker : global::Java.Lang.Object, ITag6BCallback {
		/// <summary>
		/// Maps this type to the Java interface name; its class handle feeds the instance check in
		/// Validate.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/lorrora/usdk/rfid/aidl/ITag6BCallback", typeof (ITag6BCallbackInvoker));

		/// <summary>
		/// Global reference to the concrete class of the wrapped object, owned by this instance;
		/// every cached method ID is resolved against it.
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
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns an existing or new managed wrapper for handle; transfer decides who owns the
		/// passed reference afterwards.
		/// </summary>
		public static global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Because this runs inside the base constructor call, a handle of the wrong type
			// throws InvalidCastException before any class reference is taken.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.lorrora.usdk.rfid.aidl.ITag6BCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Guarded so that calling Dispose again after the reference has been zeroed does
			// nothing harmful.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ITag6BCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one so it stays usable after this
			// frame, and the local one is then released.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onExeCMDStatus_BB;
#pragma warning disable 0169
		static Delegate GetOnExeCMDStatus_BBHandler ()
		{
			// The delegate is created only once per process and is shared by every instance.
			if (cb_onExeCMDStatus_BB == null)
				cb_onExeCMDStatus_BB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPBB_V) n_OnExeCMDStatus_BB);
			return cb_onExeCMDStatus_BB;
		}

		/// <summary>
		/// Java bytes are signed, so each parameter is in the range -128 to 127: a status byte of
		/// 0xFF on the Java side arrives here as -1, and casting it to byte gives 255.
		/// </summary>
		static void n_OnExeCMDStatus_BB (IntPtr jnienv, IntPtr native__this, sbyte p0, sbyte p1)
		{
			global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback __this = global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnExeCMDStatus (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onExeCMDStatus_BB;
		public unsafe void OnExeCMDStatus (sbyte p0, sbyte p1)
		{
			// The "(BB)V" ID is cached per instance, so only the first call on each wrapper pays
			// for the lookup.
			if (id_onExeCMDStatus_BB == IntPtr.Zero)
				id_onExeCMDStatus_BB = JNIEnv.GetMethodID (class_ref, "onExeCMDStatus", "(BB)V");
			// Two byte values go in by value, so no references are created and nothing needs
			// cleaning up after the call.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_onExeCMDStatus_BB, __args);
		}

		static Delegate? cb_onInventory6BTag_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnInventory6BTag_Ljava_lang_String_Handler ()
		{
			// Uses the one-reference signature delegate type, which it shares with the other
			// single-string handler, OnRead6BTag.
			if (cb_onInventory6BTag_Ljava_lang_String_ == null)
				cb_onInventory6BTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnInventory6BTag_Ljava_lang_String_);
			return cb_onInventory6BTag_Ljava_lang_String_;
		}

		static void n_OnInventory6BTag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback __this = global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The string is read without taking ownership; the Java caller still owns native_p0.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnInventory6BTag (p0);
		}
#pragma warning restore 0169

		IntPtr id_onInventory6BTag_Ljava_lang_String_;
		public unsafe void OnInventory6BTag (string? p0)
		{
			// The ID is resolved against the concrete class in class_ref, not the interface class.
			if (id_onInventory6BTag_Ljava_lang_String_ == IntPtr.Zero)
				id_onInventory6BTag_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onInventory6BTag", "(Ljava/lang/String;)V");
			// This creates a local reference that must be deleted once CallVoidMethod returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_onInventory6BTag_Ljava_lang_String_, __args);
			// This frees the only reference this method created.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate? cb_onLock6BTag_B;
#pragma warning disable 0169
		static Delegate GetOnLock6BTag_BHandler ()
		{
			// All three single-byte handlers share the same delegate shape and differ only in
			// their target.
			if (cb_onLock6BTag_B == null)
				cb_onLock6BTag_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_OnLock6BTag_B);
			return cb_onLock6BTag_B;
		}

		/// <summary>
		/// p0 is a signed byte, so a Java value of 0x80 arrives as -128.
		/// </summary>
		static void n_OnLock6BTag_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback __this = global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnLock6BTag (p0);
		}
#pragma warning restore 0169

		IntPtr id_onLock6BTag_B;
		public unsafe void OnLock6BTag (sbyte p0)
		{
			// Byte-only methods need no conversion: the sbyte goes into the JValue as it is.
			if (id_onLock6BTag_B == IntPtr.Zero)
				id_onLock6BTag_B = JNIEnv.GetMethodID (class_ref, "onLock6BTag", "(B)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onLock6BTag_B, __args);
		}

		static Delegate? cb_onLockQuery6BTag_B;
#pragma warning disable 0169
		static Delegate GetOnLockQuery6BTag_BHandler ()
		{
			// Cached on first request, like every other handler delegate here.
			if (cb_onLockQuery6BTag_B == null)
				cb_onLockQuery6BTag_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_OnLockQuery6BTag_B);
			return cb_onLockQuery6BTag_B;
		}

		/// <summary>
		/// Looks up the managed peer without taking ownership of native__this, then forwards p0
		/// unchanged.
		/// </summary>
		static void n_OnLockQuery6BTag_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback __this = global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnLockQuery6BTag (p0);
		}
#pragma warning restore 0169

		IntPtr id_onLockQuery6BTag_B;
		public unsafe void OnLockQuery6BTag (sbyte p0)
		{
			if (id_onLockQuery6BTag_B == IntPtr.Zero)
				id_onLockQuery6BTag_B = JNIEnv.GetMethodID (class_ref, "onLockQuery6BTag", "(B)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onLockQuery6BTag_B, __args);
		}

		static Delegate? cb_onRead6BTag_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnRead6BTag_Ljava_lang_String_Handler ()
		{
			// Created once and reused for each later registration of onRead6BTag.
			if (cb_onRead6BTag_Ljava_lang_String_ == null)
				cb_onRead6BTag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnRead6BTag_Ljava_lang_String_);
			return cb_onRead6BTag_Ljava_lang_String_;
		}

		static void n_OnRead6BTag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback __this = global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The Java string is converted to a managed string before dispatch; the reference
			// itself stays owned by the caller.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnRead6BTag (p0);
		}
#pragma warning restore 0169

		IntPtr id_onRead6BTag_Ljava_lang_String_;
		public unsafe void OnRead6BTag (string? p0)
		{
			if (id_onRead6BTag_Ljava_lang_String_ == IntPtr.Zero)
				id_onRead6BTag_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onRead6BTag", "(Ljava/lang/String;)V");
			// The resulting local reference lives only for this call and is freed after it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_onRead6BTag_Ljava_lang_String_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate? cb_onWrite6BTag_B;
#pragma warning disable 0169
		static Delegate GetOnWrite6BTag_BHandler ()
		{
			// Same one-byte delegate shape as the lock and lock-query handlers.
			if (cb_onWrite6BTag_B == null)
				cb_onWrite6BTag_B = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPB_V) n_OnWrite6BTag_B);
			return cb_onWrite6BTag_B;
		}

		/// <summary>
		/// Forwards the signed byte as received; callers that expect 0 to 255 must cast it to byte.
		/// </summary>
		static void n_OnWrite6BTag_B (IntPtr jnienv, IntPtr native__this, sbyte p0)
		{
			global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback __this = global::Java.Lang.Object.GetObject<global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnWrite6BTag (p0);
		}
#pragma warning restore 0169

		IntPtr id_onWrite6BTag_B;
		public unsafe void OnWrite6BTag (sbyte p0)
		{
			// The method ID is looked up only while the cached field is still zero.
			if (id_onWrite6BTag_B == IntPtr.Zero)
				id_onWrite6BTag_B = JNIEnv.GetMethodID (class_ref, "onWrite6BTag", "(B)V");
			// A single slot holds the byte argument; there are no references to release
			// afterwards.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_onWrite6BTag_B, __args);
		}

	}
}
