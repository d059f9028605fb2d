/*
 * Wraps a Java object that implements the com/communication/inf/Communication interface so managed
 * code can call it through JNI, and also provides static entry points that let Java call into a
 * managed ICommunication. Calls out from managed code look up each Java method ID on first use
 * against the wrapped object's concrete class, convert arguments to JNI values, make the call and
 * convert the result back. Calls in from Java arrive in the n_ methods, which find the managed
 * object for the Java reference and call the matching managed method. Each n_ method gets a
 * delegate from a Get…Handler method that builds it once and caches it.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Communication.Inf {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.communication.inf']/interface[@name='Communication']"
	[Register ("com/communication/inf/Communication", DoNotGenerateAcw=true)]
	internal class ICommunicationInvoker : Java.Lang.Object, ICommunication {
		/// <summary>
		/// Peer metadata for the Java interface type, shared by all instances; it supplies both the
		/// interface class reference used by Validate and the managed peer type reported by
		/// ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/communication/inf/Communication", typeof (ICommunicationInvoker));

		/// <summary>
		/// Handle of the interface class itself, not of any implementing class; used only for the
		/// instance check in Validate.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Global reference to the runtime class of the wrapped Java object. Every method ID below
		/// is resolved against this class rather than the interface. It stays valid beyond the
		/// constructor's local frame until Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the managed wrapper for a Java handle; transfer tells the runtime whether the
		/// caller's reference is handed over or left with the caller.
		/// </summary>
		public static ICommunication? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ICommunication> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the constructor initializer, before the base constructor takes the handle,
		/// so an object that does not implement the interface throws InvalidCastException without
		/// ever being wrapped.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				                                               JNIEnv.GetClassNameFromInstance (handle), "com.communication.inf.Communication"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The reference is released once and then zeroed, so a repeated Dispose does not
			// delete the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass yields a local reference, which is promoted to a global one and then
		/// deleted so it does not stay in the local reference table.
		/// </summary>
		public ICommunicationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// The delegate is built on the first request and kept in a static field, so later requests
		/// return the same instance; every other cb_ field below follows this pattern.
		/// </summary>
		static Delegate? cb_Comm_Clear;
		static Delegate GetComm_ClearHandler ()
		{
			if (cb_Comm_Clear == null)
				cb_Comm_Clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Comm_Clear);
			return cb_Comm_Clear;
		}

		/// <summary>
		/// Java-to-managed path: the Java this-reference belongs to the JNI caller, so
		/// DoNotTransfer finds or creates the managed object without taking ownership, and the call
		/// is then forwarded to the managed implementation.
		/// </summary>
		static void n_Comm_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_Clear ();
		}
		/// <summary>
		/// Method ID cache for this instance, zero until the first call; it is per instance because
		/// class_ref can differ between wrapped objects. Each id_ field below works the same way.
		/// </summary>
		IntPtr id_Comm_Clear;

		/// <summary>
		/// Signature "()V" means no arguments and a void result; the ID lookup happens only when
		/// the cached value is still zero.
		/// </summary>
		public void Comm_Clear ()
		{
			if (id_Comm_Clear == IntPtr.Zero)
				id_Comm_Clear = JNIEnv.GetMethodID (class_ref, "Comm_Clear", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_Comm_Clear);
		}

		static Delegate? cb_Comm_Close;
		static Delegate GetComm_CloseHandler ()
		{
			if (cb_Comm_Close == null)
				cb_Comm_Close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Comm_Close);
			return cb_Comm_Close;
		}

		static void n_Comm_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_Close ();
		}
		IntPtr id_Comm_Close;

		public void Comm_Close ()
		{
			if (id_Comm_Close == IntPtr.Zero)
				id_Comm_Close = JNIEnv.GetMethodID (class_ref, "Comm_Close", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_Comm_Close);
		}

		static Delegate? cb_Comm_EventObject;
		static Delegate GetComm_EventObjectHandler ()
		{
			if (cb_Comm_EventObject == null)
				cb_Comm_EventObject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_EventObject);
			return cb_Comm_EventObject;
		}

		static IntPtr n_Comm_EventObject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is turned into a new local reference that is handed back to the
			// Java caller.
			return JNIEnv.ToLocalJniHandle (__this.Comm_EventObject ());
		}
		IntPtr id_Comm_EventObject;

		public Java.Lang.Object? Comm_EventObject ()
		{
			if (id_Comm_EventObject == IntPtr.Zero)
				id_Comm_EventObject = JNIEnv.GetMethodID (class_ref, "Comm_EventObject", "()Ljava/lang/Object;");
			// TransferLocalRef gives the returned local reference to the wrapper, so no explicit
			// DeleteLocalRef is needed here.
			return global::Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_Comm_EventObject), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_Comm_GetAddr;
		static Delegate GetComm_GetAddrHandler ()
		{
			if (cb_Comm_GetAddr == null)
				cb_Comm_GetAddr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_GetAddr);
			return cb_Comm_GetAddr;
		}

		static IntPtr n_Comm_GetAddr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a Java string from the managed result, and that reference becomes
			// the return value seen by Java.
			return JNIEnv.NewString (__this.Comm_GetAddr ());
		}
		IntPtr id_Comm_GetAddr;

		public string? Comm_GetAddr ()
		{
			if (id_Comm_GetAddr == IntPtr.Zero)
				id_Comm_GetAddr = JNIEnv.GetMethodID (class_ref, "Comm_GetAddr", "()Ljava/lang/String;");
			// GetString copies the Java string into a managed string and, with TransferLocalRef,
			// releases the local reference the call returned.
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_Comm_GetAddr), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_Comm_GetBaudRate;
		static Delegate GetComm_GetBaudRateHandler ()
		{
			if (cb_Comm_GetBaudRate == null)
				cb_Comm_GetBaudRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Comm_GetBaudRate);
			return cb_Comm_GetBaudRate;
		}

		static int n_Comm_GetBaudRate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_GetBaudRate ();
		}
		IntPtr id_Comm_GetBaudRate;

		/// <summary>
		/// Signature "()I": the Java int comes back directly as a C# int with no conversion step.
		/// </summary>
		public int Comm_GetBaudRate ()
		{
			if (id_Comm_GetBaudRate == IntPtr.Zero)
				id_Comm_GetBaudRate = JNIEnv.GetMethodID (class_ref, "Comm_GetBaudRate", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_Comm_GetBaudRate);
		}

		static Delegate? cb_Comm_GetParam_Ljava_lang_String_;
		static Delegate GetComm_GetParam_Ljava_lang_String_Handler ()
		{
			if (cb_Comm_GetParam_Ljava_lang_String_ == null)
				cb_Comm_GetParam_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Comm_GetParam_Ljava_lang_String_);
			return cb_Comm_GetParam_Ljava_lang_String_;
		}

		static IntPtr n_Comm_GetParam_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operator only silences the nullable warning; a null Java string
			// still reaches the managed method as null.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Comm_GetParam (p0));
		}
		IntPtr id_Comm_GetParam_Ljava_lang_String_;

		public Java.Lang.Object? Comm_GetParam (string? p0)
		{
			if (id_Comm_GetParam_Ljava_lang_String_ == IntPtr.Zero)
				id_Comm_GetParam_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "Comm_GetParam", "(Ljava/lang/String;)Ljava/lang/Object;");
			// The key is copied into a temporary Java string. It is deleted only after the result
			// has been wrapped, so it is still alive while the call runs.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			Java.Lang.Object? __ret = global::Java.Lang.Object.GetObject<Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_Comm_GetParam_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate? cb_Comm_Open;
		static Delegate GetComm_OpenHandler ()
		{
			if (cb_Comm_Open == null)
				cb_Comm_Open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Comm_Open);
			return cb_Comm_Open;
		}

		static bool n_Comm_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_Open ();
		}
		IntPtr id_Comm_Open;

		/// <summary>
		/// Signature "()Z": the Java boolean is returned as a C# bool.
		/// </summary>
		public bool Comm_Open ()
		{
			if (id_Comm_Open == IntPtr.Zero)
				id_Comm_Open = JNIEnv.GetMethodID (class_ref, "Comm_Open", "()Z");
			return JNIEnv.CallBooleanMethod  (Handle, id_Comm_Open);
		}

		static Delegate? cb_Comm_Read_arrayBII;
		static Delegate GetComm_Read_arrayBIIHandler ()
		{
			if (cb_Comm_Read_arrayBII == null)
				cb_Comm_Read_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_Comm_Read_arrayBII);
			return cb_Comm_Read_arrayBII;
		}

		/// <summary>
		/// The Java array is copied into a new managed array before the call and copied back after
		/// it. Whatever the managed implementation writes into the buffer is therefore seen by the
		/// Java caller. For example, a 64-byte Java buffer filled by the managed code has all 64
		/// bytes pushed back.
		/// </summary>
		static int n_Comm_Read_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.Comm_Read (p0!, p1, p2);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
		IntPtr id_Comm_Read_arrayBII;

		/// <summary>
		/// The whole managed array is copied into a new Java array, and after the call the whole
		/// Java array is copied back into p0, whatever p1 and p2 are. A 4096-byte buffer read with
		/// a count of 10 still copies 4096 bytes in each direction.
		/// </summary>
		public unsafe int Comm_Read (byte[]? p0, int p1, int p2)
		{
			if (id_Comm_Read_arrayBII == IntPtr.Zero)
				id_Comm_Read_arrayBII = JNIEnv.GetMethodID (class_ref, "Comm_Read", "([BII)I");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			// The three argument slots sit on the stack and follow the "([BII)I" order: the array,
			// then the two ints.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			int __ret = JNIEnv.CallIntMethod  (Handle, id_Comm_Read_arrayBII, __args);
			// Copy-back and deletion of the temporary Java array happen only when a managed array
			// was supplied.
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

		static Delegate? cb_Comm_ResetStatistics;
		static Delegate GetComm_ResetStatisticsHandler ()
		{
			if (cb_Comm_ResetStatistics == null)
				cb_Comm_ResetStatistics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Comm_ResetStatistics);
			return cb_Comm_ResetStatistics;
		}

		static int n_Comm_ResetStatistics (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_ResetStatistics ();
		}
		IntPtr id_Comm_ResetStatistics;

		/// <summary>
		/// Signature "()I": the int result of the Java method is returned unchanged.
		/// </summary>
		public int Comm_ResetStatistics ()
		{
			if (id_Comm_ResetStatistics == IntPtr.Zero)
				id_Comm_ResetStatistics = JNIEnv.GetMethodID (class_ref, "Comm_ResetStatistics", "()I");
			return JNIEnv.CallIntMethod  (Handle, id_Comm_ResetStatistics);
		}

		static Delegate? cb_Comm_SetAddr_Ljava_lang_Object_;
		static Delegate GetComm_SetAddr_Ljava_lang_Object_Handler ()
		{
			if (cb_Comm_SetAddr_Ljava_lang_Object_ == null)
				cb_Comm_SetAddr_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Comm_SetAddr_Ljava_lang_Object_);
			return cb_Comm_SetAddr_Ljava_lang_Object_;
		}

		static bool n_Comm_SetAddr_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Java.Lang.Object? p0 = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_SetAddr (p0);
		}
		IntPtr id_Comm_SetAddr_Ljava_lang_Object_;

		/// <summary>
		/// The address object is passed through its existing handle, so no temporary reference is
		/// created and nothing needs deleting afterward.
		/// </summary>
		public unsafe bool Comm_SetAddr (Java.Lang.Object? p0)
		{
			if (id_Comm_SetAddr_Ljava_lang_Object_ == IntPtr.Zero)
				id_Comm_SetAddr_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "Comm_SetAddr", "(Ljava/lang/Object;)Z");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return JNIEnv.CallBooleanMethod  (Handle, id_Comm_SetAddr_Ljava_lang_Object_, __args);
		}

		static Delegate? cb_Comm_SetBaudRate_I;
		static Delegate GetComm_SetBaudRate_IHandler ()
		{
			if (cb_Comm_SetBaudRate_I == null)
				cb_Comm_SetBaudRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetBaudRate_I);
			return cb_Comm_SetBaudRate_I;
		}

		static void n_Comm_SetBaudRate_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetBaudRate (p0);
		}
		IntPtr id_Comm_SetBaudRate_I;

		/// <summary>
		/// The int is passed by value in a single stack slot; signature "(I)V".
		/// </summary>
		public unsafe void Comm_SetBaudRate (int p0)
		{
			if (id_Comm_SetBaudRate_I == IntPtr.Zero)
				id_Comm_SetBaudRate_I = JNIEnv.GetMethodID (class_ref, "Comm_SetBaudRate", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_Comm_SetBaudRate_I, __args);
		}

		static Delegate? cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;
		static Delegate GetComm_SetParam_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_);
			return cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;
		}

		static bool n_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			Java.Lang.Object? p1 = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_SetParam (p0, p1);
		}
		IntPtr id_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;

		/// <summary>
		/// Only the string key needs a temporary Java reference. The value object goes in through
		/// its own handle. The key is deleted after the boolean result has been read.
		/// </summary>
		public unsafe bool Comm_SetParam (string? p0, Java.Lang.Object? p1)
		{
			if (id_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ == IntPtr.Zero)
				id_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "Comm_SetParam", "(Ljava/lang/String;Ljava/lang/Object;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate? cb_Comm_SetReadTimeout_I;
		static Delegate GetComm_SetReadTimeout_IHandler ()
		{
			if (cb_Comm_SetReadTimeout_I == null)
				cb_Comm_SetReadTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetReadTimeout_I);
			return cb_Comm_SetReadTimeout_I;
		}

		static void n_Comm_SetReadTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetReadTimeout (p0);
		}
		IntPtr id_Comm_SetReadTimeout_I;

		/// <summary>
		/// Same single-int pattern as Comm_SetBaudRate, calling the Java read-timeout setter.
		/// </summary>
		public unsafe void Comm_SetReadTimeout (int p0)
		{
			if (id_Comm_SetReadTimeout_I == IntPtr.Zero)
				id_Comm_SetReadTimeout_I = JNIEnv.GetMethodID (class_ref, "Comm_SetReadTimeout", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_Comm_SetReadTimeout_I, __args);
		}

		static Delegate? cb_Comm_SetWriteTimeout_I;
		static Delegate GetComm_SetWriteTimeout_IHandler ()
		{
			if (cb_Comm_SetWriteTimeout_I == null)
				cb_Comm_SetWriteTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetWriteTimeout_I);
			return cb_Comm_SetWriteTimeout_I;
		}

		static void n_Comm_SetWriteTimeout_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetWriteTimeout (p0);
		}
		IntPtr id_Comm_SetWriteTimeout_I;

		/// <summary>
		/// Same single-int pattern, calling the Java write-timeout setter.
		/// </summary>
		public unsafe void Comm_SetWriteTimeout (int p0)
		{
			if (id_Comm_SetWriteTimeout_I == IntPtr.Zero)
				id_Comm_SetWriteTimeout_I = JNIEnv.GetMethodID (class_ref, "Comm_SetWriteTimeout", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_Comm_SetWriteTimeout_I, __args);
		}

		static Delegate? cb_Comm_Write_arrayBII;
		static Delegate GetComm_Write_arrayBIIHandler ()
		{
			if (cb_Comm_Write_arrayBII == null)
				cb_Comm_Write_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_Comm_Write_arrayBII);
			return cb_Comm_Write_arrayBII;
		}

		/// <summary>
		/// Even on the write path the managed array is copied back into the Java array after the
		/// call, so any change the managed implementation makes to the buffer is visible to Java.
		/// </summary>
		static int n_Comm_Write_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Communication.Inf.ICommunication __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[]? p0 = (byte[]?) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.Comm_Write (p0!, p1, p2);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
		IntPtr id_Comm_Write_arrayBII;

		/// <summary>
		/// Works like Comm_Read: the entire buffer is copied out before the call and copied back
		/// into p0 afterward, so changes made by the Java side reach the caller's array.
		/// </summary>
		public unsafe int Comm_Write (byte[]? p0, int p1, int p2)
		{
			if (id_Comm_Write_arrayBII == IntPtr.Zero)
				id_Comm_Write_arrayBII = JNIEnv.GetMethodID (class_ref, "Comm_Write", "([BII)I");
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			int __ret = JNIEnv.CallIntMethod  (Handle, id_Comm_Write_arrayBII, __args);
			if (p0 != null) {
				JNIEnv.CopyArray (native_p0, p0);
				JNIEnv.DeleteLocalRef (native_p0);
			}
			return __ret;
		}

	}

}
