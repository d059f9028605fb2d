/*
 * Lets managed code call the Java class com.thingmagic.LlrpTransport over JNI, and lets Java calls
 * reach managed subclasses that override its members. Each Java method has two halves. A public
 * virtual wrapper marshals its arguments into JNI values and invokes the Java method through the
 * shared _members table, using a "name.signature" key. A static n_ callback, reached through a
 * lazily built and cached delegate, carries Java's call back into the managed override. Strings
 * and byte arrays are copied across the boundary on every call, and arrays are copied back
 * afterwards so writes made on the far side reach the caller's buffer.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='LlrpTransport']"
	[global::Android.Runtime.Register ("com/thingmagic/LlrpTransport", DoNotGenerateAcw=true)]
	public class LlrpTransport : global::Java.Lang.Object, global::Com.Communication.Inf.ICommunication, global::Com.Thingmagic.ISerialTransport {
		/// <summary>
		/// Cached delegate for the getBaudRate callback. It stays null until the runtime first asks
		/// for the handler named in the Register attribute on BaudRate's getter.
		/// </summary>
		static Delegate cb_getBaudRate;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute names this method as its handler, so the runtime finds it by name
		/// rather than calling it directly. It builds the delegate on the first request and returns
		/// the cached one on later requests.
		/// </summary>
		static Delegate GetGetBaudRateHandler ()
		{
			if (cb_getBaudRate == null)
				cb_getBaudRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetBaudRate);
			return cb_getBaudRate;
		}

		/// <summary>
		/// Runs when Java calls getBaudRate on an object whose managed peer is of this type or a
		/// subclass. It resolves the peer and returns its BaudRate, so a managed override of the
		/// property answers the Java call.
		/// </summary>
		static int n_GetBaudRate (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the this-reference belongs to the JNI call frame. The peer
			// lookup must not take it over or delete it.
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BaudRate;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setBaudRate callbacks, built on first request by
		/// GetSetBaudRate_IHandler.
		/// </summary>
		static Delegate cb_setBaudRate_I;
#pragma warning disable 0169
		static Delegate GetSetBaudRate_IHandler ()
		{
			if (cb_setBaudRate_I == null)
				cb_setBaudRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetBaudRate_I);
			return cb_setBaudRate_I;
		}

		/// <summary>
		/// Java-to-managed path for setBaudRate. The int arrives unchanged and is assigned through
		/// the managed property, so an overriding setter sees exactly Java's value.
		/// </summary>
		static void n_SetBaudRate_I (IntPtr jnienv, IntPtr native__this, int rate)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BaudRate = rate;
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java pair getBaudRate and setBaudRate. These are separate Java methods from
		/// Comm_GetBaudRate and Comm_SetBaudRate below, so overriding this property in a managed
		/// subclass does not change those two.
		/// </summary>
		public virtual unsafe int BaudRate {
			[global::Android.Runtime.Register ("getBaudRate", "()I", "GetGetBaudRateHandler")]
			get {
				// The key takes the form "name.signature", and _members resolves and caches the
				// Java method ID for it. The text must match the Java method exactly, or the
				// lookup fails when the getter first runs.
				const string __id = "getBaudRate.()I";
				try {
					// The call is virtual, so an override in a Java subclass runs. No arguments
					// are passed, and the int result is returned unchanged.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setBaudRate", "(I)V", "GetSetBaudRate_IHandler")]
			set {
				const string __id = "setBaudRate.(I)V";
				try {
					// The one-element argument block is stack-allocated and lives only for this
					// call, which is as long as the JNI invoke needs it.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Per-type lookup table for the Java class com/thingmagic/LlrpTransport. It holds the
		/// class reference and caches the method and constructor IDs that every wrapper in this
		/// type looks up by key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/LlrpTransport", typeof (LlrpTransport));

		/// <summary>
		/// Raw JNI handle of the Java class, read from _members; the new modifier hides the base
		/// member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns this type's own table, so inherited machinery resolves methods against
		/// com/thingmagic/LlrpTransport rather than a base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type bound by this
		/// wrapper, both taken from _members.
		/// </summary>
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
		/// Wraps an existing Java reference instead of creating a new Java object. transfer says
		/// whether this peer takes ownership of that reference, for example a local reference
		/// returned from a Java call.
		/// </summary>
		protected LlrpTransport (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_Comm_Clear;
#pragma warning disable 0169
		static Delegate GetComm_ClearHandler ()
		{
			if (cb_Comm_Clear == null)
				cb_Comm_Clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Comm_Clear);
			return cb_Comm_Clear;
		}

		/// <summary>
		/// Lets Java's Comm_Clear reach a managed override. The method takes and returns nothing,
		/// so the peer lookup is the only marshaling.
		/// </summary>
		static void n_Comm_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_Clear ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java Comm_Clear with no arguments. The finally block is empty because no JNI
		/// references are created here.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Clear", "()V", "GetComm_ClearHandler")]
		public virtual unsafe void Comm_Clear ()
		{
			const string __id = "Comm_Clear.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_Comm_Close;
#pragma warning disable 0169
		static Delegate GetComm_CloseHandler ()
		{
			if (cb_Comm_Close == null)
				cb_Comm_Close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Comm_Close);
			return cb_Comm_Close;
		}

		/// <summary>
		/// Java-to-managed path for Comm_Close; like Comm_Clear, it passes nothing and returns
		/// nothing.
		/// </summary>
		static void n_Comm_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_Close ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java Comm_Close with no arguments and no result.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Close", "()V", "GetComm_CloseHandler")]
		public virtual unsafe void Comm_Close ()
		{
			const string __id = "Comm_Close.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_Comm_EventObject;
#pragma warning disable 0169
		static Delegate GetComm_EventObjectHandler ()
		{
			if (cb_Comm_EventObject == null)
				cb_Comm_EventObject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_EventObject);
			return cb_Comm_EventObject;
		}

		/// <summary>
		/// Java-to-managed path for Comm_EventObject. ToLocalJniHandle gives Java a new local
		/// reference to the object the managed override returned.
		/// </summary>
		static IntPtr n_Comm_EventObject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Comm_EventObject ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Java object from Comm_EventObject as a managed wrapper, typed only as
		/// Java.Lang.Object.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_EventObject", "()Ljava/lang/Object;", "GetComm_EventObjectHandler")]
		public virtual unsafe global::Java.Lang.Object Comm_EventObject ()
		{
			const string __id = "Comm_EventObject.()Ljava/lang/Object;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the wrapper lookup, so it
				// is not left open in the JNI frame.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_Comm_GetAddr;
#pragma warning disable 0169
		static Delegate GetComm_GetAddrHandler ()
		{
			if (cb_Comm_GetAddr == null)
				cb_Comm_GetAddr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_GetAddr);
			return cb_Comm_GetAddr;
		}

		static IntPtr n_Comm_GetAddr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString builds a Java string from the managed result, which Java receives as the
			// callback's return value.
			return JNIEnv.NewString (__this.Comm_GetAddr ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java Comm_GetAddr and returns its string converted to a managed string.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_GetAddr", "()Ljava/lang/String;", "GetComm_GetAddrHandler")]
		public virtual unsafe string Comm_GetAddr ()
		{
			const string __id = "Comm_GetAddr.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString copies the characters and, with TransferLocalRef, also releases the
				// local reference Java returned.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_Comm_GetBaudRate;
#pragma warning disable 0169
		static Delegate GetComm_GetBaudRateHandler ()
		{
			if (cb_Comm_GetBaudRate == null)
				cb_Comm_GetBaudRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Comm_GetBaudRate);
			return cb_Comm_GetBaudRate;
		}

		/// <summary>
		/// Java-to-managed path for Comm_GetBaudRate. It is distinct from the BaudRate property's
		/// getBaudRate callback, and each reaches its own managed member.
		/// </summary>
		static int n_Comm_GetBaudRate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_GetBaudRate ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java Comm_GetBaudRate and returns its int unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_GetBaudRate", "()I", "GetComm_GetBaudRateHandler")]
		public virtual unsafe int Comm_GetBaudRate ()
		{
			const string __id = "Comm_GetBaudRate.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_Comm_GetParam_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetComm_GetParam_Ljava_lang_String_Handler ()
		{
			if (cb_Comm_GetParam_Ljava_lang_String_ == null)
				cb_Comm_GetParam_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Comm_GetParam_Ljava_lang_String_);
			return cb_Comm_GetParam_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for Comm_GetParam. The key is copied into a managed string without
		/// taking Java's reference, and the managed result gets a new local reference for Java.
		/// </summary>
		static IntPtr n_Comm_GetParam_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Comm_GetParam (key));
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a string key to Java Comm_GetParam and returns the resulting Java object as a
		/// managed wrapper.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_GetParam", "(Ljava/lang/String;)Ljava/lang/Object;", "GetComm_GetParam_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object Comm_GetParam (string key)
		{
			const string __id = "Comm_GetParam.(Ljava/lang/String;)Ljava/lang/Object;";
			// The Java copy of key is a local reference created before the try, so the finally
			// block can always delete it. Local references are limited per JNI frame, so skipping
			// this cleanup in a loop of calls could run them out.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

		static Delegate cb_Comm_Open;
#pragma warning disable 0169
		static Delegate GetComm_OpenHandler ()
		{
			if (cb_Comm_Open == null)
				cb_Comm_Open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Comm_Open);
			return cb_Comm_Open;
		}

		/// <summary>
		/// Java-to-managed path for Comm_Open, returning the override's bool to Java.
		/// </summary>
		static bool n_Comm_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_Open ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java Comm_Open and returns its boolean result as a bool.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Open", "()Z", "GetComm_OpenHandler")]
		public virtual unsafe bool Comm_Open ()
		{
			const string __id = "Comm_Open.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_Comm_Read_arrayBII;
#pragma warning disable 0169
		static Delegate GetComm_Read_arrayBIIHandler ()
		{
			if (cb_Comm_Read_arrayBII == null)
				cb_Comm_Read_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_Comm_Read_arrayBII);
			return cb_Comm_Read_arrayBII;
		}

		/// <summary>
		/// Java-to-managed path for Comm_Read. GetArray copies the Java buffer into a new managed
		/// array and the override fills that copy. CopyArray then writes the copy back, so bytes
		/// stored by the override reach the Java caller's buffer.
		/// </summary>
		static int n_Comm_Read_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_messageSpace, int offset, int length)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var messageSpace = (byte[])JNIEnv.GetArray (native_messageSpace, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.Comm_Read (messageSpace, offset, length);
			// When the managed array is null, the copy-back is skipped.
			if (messageSpace != null)
				JNIEnv.CopyArray (messageSpace, native_messageSpace);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a buffer, offset and length to Java Comm_Read and returns its int. Java writes
		/// into a temporary Java array, so the bytes reach messageSpace only when the finally block
		/// copies the array back. Example: a 64-byte messageSpace with offset 8 and length 16 goes
		/// to Java as a 64-byte copy, and all 64 bytes are copied back afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Read", "([BII)I", "GetComm_Read_arrayBIIHandler")]
		public virtual unsafe int Comm_Read (byte[] messageSpace, int offset, int length)
		{
			const string __id = "Comm_Read.([BII)I";
			// NewArray creates a Java byte array holding a copy of messageSpace. It is created
			// before the try so the finally block can copy from it and release it.
			IntPtr native_messageSpace = JNIEnv.NewArray (messageSpace);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_messageSpace);
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// The copy-back sits in finally, so it runs even when the Java call throws. The
				// copy-back and the DeleteLocalRef both run only for a non-null buffer.
				if (messageSpace != null) {
					JNIEnv.CopyArray (native_messageSpace, messageSpace);
					JNIEnv.DeleteLocalRef (native_messageSpace);
				}
				// Keeps messageSpace reachable until the whole call, copy-back included, has
				// finished.
				global::System.GC.KeepAlive (messageSpace);
			}
		}

		static Delegate cb_Comm_ResetStatistics;
#pragma warning disable 0169
		static Delegate GetComm_ResetStatisticsHandler ()
		{
			if (cb_Comm_ResetStatistics == null)
				cb_Comm_ResetStatistics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Comm_ResetStatistics);
			return cb_Comm_ResetStatistics;
		}

		/// <summary>
		/// Java-to-managed path for Comm_ResetStatistics, returning the override's int.
		/// </summary>
		static int n_Comm_ResetStatistics (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_ResetStatistics ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java Comm_ResetStatistics and returns its int unchanged.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_ResetStatistics", "()I", "GetComm_ResetStatisticsHandler")]
		public virtual unsafe int Comm_ResetStatistics ()
		{
			const string __id = "Comm_ResetStatistics.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_Comm_SetAddr_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetComm_SetAddr_Ljava_lang_Object_Handler ()
		{
			if (cb_Comm_SetAddr_Ljava_lang_Object_ == null)
				cb_Comm_SetAddr_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Comm_SetAddr_Ljava_lang_Object_);
			return cb_Comm_SetAddr_Ljava_lang_Object_;
		}

		/// <summary>
		/// Java-to-managed path for Comm_SetAddr. obj is wrapped without taking ownership of Java's
		/// reference, and the override's bool goes back to Java.
		/// </summary>
		static bool n_Comm_SetAddr_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_SetAddr (obj);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes any Java object to Java Comm_SetAddr and returns Java's bool result.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetAddr", "(Ljava/lang/Object;)Z", "GetComm_SetAddr_Ljava_lang_Object_Handler")]
		public virtual unsafe bool Comm_SetAddr (global::Java.Lang.Object obj)
		{
			const string __id = "Comm_SetAddr.(Ljava/lang/Object;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null obj is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (((object) obj) == null ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps obj and its Java reference from being collected while Java is still using
				// the handle passed in.
				global::System.GC.KeepAlive (obj);
			}
		}

		static Delegate cb_Comm_SetBaudRate_I;
#pragma warning disable 0169
		static Delegate GetComm_SetBaudRate_IHandler ()
		{
			if (cb_Comm_SetBaudRate_I == null)
				cb_Comm_SetBaudRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetBaudRate_I);
			return cb_Comm_SetBaudRate_I;
		}

		/// <summary>
		/// Java-to-managed path for Comm_SetBaudRate; the int is handed to the override unchanged.
		/// </summary>
		static void n_Comm_SetBaudRate_I (IntPtr jnienv, IntPtr native__this, int baud)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetBaudRate (baud);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards baud to Java Comm_SetBaudRate with no conversion.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetBaudRate", "(I)V", "GetComm_SetBaudRate_IHandler")]
		public virtual unsafe void Comm_SetBaudRate (int baud)
		{
			const string __id = "Comm_SetBaudRate.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (baud);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetComm_SetParam_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_);
			return cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;
		}

		/// <summary>
		/// Java-to-managed path for Comm_SetParam. Both the key and the object are read without
		/// taking ownership of Java's references.
		/// </summary>
		static bool n_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_obj)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_SetParam (key, obj);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends a string key and an object to Java Comm_SetParam and returns Java's bool result.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetParam", "(Ljava/lang/String;Ljava/lang/Object;)Z", "GetComm_SetParam_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public virtual unsafe bool Comm_SetParam (string key, global::Java.Lang.Object obj)
		{
			const string __id = "Comm_SetParam.(Ljava/lang/String;Ljava/lang/Object;)Z";
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				// As in Comm_SetAddr, a null obj becomes a zero handle, which Java sees as null.
				__args [1] = new JniArgumentValue (((object) obj) == null ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Only the key reference is deleted, because this method created it. The obj
				// handle belongs to the obj wrapper, which KeepAlive holds until the call is done.
				JNIEnv.DeleteLocalRef (native_key);
				global::System.GC.KeepAlive (obj);
			}
		}

		static Delegate cb_Comm_SetReadTimeout_I;
#pragma warning disable 0169
		static Delegate GetComm_SetReadTimeout_IHandler ()
		{
			if (cb_Comm_SetReadTimeout_I == null)
				cb_Comm_SetReadTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetReadTimeout_I);
			return cb_Comm_SetReadTimeout_I;
		}

		/// <summary>
		/// Java-to-managed path for Comm_SetReadTimeout; the int is passed on unchanged.
		/// </summary>
		static void n_Comm_SetReadTimeout_I (IntPtr jnienv, IntPtr native__this, int millseconds)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetReadTimeout (millseconds);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards the read timeout to Java as a plain int; this code applies no range check or
		/// unit conversion.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetReadTimeout", "(I)V", "GetComm_SetReadTimeout_IHandler")]
		public virtual unsafe void Comm_SetReadTimeout (int millseconds)
		{
			const string __id = "Comm_SetReadTimeout.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (millseconds);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_Comm_SetWriteTimeout_I;
#pragma warning disable 0169
		static Delegate GetComm_SetWriteTimeout_IHandler ()
		{
			if (cb_Comm_SetWriteTimeout_I == null)
				cb_Comm_SetWriteTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetWriteTimeout_I);
			return cb_Comm_SetWriteTimeout_I;
		}

		/// <summary>
		/// Java-to-managed path for Comm_SetWriteTimeout; the int is passed on unchanged.
		/// </summary>
		static void n_Comm_SetWriteTimeout_I (IntPtr jnienv, IntPtr native__this, int millseconds)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetWriteTimeout (millseconds);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards the write timeout to Java as a plain int, just as Comm_SetReadTimeout does.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetWriteTimeout", "(I)V", "GetComm_SetWriteTimeout_IHandler")]
		public virtual unsafe void Comm_SetWriteTimeout (int millseconds)
		{
			const string __id = "Comm_SetWriteTimeout.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (millseconds);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_Comm_Write_arrayBII;
#pragma warning disable 0169
		static Delegate GetComm_Write_arrayBIIHandler ()
		{
			if (cb_Comm_Write_arrayBII == null)
				cb_Comm_Write_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_Comm_Write_arrayBII);
			return cb_Comm_Write_arrayBII;
		}

		/// <summary>
		/// Java-to-managed path for Comm_Write. As in Comm_Read, the buffer is copied in and then
		/// copied back, so any change the override makes to message reaches Java.
		/// </summary>
		static int n_Comm_Write_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_message, int offset, int length)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var message = (byte[])JNIEnv.GetArray (native_message, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.Comm_Write (message, offset, length);
			if (message != null)
				JNIEnv.CopyArray (message, native_message);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a buffer, offset and length to Java Comm_Write and returns its int. The same copy
		/// there and back as in Comm_Read applies, so message is overwritten from the Java array
		/// once the call ends.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Write", "([BII)I", "GetComm_Write_arrayBIIHandler")]
		public virtual unsafe int Comm_Write (byte[] message, int offset, int length)
		{
			const string __id = "Comm_Write.([BII)I";
			IntPtr native_message = JNIEnv.NewArray (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_message);
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				if (message != null) {
					JNIEnv.CopyArray (native_message, message);
					JNIEnv.DeleteLocalRef (native_message);
				}
				global::System.GC.KeepAlive (message);
			}
		}

		static Delegate cb_flush;
#pragma warning disable 0169
		static Delegate GetFlushHandler ()
		{
			if (cb_flush == null)
				cb_flush = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Flush);
			return cb_flush;
		}

		/// <summary>
		/// Java-to-managed path for the Java method named flush in lowercase.
		/// </summary>
		static void n_Flush (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Flush ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java flush with no arguments and no result.
		/// </summary>
		[global::Android.Runtime.Register ("flush", "()V", "GetFlushHandler")]
		public virtual unsafe void Flush ()
		{
			const string __id = "flush.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_gpioSet_II;
#pragma warning disable 0169
		static Delegate GetGpioSet_IIHandler ()
		{
			if (cb_gpioSet_II == null)
				cb_gpioSet_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_GpioSet_II);
			return cb_gpioSet_II;
		}

		/// <summary>
		/// Java-to-managed path for gpioSet. mask and value are handed to the override unchanged.
		/// </summary>
		static void n_GpioSet_II (IntPtr jnienv, IntPtr native__this, int mask, int value)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.GpioSet (mask, value);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes mask and value to Java gpioSet as two ints. This code gives their bits no meaning
		/// of its own.
		/// </summary>
		[global::Android.Runtime.Register ("gpioSet", "(II)V", "GetGpioSet_IIHandler")]
		public virtual unsafe void GpioSet (int mask, int value)
		{
			const string __id = "gpioSet.(II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (mask);
				__args [1] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_open;
#pragma warning disable 0169
		static Delegate GetOpenHandler ()
		{
			if (cb_open == null)
				cb_open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Open);
			return cb_open;
		}

		/// <summary>
		/// Java-to-managed path for the lowercase Java open method, which is separate from
		/// Comm_Open.
		/// </summary>
		static void n_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Open ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java open. Unlike Comm_Open, it returns nothing.
		/// </summary>
		[global::Android.Runtime.Register ("open", "()V", "GetOpenHandler")]
		public virtual unsafe void Open ()
		{
			const string __id = "open.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_powerCycle;
#pragma warning disable 0169
		static Delegate GetPowerCycleHandler ()
		{
			if (cb_powerCycle == null)
				cb_powerCycle = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PowerCycle);
			return cb_powerCycle;
		}

		/// <summary>
		/// Java-to-managed path for powerCycle.
		/// </summary>
		static void n_PowerCycle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.PowerCycle ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java powerCycle with no arguments and no result.
		/// </summary>
		[global::Android.Runtime.Register ("powerCycle", "()V", "GetPowerCycleHandler")]
		public virtual unsafe void PowerCycle ()
		{
			const string __id = "powerCycle.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_receiveBytes_IarrayBII;
#pragma warning disable 0169
		static Delegate GetReceiveBytes_IarrayBIIHandler ()
		{
			if (cb_receiveBytes_IarrayBII == null)
				cb_receiveBytes_IarrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILII_L) n_ReceiveBytes_IarrayBII);
			return cb_receiveBytes_IarrayBII;
		}

		/// <summary>
		/// Java-to-managed path for receiveBytes. messageSpace is copied in and back as in
		/// Comm_Read, while the array the override returns becomes a fresh Java array through
		/// NewArray.
		/// </summary>
		static IntPtr n_ReceiveBytes_IarrayBII (IntPtr jnienv, IntPtr native__this, int length, IntPtr native_messageSpace, int offset, int timeoutMillis)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var messageSpace = (byte[])JNIEnv.GetArray (native_messageSpace, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = JNIEnv.NewArray (__this.ReceiveBytes (length, messageSpace, offset, timeoutMillis));
			if (messageSpace != null)
				JNIEnv.CopyArray (messageSpace, native_messageSpace);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java receiveBytes and returns the Java array it gives back. Its argument order is
		/// length, buffer, offset, timeout, which differs from Comm_Read's buffer, offset, length.
		/// </summary>
		[global::Android.Runtime.Register ("receiveBytes", "(I[BII)[B", "GetReceiveBytes_IarrayBIIHandler")]
		public virtual unsafe byte[] ReceiveBytes (int length, byte[] messageSpace, int offset, int timeoutMillis)
		{
			const string __id = "receiveBytes.(I[BII)[B";
			IntPtr native_messageSpace = JNIEnv.NewArray (messageSpace);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (length);
				__args [1] = new JniArgumentValue (native_messageSpace);
				__args [2] = new JniArgumentValue (offset);
				__args [3] = new JniArgumentValue (timeoutMillis);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned Java array is copied into a new managed byte array and its local
				// reference is released. The result is a separate array from messageSpace, even if
				// Java returned the same buffer.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (messageSpace != null) {
					JNIEnv.CopyArray (native_messageSpace, messageSpace);
					JNIEnv.DeleteLocalRef (native_messageSpace);
				}
				global::System.GC.KeepAlive (messageSpace);
			}
		}

		static Delegate cb_sendBytes_IarrayBII;
#pragma warning disable 0169
		static Delegate GetSendBytes_IarrayBIIHandler ()
		{
			if (cb_sendBytes_IarrayBII == null)
				cb_sendBytes_IarrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILII_V) n_SendBytes_IarrayBII);
			return cb_sendBytes_IarrayBII;
		}

		/// <summary>
		/// Java-to-managed path for sendBytes. The buffer is copied back after the override runs,
		/// as in Comm_Write.
		/// </summary>
		static void n_SendBytes_IarrayBII (IntPtr jnienv, IntPtr native__this, int length, IntPtr native_message, int offset, int timeoutMs)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var message = (byte[])JNIEnv.GetArray (native_message, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SendBytes (length, message, offset, timeoutMs);
			if (message != null)
				JNIEnv.CopyArray (message, native_message);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java sendBytes with length, buffer, offset and timeout, the same order as
		/// ReceiveBytes. It has no result, and message is copied back from the Java array
		/// afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("sendBytes", "(I[BII)V", "GetSendBytes_IarrayBIIHandler")]
		public virtual unsafe void SendBytes (int length, byte[] message, int offset, int timeoutMs)
		{
			const string __id = "sendBytes.(I[BII)V";
			IntPtr native_message = JNIEnv.NewArray (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (length);
				__args [1] = new JniArgumentValue (native_message);
				__args [2] = new JniArgumentValue (offset);
				__args [3] = new JniArgumentValue (timeoutMs);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (message != null) {
					JNIEnv.CopyArray (native_message, message);
					JNIEnv.DeleteLocalRef (native_message);
				}
				global::System.GC.KeepAlive (message);
			}
		}

		static Delegate cb_shutdown;
#pragma warning disable 0169
		static Delegate GetShutdownHandler ()
		{
			if (cb_shutdown == null)
				cb_shutdown = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Shutdown);
			return cb_shutdown;
		}

		/// <summary>
		/// Java-to-managed path for shutdown.
		/// </summary>
		static void n_Shutdown (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.LlrpTransport __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.LlrpTransport> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Shutdown ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java shutdown with no arguments and no result.
		/// </summary>
		[global::Android.Runtime.Register ("shutdown", "()V", "GetShutdownHandler")]
		public virtual unsafe void Shutdown ()
		{
			const string __id = "shutdown.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='LlrpTransport']/constructor[@name='LlrpTransport' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;I)V", "")]
		public unsafe LlrpTransport (string host, int port) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached to this peer, so a second
			// Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// The Java copy of host is a local reference created before the try, so the finally
			// block always deletes it.
			IntPtr native_host = JNIEnv.NewString (host);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_host);
				__args [1] = new JniArgumentValue (port);
				// StartCreateInstance allocates the Java object for the runtime type from
				// GetType(). For a managed subclass, that runtime type selects the subclass's Java
				// class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I)V", GetType (), __args);
				// The handle is bound before FinishCreateInstance runs the Java constructor. Any
				// callback the constructor makes into an override therefore finds this peer
				// already attached.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I)V", this, __args);
			} finally {
					// Only the host string is released here. The new object's reference was handed
					// to the peer by SetHandle with TransferLocalRef.
					JNIEnv.DeleteLocalRef (native_host);
			}
		}

	}
}
