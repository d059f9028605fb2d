/*
 * Wraps the Java class com/communication/imp/NetPort so C# code can construct it with an address
 * string, and optionally a port, and then call its port methods. Every public member forwards to
 * the Java method or field through the shared static _members table, keyed by a name plus JNI
 * signature string. The reverse path also exists: each static n_ method is a callback that Java
 * can invoke, which finds the managed peer for the Java object and calls the matching virtual
 * member, so an override in a C# subclass can answer Java. The Get...Handler methods build those
 * callbacks once and cache them in the cb_ fields. Byte arrays cross in both directions as whole
 * copies, which are written back after each call so in-place reads and writes survive the
 * crossing.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Communication.Imp {
	/// <summary>
	/// DoNotGenerateAcw=true means the Java class already exists, so no extra Java wrapper class is
	/// produced for this type; the first Register argument must match the Java class path exactly
	/// or lookups fail.
	/// </summary>
	[global::Android.Runtime.Register ("com/communication/imp/NetPort", DoNotGenerateAcw=true)]
	public class NetPort : global::Java.Lang.Object, global::Com.Communication.Inf.ICommunication {
		/// <summary>
		/// Reads and writes the Java instance field named iswaiting directly, with no Java method
		/// call; the ".Z" suffix in the key is the JNI type code for boolean.
		/// </summary>
		[global::Android.Runtime.Register ("iswaiting")]
		public bool Iswaiting {
			get {
				// Each get asks the Java object for the current value, so a change made on the
				// Java side is seen at once and nothing is cached in C#.
				return _members.InstanceFields.GetBooleanValue ("iswaiting.Z", this);
			}
			set {
				// The set writes straight into the Java field; any Java code that reads the field
				// sees the new value on its next read.
				_members.InstanceFields.SetValue ("iswaiting.Z", this, value);
			}
		}

		/// <summary>
		/// Hides the base class_ref so code in this type gets the JNI class handle for NetPort
		/// rather than for java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class this type's member table, so base-class calls resolve against the
		/// NetPort Java class instead of java.lang.Object.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// JNI class handle the runtime compares against when deciding how a call on this object is
		/// dispatched.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass; it is the same managed type that _members was
		/// built with.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer says whether this
		/// wrapper takes over the reference it is given or leaves it with the caller.
		/// </summary>
		protected NetPort (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// One table shared by all instances; it maps "name.signature" ids to Java field and method
		/// ids and caches them, so each id string used below must match the Java member exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/communication/imp/NetPort", typeof (NetPort));
		/// <summary>
		/// Creates a new Java NetPort from an address string; the base call starts with no Java
		/// object, and one is attached below.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ///M:Com.Communication.Imp.NetPort.#ctor(System.String)
		NetPort (string ip) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached, the constructor stops here so that a second
			// Java object is not created for the same managed instance.
			if (Handle != global::System.IntPtr.Zero)
				return;


				// Turns the C# string into a JNI local reference; that reference must be freed,
				// which the finally block below does.
				IntPtr native_ip = global::Android.Runtime.JNIEnv.NewString (ip);

			try {
				// Room for exactly one constructor argument, matching the single String in the
				// signature.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_ip);
				// this.GetType() is passed so that a C# subclass can get an instance of its own
				// Java type rather than plain NetPort.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				// The handle is attached before FinishCreateInstance runs the Java constructor, so
				// the managed peer already exists if that constructor calls back into C#.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
							// Runs even when construction throws, so the string's local reference
							// is never leaked; JNI local reference slots are limited per native
							// frame.
							global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ip);
						}
		}

		/// <summary>
		/// Same steps as the one-argument constructor, but it picks the (String, int) Java
		/// constructor; port goes across as a plain int with no range check here.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;I)V", "")]
		public unsafe ///M:Com.Communication.Imp.NetPort.#ctor(System.String,System.Int32)
		NetPort (string ip, int port) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != global::System.IntPtr.Zero)
				return;


				IntPtr native_ip = global::Android.Runtime.JNIEnv.NewString (ip);

			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_ip);
				__args [1] = new global::Java.Interop.JniArgumentValue (port);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I)V", this.GetType (), __args);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I)V", this, __args);
			} finally {
							global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ip);
						}
		}

		/// <summary>
		/// Cached callback delegates, one per Java method that C# can override; each stays null
		/// until its Get...Handler is first called and then holds one delegate.
		/// </summary>
		static Delegate cb_IsPortOpen;
		static Delegate cb_Comm_Clear;
		static Delegate cb_Comm_Close;
		static Delegate cb_Comm_EventObject;
		static Delegate cb_Comm_GetAddr;
		static Delegate cb_Comm_GetBaudRate;
		static Delegate cb_Comm_GetParam_Ljava_lang_String_;
		static Delegate cb_Comm_Open;
		static Delegate cb_Comm_Read;
		static Delegate cb_Comm_Read_arrayBII;
		static Delegate cb_Comm_ResetStatistics;
		static Delegate cb_Comm_SetAddr_Ljava_lang_Object_;
		static Delegate cb_Comm_SetBaudRate_I;
		static Delegate cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;
		static Delegate cb_Comm_SetReadTimeout_I;
		static Delegate cb_Comm_SetWriteTimeout_I;
		static Delegate cb_Comm_Write_arrayBII;
		static Delegate cb_flush;
		static Delegate cb_receiveBytes_IarrayBII;
		static Delegate cb_sendBytes_IarrayBII;
		static Delegate cb_shutdown;
#pragma warning disable 0169
		/// <summary>
		/// Returns the callback named in the Register attribute on IsPortOpen; the delegate is
		/// built on the first call and reused afterwards, so the same wrapped callback is handed
		/// out each time.
		/// </summary>
		static Delegate GetIsPortOpenHandler ()
		{
			if (cb_IsPortOpen == null)
				cb_IsPortOpen = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsPortOpen);
			return cb_IsPortOpen;
		}

		/// <summary>
		/// Java calls this when it invokes IsPortOpen on a C# peer; DoNotTransfer leaves the
		/// incoming this reference owned by Java, and the lookup yields the managed object, whose
		/// virtual property then decides the result.
		/// </summary>
		static bool n_IsPortOpen (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.IsPortOpen;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the port state from the Java object; there is no field in C# behind it.
		/// </summary>
		public virtual unsafe bool IsPortOpen {
			[global::Android.Runtime.Register ("IsPortOpen", "()Z", "GetIsPortOpenHandler")]
			get {
				// The id is the key under which _members caches the Java method id, and it must
				// equal the Java name and signature.
				const string __id = "IsPortOpen.()Z";
				try {
					// A zero-length argument block, because the Java method takes no arguments.
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
					// For a plain NetPort this is an ordinary virtual Java call; for a C# subclass
					// the library calls the NetPort Java method non-virtually, so a subclass
					// override that calls base does not loop back through n_IsPortOpen.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_ClearHandler ()
		{
			if (cb_Comm_Clear == null)
				cb_Comm_Clear = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Comm_Clear);
			return cb_Comm_Clear;
		}

		/// <summary>
		/// Entry point from Java for Comm_Clear on a C# peer; it looks up the managed object and
		/// calls its virtual method, which can be overridden.
		/// </summary>
		static void n_Comm_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Comm_Clear ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java Comm_Clear with no arguments and no result.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Clear", "()V", "GetComm_ClearHandler")]
		public virtual unsafe void Comm_Clear ()
		{
			const string __id = "Comm_Clear.()V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_CloseHandler ()
		{
			if (cb_Comm_Close == null)
				cb_Comm_Close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Comm_Close);
			return cb_Comm_Close;
		}

		/// <summary>
		/// Entry point from Java for Comm_Close; it works the same way as n_Comm_Clear.
		/// </summary>
		static void n_Comm_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Comm_Close ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java Comm_Close; any exception raised on the Java side comes out of this
		/// call.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Close", "()V", "GetComm_CloseHandler")]
		public virtual unsafe void Comm_Close ()
		{
			const string __id = "Comm_Close.()V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_EventObjectHandler ()
		{
			if (cb_Comm_EventObject == null)
				cb_Comm_EventObject = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_EventObject);
			return cb_Comm_EventObject;
		}

		/// <summary>
		/// The managed result goes back to Java as a new local reference; a null result becomes a
		/// zero handle, that is, Java null.
		/// </summary>
		static IntPtr n_Comm_EventObject (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Comm_EventObject ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns whatever object the Java side gives back, wrapped as a Java.Lang.Object.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_EventObject", "()Ljava/lang/Object;", "GetComm_EventObjectHandler")]
		public virtual unsafe global::Java.Lang.Object Comm_EventObject ()
		{
			const string __id = "Comm_EventObject.()Ljava/lang/Object;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef gives the returned local reference to the wrapper, so no local
				// reference is left behind after the call.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_GetAddrHandler ()
		{
			if (cb_Comm_GetAddr == null)
				cb_Comm_GetAddr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_GetAddr);
			return cb_Comm_GetAddr;
		}

		/// <summary>
		/// The C# string result is copied into a new Java string for the Java caller.
		/// </summary>
		static IntPtr n_Comm_GetAddr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Comm_GetAddr ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns the Java side's address value as a C# string.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_GetAddr", "()Ljava/lang/String;", "GetComm_GetAddrHandler")]
		public virtual unsafe string Comm_GetAddr ()
		{
			const string __id = "Comm_GetAddr.()Ljava/lang/String;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the Java string into a managed string and frees the local reference; a
				// null Java result gives a null string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_GetBaudRateHandler ()
		{
			if (cb_Comm_GetBaudRate == null)
				cb_Comm_GetBaudRate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Comm_GetBaudRate);
			return cb_Comm_GetBaudRate;
		}

		/// <summary>
		/// An int result needs no conversion and goes back to Java as it is.
		/// </summary>
		static int n_Comm_GetBaudRate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.Comm_GetBaudRate ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("Comm_GetBaudRate", "()I", "GetComm_GetBaudRateHandler")]
		public virtual unsafe int Comm_GetBaudRate ()
		{
			const string __id = "Comm_GetBaudRate.()I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_GetParam_Ljava_lang_String_Handler ()
		{
			if (cb_Comm_GetParam_Ljava_lang_String_ == null)
				cb_Comm_GetParam_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Comm_GetParam_Ljava_lang_String_);
			return cb_Comm_GetParam_Ljava_lang_String_;
		}

		/// <summary>
		/// Java owns the incoming key reference (DoNotTransfer), so only a managed copy of the text
		/// is made before the override is called.
		/// </summary>
		static IntPtr n_Comm_GetParam_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Comm_GetParam (key));
		}
#pragma warning restore 0169

		/// <summary>
		/// Looks up a parameter on the Java side by key and returns it as a Java.Lang.Object.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_GetParam", "(Ljava/lang/String;)Ljava/lang/Object;", "GetComm_GetParam_Ljava_lang_String_Handler")]
		public virtual unsafe global::Java.Lang.Object Comm_GetParam (string key)
		{
			const string __id = "Comm_GetParam.(Ljava/lang/String;)Ljava/lang/Object;";

				// The key becomes a local reference for the length of the call and is freed in the
				// finally block.
				IntPtr native_key = JNIEnv.NewString (key);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_OpenHandler ()
		{
			if (cb_Comm_Open == null)
				cb_Comm_Open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_Comm_Open);
			return cb_Comm_Open;
		}

		static bool n_Comm_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.Comm_Open ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Asks the Java side to open the port and returns its boolean answer as it is.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Open", "()Z", "GetComm_OpenHandler")]
		public virtual unsafe bool Comm_Open ()
		{
			const string __id = "Comm_Open.()Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_ReadHandler ()
		{
			if (cb_Comm_Read == null)
				cb_Comm_Read = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Comm_Read);
			return cb_Comm_Read;
		}

		/// <summary>
		/// The managed byte[] result is copied into a new Java byte[] that is returned to Java.
		/// </summary>
		static IntPtr n_Comm_Read (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.NewArray (__this.Comm_Read ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns a fresh managed copy of the byte array the Java side produced.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Read", "()[B", "GetComm_ReadHandler")]
		public virtual unsafe byte[] Comm_Read ()
		{
			const string __id = "Comm_Read.()[B";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the Java byte[] into a new managed byte[] and frees the local reference;
				// the result holds no link to the Java array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_Read_arrayBIIHandler ()
		{
			if (cb_Comm_Read_arrayBII == null)
				cb_Comm_Read_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_Comm_Read_arrayBII);
			return cb_Comm_Read_arrayBII;
		}

		/// <summary>
		/// Java's buffer is copied into a managed array, the override fills it, and then it is
		/// copied back so the Java caller sees the bytes. For example, with an 8-byte buffer,
		/// offset 2 and length 4, the override writes bytes 2 to 5 in the copy, and all 8 bytes go
		/// back to Java.
		/// </summary>
		static int n_Comm_Read_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_messageSpace, int offset, int length)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] messageSpace = (byte[]) JNIEnv.GetArray (native_messageSpace, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.Comm_Read (messageSpace, offset, length);
			if (messageSpace != null)
				JNIEnv.CopyArray (messageSpace, native_messageSpace);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads into messageSpace starting at offset; offset and length pass through unchanged, so
		/// this wrapper does no range check of its own, and the int result is whatever the Java
		/// side returns.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Read", "([BII)I", "GetComm_Read_arrayBIIHandler")]
		public virtual unsafe int Comm_Read (byte[] messageSpace, int offset, int length)
		{
			const string __id = "Comm_Read.([BII)I";

				// The whole managed array is copied into a new Java array, not just the slice from
				// offset to offset+length.
				IntPtr native_messageSpace = global::Android.Runtime.JNIEnv.NewArray (messageSpace);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_messageSpace);
				__args [1] = new global::Java.Interop.JniArgumentValue (offset);
				__args [2] = new global::Java.Interop.JniArgumentValue (length);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// After the call, and also when it throws, the Java array is copied back into
				// messageSpace so that bytes read in Java show up in the caller's buffer; without
				// this step the caller's array would stay unchanged.
				if (messageSpace != null) {
					if (native_messageSpace != IntPtr.Zero)
						global::Android.Runtime.JNIEnv.CopyArray (native_messageSpace, messageSpace);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_messageSpace);
				}
				// Keeps the managed array reachable until the copy-back has finished.
				global::System.GC.KeepAlive (messageSpace);
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_ResetStatisticsHandler ()
		{
			if (cb_Comm_ResetStatistics == null)
				cb_Comm_ResetStatistics = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Comm_ResetStatistics);
			return cb_Comm_ResetStatistics;
		}

		/// <summary>
		/// The override's int result goes straight back to Java.
		/// </summary>
		static int n_Comm_ResetStatistics (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.Comm_ResetStatistics ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("Comm_ResetStatistics", "()I", "GetComm_ResetStatisticsHandler")]
		public virtual unsafe int Comm_ResetStatistics ()
		{
			const string __id = "Comm_ResetStatistics.()I";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_SetAddr_Ljava_lang_Object_Handler ()
		{
			if (cb_Comm_SetAddr_Ljava_lang_Object_ == null)
				cb_Comm_SetAddr_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Comm_SetAddr_Ljava_lang_Object_);
			return cb_Comm_SetAddr_Ljava_lang_Object_;
		}

		static bool n_Comm_SetAddr_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// A null native_obj gives a null obj; otherwise it is the managed wrapper for that
			// Java object, and Java keeps ownership of the reference.
			global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_SetAddr (obj);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes obj to the Java side and returns Java's boolean result; obj may be null.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetAddr", "(Ljava/lang/Object;)Z", "GetComm_SetAddr_Ljava_lang_Object_Handler")]
		public virtual unsafe bool Comm_SetAddr (global::Java.Lang.Object obj)
		{
			const string __id = "Comm_SetAddr.(Ljava/lang/Object;)Z";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null obj is sent as a zero handle, which Java sees as null; otherwise the
				// object's own JNI handle is passed.
				__args [0] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps obj alive until the call returns, so its handle cannot be freed while Java
				// is still using it.
				global::System.GC.KeepAlive (obj);
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_SetBaudRate_IHandler ()
		{
			if (cb_Comm_SetBaudRate_I == null)
				cb_Comm_SetBaudRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetBaudRate_I);
			return cb_Comm_SetBaudRate_I;
		}

		static void n_Comm_SetBaudRate_I (IntPtr jnienv, IntPtr native__this, int baud)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetBaudRate (baud);
		}
#pragma warning restore 0169

		/// <summary>
		/// The value is passed to Java unchanged, with no check here against allowed rates.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetBaudRate", "(I)V", "GetComm_SetBaudRate_IHandler")]
		public virtual unsafe void Comm_SetBaudRate (int baud)
		{
			const string __id = "Comm_SetBaudRate.(I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (baud);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_SetParam_Ljava_lang_String_Ljava_lang_Object_Handler ()
		{
			if (cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ == null)
				cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_);
			return cb_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_;
		}

		/// <summary>
		/// Both arguments are turned into managed values before the override is called; the key
		/// becomes a copied string and the value becomes a wrapper that does not own Java's
		/// reference.
		/// </summary>
		static bool n_Comm_SetParam_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_obj)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
			return __this.Comm_SetParam (key, obj);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sets a keyed parameter on the Java side and returns Java's boolean result.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetParam", "(Ljava/lang/String;Ljava/lang/Object;)Z", "GetComm_SetParam_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public virtual unsafe bool Comm_SetParam (string key, global::Java.Lang.Object obj)
		{
			const string __id = "Comm_SetParam.(Ljava/lang/String;Ljava/lang/Object;)Z";

				IntPtr native_key = JNIEnv.NewString (key);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_key);
				// Same null-to-zero handling as in Comm_SetAddr; obj is kept alive by the finally
				// block.
				__args [1] = new global::Java.Interop.JniArgumentValue ((obj == null) ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
				global::System.GC.KeepAlive (obj);
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_SetReadTimeout_IHandler ()
		{
			if (cb_Comm_SetReadTimeout_I == null)
				cb_Comm_SetReadTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetReadTimeout_I);
			return cb_Comm_SetReadTimeout_I;
		}

		static void n_Comm_SetReadTimeout_I (IntPtr jnienv, IntPtr native__this, int millseconds)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetReadTimeout (millseconds);
		}
#pragma warning restore 0169

		/// <summary>
		/// The argument passes to Java unchanged; any meaning given to zero or negative values
		/// belongs to the Java side.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetReadTimeout", "(I)V", "GetComm_SetReadTimeout_IHandler")]
		public virtual unsafe void Comm_SetReadTimeout (int millseconds)
		{
			const string __id = "Comm_SetReadTimeout.(I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (millseconds);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_SetWriteTimeout_IHandler ()
		{
			if (cb_Comm_SetWriteTimeout_I == null)
				cb_Comm_SetWriteTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Comm_SetWriteTimeout_I);
			return cb_Comm_SetWriteTimeout_I;
		}

		static void n_Comm_SetWriteTimeout_I (IntPtr jnienv, IntPtr native__this, int millseconds)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Comm_SetWriteTimeout (millseconds);
		}
#pragma warning restore 0169

		/// <summary>
		/// Works the same way as Comm_SetReadTimeout, but calls the Java write-timeout method.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_SetWriteTimeout", "(I)V", "GetComm_SetWriteTimeout_IHandler")]
		public virtual unsafe void Comm_SetWriteTimeout (int millseconds)
		{
			const string __id = "Comm_SetWriteTimeout.(I)V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (millseconds);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetComm_Write_arrayBIIHandler ()
		{
			if (cb_Comm_Write_arrayBII == null)
				cb_Comm_Write_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_Comm_Write_arrayBII);
			return cb_Comm_Write_arrayBII;
		}

		/// <summary>
		/// The incoming array is copied to managed memory and, after the override returns, copied
		/// back, so any change the override makes to message also reaches Java's array.
		/// </summary>
		static int n_Comm_Write_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_message, int offset, int length)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] message = (byte[]) JNIEnv.GetArray (native_message, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.Comm_Write (message, offset, length);
			if (message != null)
				JNIEnv.CopyArray (message, native_message);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the slice of message starting at offset for length bytes; the whole array is
		/// copied across both ways, and the int result comes from Java.
		/// </summary>
		[global::Android.Runtime.Register ("Comm_Write", "([BII)I", "GetComm_Write_arrayBIIHandler")]
		public virtual unsafe int Comm_Write (byte[] message, int offset, int length)
		{
			const string __id = "Comm_Write.([BII)I";

				IntPtr native_message = global::Android.Runtime.JNIEnv.NewArray (message);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_message);
				__args [1] = new global::Java.Interop.JniArgumentValue (offset);
				__args [2] = new global::Java.Interop.JniArgumentValue (length);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// The Java copy is written back into message after the call, so any change Java
				// makes to the array is visible to the caller.
				if (message != null) {
					if (native_message != IntPtr.Zero)
						global::Android.Runtime.JNIEnv.CopyArray (native_message, message);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
				}
				global::System.GC.KeepAlive (message);
			}
		}

#pragma warning disable 0169
		static Delegate GetFlushHandler ()
		{
			if (cb_flush == null)
				cb_flush = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Flush);
			return cb_flush;
		}

		/// <summary>
		/// Java's lowercase flush maps onto the C# Flush; the Register attribute keeps the Java
		/// name.
		/// </summary>
		static void n_Flush (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Flush ();
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("flush", "()V", "GetFlushHandler")]
		public virtual unsafe void Flush ()
		{
			const string __id = "flush.()V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetReceiveBytes_IarrayBIIHandler ()
		{
			if (cb_receiveBytes_IarrayBII == null)
				cb_receiveBytes_IarrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILII_L) n_ReceiveBytes_IarrayBII);
			return cb_receiveBytes_IarrayBII;
		}

		/// <summary>
		/// Java's argument order is length, buffer, offset, timeout. The override's returned array
		/// goes back as a new Java array, and the buffer is copied back as well, so Java receives
		/// both outputs.
		/// </summary>
		static IntPtr n_ReceiveBytes_IarrayBII (IntPtr jnienv, IntPtr native__this, int length, IntPtr native_messageSpace, int offset, int timeoutMillis)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] messageSpace = (byte[]) JNIEnv.GetArray (native_messageSpace, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = JNIEnv.NewArray (__this.ReceiveBytes (length, messageSpace, offset, timeoutMillis));
			if (messageSpace != null)
				JNIEnv.CopyArray (messageSpace, native_messageSpace);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Gives two results: the returned byte[] and whatever Java wrote into messageSpace, which
		/// is copied back in the finally block.
		/// </summary>
		[global::Android.Runtime.Register ("receiveBytes", "(I[BII)[B", "GetReceiveBytes_IarrayBIIHandler")]
		public virtual unsafe byte[] ReceiveBytes (int length, byte[] messageSpace, int offset, int timeoutMillis)
		{
			const string __id = "receiveBytes.(I[BII)[B";

				// The whole buffer is copied into Java; offset, length and timeoutMillis pass
				// through unchanged.
				IntPtr native_messageSpace = JNIEnv.NewArray (messageSpace);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (length);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_messageSpace);
				__args [2] = new global::Java.Interop.JniArgumentValue (offset);
				__args [3] = new global::Java.Interop.JniArgumentValue (timeoutMillis);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned Java array becomes a separate managed array; it is not the same
				// object as messageSpace.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// The copy-back happens even when the Java call throws, so messageSpace always
				// reflects the Java array's last state.
				if (messageSpace != null) {
					if (native_messageSpace != IntPtr.Zero)
						JNIEnv.CopyArray (native_messageSpace, messageSpace);
					JNIEnv.DeleteLocalRef (native_messageSpace);
				}
				GC.KeepAlive (messageSpace);
			}
		}

#pragma warning disable 0169
		static Delegate GetSendBytes_IarrayBIIHandler ()
		{
			if (cb_sendBytes_IarrayBII == null)
				cb_sendBytes_IarrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILII_V) n_SendBytes_IarrayBII);
			return cb_sendBytes_IarrayBII;
		}

		/// <summary>
		/// Works like n_ReceiveBytes_IarrayBII but returns nothing; the buffer is still copied back
		/// after the override runs.
		/// </summary>
		static void n_SendBytes_IarrayBII (IntPtr jnienv, IntPtr native__this, int length, IntPtr native_message, int offset, int timeoutMs)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] message = (byte[]) JNIEnv.GetArray (native_message, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SendBytes (length, message, offset, timeoutMs);
			if (message != null)
				JNIEnv.CopyArray (message, native_message);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends from message using Java's argument order of length, buffer, offset and timeout;
		/// the array is copied into Java and back again afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("sendBytes", "(I[BII)V", "GetSendBytes_IarrayBIIHandler")]
		public virtual unsafe void SendBytes (int length, byte[] message, int offset, int timeoutMs)
		{
			const string __id = "sendBytes.(I[BII)V";

				IntPtr native_message = JNIEnv.NewArray (message);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (length);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_message);
				__args [2] = new global::Java.Interop.JniArgumentValue (offset);
				__args [3] = new global::Java.Interop.JniArgumentValue (timeoutMs);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (message != null) {
					if (native_message != IntPtr.Zero)
						JNIEnv.CopyArray (native_message, message);
					JNIEnv.DeleteLocalRef (native_message);
				}
				GC.KeepAlive (message);
			}
		}

#pragma warning disable 0169
		static Delegate GetShutdownHandler ()
		{
			if (cb_shutdown == null)
				cb_shutdown = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Shutdown);
			return cb_shutdown;
		}

		/// <summary>
		/// Entry point from Java for shutdown on a C# peer; it calls the virtual Shutdown.
		/// </summary>
		static void n_Shutdown (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Communication.Imp.NetPort __this = global::Java.Lang.Object.GetObject<global::Com.Communication.Imp.NetPort> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Shutdown ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java shutdown method; this managed wrapper object stays in place after
		/// the call.
		/// </summary>
		[global::Android.Runtime.Register ("shutdown", "()V", "GetShutdownHandler")]
		public virtual unsafe void Shutdown ()
		{
			const string __id = "shutdown.()V";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

	}
}
