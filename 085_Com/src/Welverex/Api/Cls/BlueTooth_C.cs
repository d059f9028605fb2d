/*
 * Lets managed code drive a Java class that is built from an Android BluetoothAdapter, and lets
 * Java calls reach managed overrides of that class's methods. Each instance method has three
 * parts. A public virtual wrapper turns the arguments into JNI values and calls the Java method
 * through the shared _members table, using a name-plus-signature id. A static n_ callback and a
 * Get...Handler go the other way: the handler builds the callback's delegate once, caches it, and
 * is named in the method's Register attribute. Strings and byte arrays become JNI local references
 * that last for one call and are released in finally blocks. Non-null byte arrays are copied back
 * after each call in both directions. The nested CodeE wraps a Java enum, and NearBlueToothInfo
 * wraps two string fields of a Java inner class whose constructor needs a BlueTooth_C.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Welverex.Api.Cls {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']"
	[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth_C", DoNotGenerateAcw=true)]
	public partial class BlueTooth_C : global::Java.Lang.Object {
		
		/// <summary>
		/// Member lookup table for the Java class com/welverex/api/cls/BlueTooth_C. Every wrapper
		/// below hands it an id string made of the Java member name and JNI signature, and it
		/// resolves the matching Java member from that. The ids are plain strings, so a mismatch
		/// with the Java class is not caught when compiling.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth_C", typeof (BlueTooth_C));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the same _members table that the wrappers
		/// use.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base Java.Lang.Object this binding's Java
		/// class and managed type. The base class compares them with an instance's actual type to
		/// tell this exact type apart from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped rather than created. The transfer value
		/// says whether this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected BlueTooth_C (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/constructor[@name='BlueTooth_C' and count(parameter)=1 and parameter[1][@type='android.bluetooth.BluetoothAdapter']]"
		[Register (".ctor", "(Landroid/bluetooth/BluetoothAdapter;)V", "")]
		public unsafe BlueTooth_C (global::Android.Bluetooth.BluetoothAdapter ba)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java constructor: it takes one BluetoothAdapter and returns
			// void.
			const string __id = "(Landroid/bluetooth/BluetoothAdapter;)V";
			
			// A non-zero handle means a Java peer is already attached to this object, so creating
			// a second Java instance here would orphan one of them.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;
			
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null adapter is passed to Java as a null reference. What that means is up to
				// the Java constructor.
				__args [0] = new JniArgumentValue (ba == null ? IntPtr.Zero : ((global::Java.Lang.Object) ba).Handle);
				// The runtime type is passed, not typeof(BlueTooth_C). This lets a managed
				// subclass get an instance of its own Java peer type instead of the plain Java
				// class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// The local reference from the create step is handed to this object, which takes
				// it over. The handle must be set here because FinishCreateInstance runs against
				// this object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps the managed adapter wrapper alive until the JNI call has used its handle.
				// Otherwise the GC could collect it and release that Java reference in the middle
				// of the call.
				GC.KeepAlive (ba);
			}
		}
		
		/// <summary>
		/// Cached delegate for n_GetCurStatus. It stays null until GetGetCurStatusHandler is first
		/// called.
		/// </summary>
		private static Delegate cb_GetCurStatus;
		
#pragma warning disable 0169
		/// <summary>
		/// This name appears in the Register attribute on CurStatus, so it is looked up when
		/// Java-to-managed calls are wired for a managed subclass. The null check builds the
		/// delegate once and hands back the same instance afterwards.
		/// </summary>
		static Delegate GetGetCurStatusHandler ()
		{
			if (cb_GetCurStatus == null)
				cb_GetCurStatus = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetCurStatus);
			return cb_GetCurStatus;
		}
		
		/// <summary>
		/// Entry point for Java calls to GetCurStatus. It finds the managed peer without taking
		/// ownership of the caller's reference, then reads CurStatus virtually so an override runs.
		/// The result goes back to Java as a new string reference.
		/// </summary>
		static IntPtr n_GetCurStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CurStatus);
		}
#pragma warning restore 0169
		
		/// <summary>
		/// Maps to the Java method GetCurStatus, which takes no arguments and returns a String.
		/// </summary>
		public virtual unsafe string CurStatus {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='GetCurStatus' and count(parameter)=0]"
			[Register ("GetCurStatus", "()Ljava/lang/String;", "GetGetCurStatusHandler")]
			get {
				const string __id = "GetCurStatus.()Ljava/lang/String;";
				// Virtual dispatch, so an override in a Java subclass of the peer also runs. The
				// argument pointer is null because the method has no parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned local reference is released once the managed string has been made.
				// A null Java string comes back as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Cached delegate for n_ConnectWelverex, created on first request by the handler below.
		/// </summary>
		static Delegate cb_ConnectWelverex_Ljava_lang_String_;
		
#pragma warning disable 0169
		static Delegate GetConnectWelverex_Ljava_lang_String_Handler ()
		{
			if (cb_ConnectWelverex_Ljava_lang_String_ == null)
				cb_ConnectWelverex_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_ConnectWelverex_Ljava_lang_String_);
			return cb_ConnectWelverex_Ljava_lang_String_;
		}
		
		/// <summary>
		/// The Java caller still owns native_address, so it is read with DoNotTransfer and never
		/// deleted here. The override's int result goes back to Java unchanged.
		/// </summary>
		static int n_ConnectWelverex_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_address)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string address = JNIEnv.GetString (native_address, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.ConnectWelverex (address);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='ConnectWelverex' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("ConnectWelverex", "(Ljava/lang/String;)I", "GetConnectWelverex_Ljava_lang_String_Handler")]
		public virtual unsafe int ConnectWelverex (string address)
		{
			// The int result of the Java method is returned as is. This wrapper gives no meaning
			// to particular values.
			const string __id = "ConnectWelverex.(Ljava/lang/String;)I";
			// Makes a new Java string local reference for this call. A null address becomes a null
			// Java reference.
			IntPtr native_address = JNIEnv.NewString (address);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_address);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// The delete sits in finally, so the local reference is freed even if the Java
				// method throws. JNI local reference slots are limited, and repeated calls would
				// otherwise pile them up.
				JNIEnv.DeleteLocalRef (native_address);
			}
		}
		
		/// <summary>
		/// Cached delegate for n_DisconnectWelverex, built once on first request.
		/// </summary>
		static Delegate cb_DisconnectWelverex;
		
#pragma warning disable 0169
		static Delegate GetDisconnectWelverexHandler ()
		{
			if (cb_DisconnectWelverex == null)
				cb_DisconnectWelverex = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DisconnectWelverex);
			return cb_DisconnectWelverex;
		}
		
		/// <summary>
		/// Forwards a Java call to the managed DisconnectWelverex, so a managed override handles
		/// it, and passes its int back unchanged.
		/// </summary>
		static int n_DisconnectWelverex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.DisconnectWelverex ();
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='DisconnectWelverex' and count(parameter)=0]"
		[Register ("DisconnectWelverex", "()I", "GetDisconnectWelverexHandler")]
		public virtual unsafe int DisconnectWelverex ()
		{
			const string __id = "DisconnectWelverex.()I";
			// Takes no parameters, so no argument block is allocated. Java's int result is
			// returned without any check.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
		
		/// <summary>
		/// Cached delegate for n_OpenWelverex, built once on first request.
		/// </summary>
		static Delegate cb_OpenWelverex;
		
#pragma warning disable 0169
		static Delegate GetOpenWelverexHandler ()
		{
			if (cb_OpenWelverex == null)
				cb_OpenWelverex = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_OpenWelverex);
			return cb_OpenWelverex;
		}
		
		/// <summary>
		/// Forwards a Java call to the managed OpenWelverex and returns the override's int to Java.
		/// </summary>
		static int n_OpenWelverex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.OpenWelverex ();
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='OpenWelverex' and count(parameter)=0]"
		[Register ("OpenWelverex", "()I", "GetOpenWelverexHandler")]
		public virtual unsafe int OpenWelverex ()
		{
			const string __id = "OpenWelverex.()I";
			// The same no-argument virtual int call as DisconnectWelverex, here on the Java method
			// OpenWelverex.
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
		
		/// <summary>
		/// Cached delegate for n_RevdWelverex_arrayBII. Its delegate type takes two pointers, one
		/// reference and two ints, and returns an int.
		/// </summary>
		static Delegate cb_RevdWelverex_arrayBII;
		
#pragma warning disable 0169
		static Delegate GetRevdWelverex_arrayBIIHandler ()
		{
			if (cb_RevdWelverex_arrayBII == null)
				cb_RevdWelverex_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_RevdWelverex_arrayBII);
			return cb_RevdWelverex_arrayBII;
		}
		
		/// <summary>
		/// Java calls enter here only for a managed subclass that overrides RevdWelverex. The Java array
		/// is copied into a new managed array, so after the override returns the managed contents
		/// are copied back, because the Java caller reads the reply from its own array. Without
		/// that copy-back the bytes received would be lost.
		/// </summary>
		static int n_RevdWelverex_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_buffer, int offset, int length)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null Java array yields a null managed array. The copy-back below is guarded for
			// that case.
			byte[] buffer = (byte[]) JNIEnv.GetArray (native_buffer, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.RevdWelverex (buffer, offset, length);
			if (buffer != null)
				JNIEnv.CopyArray (buffer, native_buffer);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='RevdWelverex' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("RevdWelverex", "([BII)I", "GetRevdWelverex_arrayBIIHandler")]
		public virtual unsafe int RevdWelverex (byte[] buffer, int offset, int length)
		{
			const string __id = "RevdWelverex.([BII)I";
			// Copies the whole managed buffer into a new Java array. The offset and length go to
			// Java unchanged, and this wrapper does no bounds check.
			IntPtr native_buffer = JNIEnv.NewArray (buffer);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_buffer);
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				// For example, with buffer = new byte[64], offset 10 and length 20, Java gets a
				// 64-element array and the two ints. Whatever the Java method writes anywhere in
				// that array is copied back, not just positions 10 to 29.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// With a null buffer there is nothing to copy back into, so both the copy and the
				// delete are skipped.
				if (buffer != null) {
					// The Java array is copied into the caller's buffer before the reference is
					// deleted, because the handle is no longer valid after DeleteLocalRef. This
					// copy is how bytes written by the Java method reach the managed caller.
					JNIEnv.CopyArray (native_buffer, buffer);
					JNIEnv.DeleteLocalRef (native_buffer);
				}
				// Keeps the managed buffer alive until the JNI work on it is complete.
				GC.KeepAlive (buffer);
			}
		}
		
		/// <summary>
		/// Cached delegate for n_SendWelverex_Ljava_lang_String_, built once on first request.
		/// </summary>
		static Delegate cb_SendWelverex_Ljava_lang_String_;
		
#pragma warning disable 0169
		static Delegate GetSendWelverex_Ljava_lang_String_Handler ()
		{
			if (cb_SendWelverex_Ljava_lang_String_ == null)
				cb_SendWelverex_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_SendWelverex_Ljava_lang_String_);
			return cb_SendWelverex_Ljava_lang_String_;
		}
		
		/// <summary>
		/// Reads the Java string without taking ownership, because the Java caller still owns that
		/// reference. It then runs the managed SendWelverex and returns its int.
		/// </summary>
		static int n_SendWelverex_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string data = JNIEnv.GetString (native_data, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.SendWelverex (data);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='SendWelverex' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("SendWelverex", "(Ljava/lang/String;)I", "GetSendWelverex_Ljava_lang_String_Handler")]
		public virtual unsafe int SendWelverex (string data)
		{
			// Returns the Java method's int unchanged. A null data string is sent as a null Java
			// reference.
			const string __id = "SendWelverex.(Ljava/lang/String;)I";
			// This is the same local-reference rule as ConnectWelverex. The string lives only for this
			// one call.
			IntPtr native_data = JNIEnv.NewString (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_data);
			}
		}
		
		/// <summary>
		/// Cached delegate for n_SendData_arrayBII, built once on first request.
		/// </summary>
		static Delegate cb_SendData_arrayBII;
		
#pragma warning disable 0169
		static Delegate GetSendData_arrayBIIHandler ()
		{
			if (cb_SendData_arrayBII == null)
				cb_SendData_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_I) n_SendData_arrayBII);
			return cb_SendData_arrayBII;
		}
		
		/// <summary>
		/// As with RevdWelverex, a managed override gets a managed copy of the Java array. Any
		/// changes it makes are written back to the Java caller's array before returning.
		/// </summary>
		static int n_SendData_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_sendata, int off, int len)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] sendata = (byte[]) JNIEnv.GetArray (native_sendata, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.SendData (sendata, off, len);
			if (sendata != null)
				JNIEnv.CopyArray (sendata, native_sendata);
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='SendData' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("SendData", "([BII)I", "GetSendData_arrayBIIHandler")]
		public virtual unsafe int SendData (byte[] sendata, int off, int len)
		{
			const string __id = "SendData.([BII)I";
			// The whole array is copied each way, not just the range starting at off. For example,
			// a 1000-byte array with off 100 and len 50 still moves all 1000 bytes to Java and
			// back.
			IntPtr native_sendata = JNIEnv.NewArray (sendata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_sendata);
				__args [1] = new JniArgumentValue (off);
				__args [2] = new JniArgumentValue (len);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// This has the same null rule as RevdWelverex: a null payload gets no copy-back and no
				// delete.
				if (sendata != null) {
					// The copy-back runs even though the data goes out, so any change the Java
					// method makes to its array shows up in sendata.
					JNIEnv.CopyArray (native_sendata, sendata);
					JNIEnv.DeleteLocalRef (native_sendata);
				}
				// Keeps sendata reachable until the JNI copy and delete are done.
				GC.KeepAlive (sendata);
			}
		}
		
		/// <summary>
		/// Cached delegate for n_SetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_, built once on
		/// first request.
		/// </summary>
		static Delegate cb_SetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_;
		
#pragma warning disable 0169
		static Delegate GetSetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_Handler ()
		{
			if (cb_SetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_ == null)
				cb_SetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_);
			return cb_SetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_;
		}
		
		/// <summary>
		/// Forwards a Java SetCode call to the managed method, which may be overridden. It has no
		/// return value.
		/// </summary>
		static void n_SetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_ (IntPtr jnienv, IntPtr native__this, IntPtr native_code)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java enum reference as a CodeE without taking ownership. A null Java
			// argument becomes null.
			global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE code = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE> (native_code, JniHandleOwnership.DoNotTransfer);
			__this.SetCode (code);
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='SetCode' and count(parameter)=1 and parameter[1][@type='com.welverex.api.cls.BlueTooth_C.CodeE']]"
		[Register ("SetCode", "(Lcom/welverex/api/cls/BlueTooth_C$CodeE;)V", "GetSetCode_Lcom_welverex_api_cls_BlueTooth_C_CodeE_Handler")]
		public virtual unsafe void SetCode (global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE code)
		{
			const string __id = "SetCode.(Lcom/welverex/api/cls/BlueTooth_C$CodeE;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null code is passed to Java as a null reference, and no managed check is made
				// first.
				__args [0] = new JniArgumentValue (code == null ? IntPtr.Zero : ((global::Java.Lang.Object) code).Handle);
				// The Java method returns void, so nothing comes back except a possible exception.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the CodeE wrapper alive until Java has received its handle.
				GC.KeepAlive (code);
			}
		}
		
		/// <summary>
		/// Cached delegate for n_StartFindWelverex, built once on first request.
		/// </summary>
		static Delegate cb_StartFindWelverex;
		
#pragma warning disable 0169
		static Delegate GetStartFindWelverexHandler ()
		{
			if (cb_StartFindWelverex == null)
				cb_StartFindWelverex = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_StartFindWelverex);
			return cb_StartFindWelverex;
		}
		
		/// <summary>
		/// Forwards a Java call to the managed StartFindWelverex and returns its bool as the Java
		/// boolean.
		/// </summary>
		static bool n_StartFindWelverex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.StartFindWelverex ();
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='StartFindWelverex' and count(parameter)=0]"
		[Register ("StartFindWelverex", "()Z", "GetStartFindWelverexHandler")]
		public virtual unsafe bool StartFindWelverex ()
		{
			const string __id = "StartFindWelverex.()Z";
			// Java's boolean result is returned as a managed bool. No argument block is needed.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}
		
		/// <summary>
		/// Cached delegate for n_StopFindWelverex, built once on first request.
		/// </summary>
		static Delegate cb_StopFindWelverex;
		
#pragma warning disable 0169
		static Delegate GetStopFindWelverexHandler ()
		{
			if (cb_StopFindWelverex == null)
				cb_StopFindWelverex = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_StopFindWelverex);
			return cb_StopFindWelverex;
		}
		
		/// <summary>
		/// Forwards a Java call to the managed StopFindWelverex and returns its bool.
		/// </summary>
		static bool n_StopFindWelverex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Welverex.Api.Cls.BlueTooth_C __this = global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.StopFindWelverex ();
			return __ret;
		}
#pragma warning restore 0169
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/method[@name='StopFindWelverex' and count(parameter)=0]"
		[Register ("StopFindWelverex", "()Z", "GetStopFindWelverexHandler")]
		public virtual unsafe bool StopFindWelverex ()
		{
			const string __id = "StopFindWelverex.()Z";
			// The same no-argument boolean call as StartFindWelverex, here on the Java method
			// StopFindWelverex.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}
		
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth_C$CodeE", DoNotGenerateAcw=true)]
		public sealed partial class CodeE : global::Java.Lang.Enum {
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/class[@name='BlueTooth_C.CodeE']/field[@name='ASCII']"
			[Register ("ASCII")]
			public static global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE Ascii {
				// Reads the Java static field ASCII through CodeE's own member table on every
				// access. The result is not cached on the managed side.
				get {
					const string __id = "ASCII.Lcom/welverex/api/cls/BlueTooth_C$CodeE;";
					var __ret = _members.StaticFields.GetObjectValue (__id);
					// The local reference from the field read is taken over by the returned
					// wrapper.
					return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/class[@name='BlueTooth_C.CodeE']/field[@name='HEX']"
			[Register ("HEX")]
			public static global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE Hex {
				// Reads the Java static field HEX the same way as Ascii, once per access.
				get {
					const string __id = "HEX.Lcom/welverex/api/cls/BlueTooth_C$CodeE;";
					var __ret = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/class[@name='BlueTooth_C.CodeE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/welverex/api/cls/BlueTooth_C$CodeE;", "")]
			public static unsafe global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE ValueOf (string name)
			{
				// Calls the Java enum's static valueOf. Java accepts only an exact constant name,
				// such as "HEX", and throws for any other name, including null.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/welverex/api/cls/BlueTooth_C$CodeE;";
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The name's local reference is freed even when valueOf throws.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/class[@name='BlueTooth_C.CodeE']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/welverex/api/cls/BlueTooth_C$CodeE;", "")]
			public static unsafe global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE[] Values ()
			{
				const string __id = "values.()[Lcom/welverex/api/cls/BlueTooth_C$CodeE;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// Turns the returned Java array into a managed CodeE array and releases the local
				// reference. The elements come in the order Java's values() gives them.
				return (global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE));
			}
			/// <summary>
			/// CodeE has its own table because it is a separate Java class, named with a $ after
			/// the outer class. Its ids are resolved against that class, not BlueTooth_C.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth_C$CodeE", typeof (global::Com.Welverex.Api.Cls.BlueTooth_C.CodeE));
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only the runtime can wrap an existing Java enum constant. Managed code
			/// cannot make new CodeE values.
			/// </summary>
			internal CodeE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
		
		// Metadata.xml XPath class reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/class[@name='BlueTooth_C.NearBlueToothInfo']"
		[global::Android.Runtime.Register ("com/welverex/api/cls/BlueTooth_C$NearBlueToothInfo", DoNotGenerateAcw=true)]
		public partial class NearBlueToothInfo : global::Java.Lang.Object {
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/class[@name='BlueTooth_C.NearBlueToothInfo']/field[@name='devaddr']"
			[Register ("devaddr")]
			public string Devaddr {
				// Reads the Java instance field devaddr on each access, so a value set on the Java
				// side is seen at once. A null field comes back as null.
				get {
					const string __id = "devaddr.Ljava/lang/String;";
					var __ret = _members.InstanceFields.GetObjectValue (__id, this);
					return JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Stores a new Java string in devaddr. A null value makes a null reference.
				set {
					const string __id = "devaddr.Ljava/lang/String;";
				IntPtr native_value = JNIEnv.NewString (value);				try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value, JniObjectReferenceType.Invalid));
					} finally {
						// The temporary string's local reference is freed after the field holds
						// its own reference to the string.
						JNIEnv.DeleteLocalRef (native_value);
						}
				}
			}
			
			// Metadata.xml XPath field reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/class[@name='BlueTooth_C.NearBlueToothInfo']/field[@name='devname']"
			[Register ("devname")]
			public string Devname {
				// Reads the Java field devname on each access, in the same way as Devaddr.
				get {
					const string __id = "devname.Ljava/lang/String;";
					var __ret = _members.InstanceFields.GetObjectValue (__id, this);
					return JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Writes devname through a temporary Java string that is freed in finally.
				set {
					const string __id = "devname.Ljava/lang/String;";
				IntPtr native_value = JNIEnv.NewString (value);				try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value, JniObjectReferenceType.Invalid));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
						}
				}
			}
			
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.welverex.api.cls']/class[@name='BlueTooth_C']/class[@name='BlueTooth_C.NearBlueToothInfo']/constructor[@name='BlueTooth_C.NearBlueToothInfo' and count(parameter)=1 and parameter[1][@type='com.welverex.api.cls.BlueTooth_C']]"
			[Register (".ctor", "(Lcom/welverex/api/cls/BlueTooth_C;)V", "")]
			public unsafe NearBlueToothInfo (global::Com.Welverex.Api.Cls.BlueTooth_C __self)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The signature is built at run time from the declaring type, because the Java
				// constructor of an inner class takes the enclosing BlueTooth_C as its argument.
				// For this type it resolves to "(Lcom/welverex/api/cls/BlueTooth_C;)V".
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				
				// If a Java peer already exists, no second inner-class instance is created.
				if (Handle != IntPtr.Zero)
					return;
				
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The enclosing BlueTooth_C is passed as the only argument. A null __self
					// becomes a null reference, and the Java side decides what happens then.
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : __self.Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// The handle is set before FinishCreateInstance, which runs against this
					// object.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the enclosing wrapper alive until its handle has been used.
					GC.KeepAlive (__self);
				}
			}
			/// <summary>
			/// Member table for the inner Java class. The Devaddr and Devname ids are looked up
			/// here, not in BlueTooth_C's table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/welverex/api/cls/BlueTooth_C$NearBlueToothInfo", typeof (global::Com.Welverex.Api.Cls.BlueTooth_C.NearBlueToothInfo));
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when an existing Java NearBlueToothInfo is wrapped. The transfer value decides
			/// who owns the reference.
			/// </summary>
			protected NearBlueToothInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
