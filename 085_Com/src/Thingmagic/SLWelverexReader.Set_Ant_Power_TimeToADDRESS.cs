/*
 * Exposes a Java reader class's setters, its hex conversion helpers and its nested ADDRESS enum to
 * C# through JNI. Each public method packs its arguments into a stack-allocated JniArgumentValue
 * array and invokes the Java method by a "name.signature" string through _members. For each
 * overridable setter, a static Get…Handler lazily caches a delegate to an n_… callback, so a call
 * that starts in Java can reach a C# override. Managed arrays are copied into new Java arrays
 * before the call and copied back afterwards, and every local reference the method created is
 * deleted in a finally block. GC.KeepAlive keeps the managed arguments reachable until the Java
 * call has returned.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Thingmagic {
	public partial class SLWelverexReader : global::Java.Lang.Object {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_Ant_Power_Time' and count(parameter)=4 and parameter[1][@type='short[]'] and parameter[2][@type='short[]'] and parameter[3][@type='short[]'] and parameter[4][@type='boolean']]"
		[Register ("Set_Ant_Power_Time", "([S[S[SZ)V", "GetSet_Ant_Power_Time_arraySarraySarraySZHandler")]
		public unsafe virtual void Set_Ant_Power_Time (short[]? rpower, short[]? wpower, short[]? time, bool isdef)
		{
			// The id is the Java method name, a dot, then its JNI signature: three short arrays
			// ([S), a boolean (Z), and a void return (V). A mismatch with the Java declaration
			// makes the lookup fail at call time.
			const string __id = "Set_Ant_Power_Time.([S[S[SZ)V";
			// NewArray builds a separate Java short[] holding a copy of the managed elements, so
			// Java never works on the C# array directly.
			IntPtr native_rpower = global::Android.Runtime.JNIEnv.NewArray (rpower);
			IntPtr native_wpower = global::Android.Runtime.JNIEnv.NewArray (wpower);
			IntPtr native_time = global::Android.Runtime.JNIEnv.NewArray (time);
			// The try/finally releases all three Java arrays even if the Java method throws.
			try {
				// The slot count and order must match the signature exactly: rpower, wpower, time,
				// then isdef.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_rpower);
				__args [1] = new JniArgumentValue (native_wpower);
				__args [2] = new JniArgumentValue (native_time);
				__args [3] = new JniArgumentValue (isdef);
				// Virtual dispatch means that if the Java object is a subclass that overrides this
				// method, that override runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The null guard covers arrays that were never allocated on the Java side;
				// copy-back and delete happen only when the caller passed an array.
				if (rpower != null) {
					// Copying back makes any writes by the Java method visible to the caller. For
					// example, if Java sets element 0 of rpower to 30, rpower[0] reads 30 after
					// this method returns.
					global::Android.Runtime.JNIEnv.CopyArray (native_rpower, rpower);
					// Local references come from a limited per-thread table, so each one is freed
					// as soon as it has been copied back.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_rpower);
				}
				if (wpower != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_wpower, wpower);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_wpower);
				}
				if (time != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_time, time);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_time);
				}
				// These calls keep the managed arrays reachable until this point, after the native
				// call and the copy-back.
				GC.KeepAlive (rpower);
				GC.KeepAlive (wpower);
				GC.KeepAlive (time);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on Set_AutoApp names this method as its connector. It creates the
		/// callback delegate on the first request and returns the cached cb_Set_AutoApp_Z
		/// afterwards.
		/// </summary>
		static Delegate GetSet_AutoApp_ZHandler ()
		{
			// The null check means the delegate is built once and then reused for every later
			// request.
			if (cb_Set_AutoApp_Z == null)
				cb_Set_AutoApp_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_Set_AutoApp_Z);
			return cb_Set_AutoApp_Z;
		}

		/// <summary>
		/// Entry point for calls coming from Java. It receives the JNI environment and the receiver
		/// handle, resolves the managed peer, and forwards the call to the virtual method, so a C#
		/// override runs.
		/// </summary>
		static bool n_Set_AutoApp_Z (IntPtr jnienv, IntPtr native__this, bool val)
		{
			// DoNotTransfer: the receiver handle belongs to the calling Java frame, so the wrapper
			// must not take ownership or delete it.
			var __this = global::Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The bool returned by the C# method goes back to Java as the jboolean result.
			return __this.Set_AutoApp (val);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_AutoApp' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("Set_AutoApp", "(Z)Z", "GetSet_AutoApp_ZHandler")]
		public unsafe virtual bool Set_AutoApp (bool val)
		{
			// "(Z)Z" means one boolean argument and a boolean result.
			const string __id = "Set_AutoApp.(Z)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (val);
			// The Java method's boolean result is returned to the caller unchanged.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector named by the Register attribute on Set_Baudrate. It builds the delegate for
		/// n_Set_Baudrate_I once and then returns the cached copy.
		/// </summary>
		static Delegate GetSet_Baudrate_IHandler ()
		{
			if (cb_Set_Baudrate_I == null)
				cb_Set_Baudrate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_Set_Baudrate_I);
			return cb_Set_Baudrate_I;
		}

		/// <summary>
		/// Java-side entry for Set_Baudrate. It resolves the managed peer from the receiver handle
		/// and passes the int straight through.
		/// </summary>
		static bool n_Set_Baudrate_I (IntPtr jnienv, IntPtr native__this, int val)
		{
			var __this = global::Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Set_Baudrate (val);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_Baudrate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("Set_Baudrate", "(I)Z", "GetSet_Baudrate_IHandler")]
		public unsafe virtual bool Set_Baudrate (int val)
		{
			// "(I)Z" means one int argument and a boolean result.
			const string __id = "Set_Baudrate.(I)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (val);
			// A virtual call, so a Java subclass override is the one that runs.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}

#pragma warning disable 0169
		/// <summary>
		/// The delegate type's name lists the callback's parameter kinds: two pointers (environment
		/// and receiver), an object reference (the array), a boolean, and a void return, matching
		/// n_Set_Frenqency_arrayIZ.
		/// </summary>
		static Delegate GetSet_Frenqency_arrayIZHandler ()
		{
			if (cb_Set_Frenqency_arrayIZ == null)
				cb_Set_Frenqency_arrayIZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_Set_Frenqency_arrayIZ);
			return cb_Set_Frenqency_arrayIZ;
		}

		/// <summary>
		/// The array arrives as a JNI handle, not as a managed array, and has to be converted
		/// before the managed method can use it.
		/// </summary>
		static void n_Set_Frenqency_arrayIZ (IntPtr jnienv, IntPtr native__this, IntPtr native_val, bool isdef)
		{
			var __this = global::Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetArray copies the Java int[] into a new managed int[]. If the handle is null, val
			// is null as well.
			var val = (int[]?) global::Android.Runtime.JNIEnv.GetArray (native_val, JniHandleOwnership.DoNotTransfer, typeof (int));
			// The call is virtual, so an override in a C# subclass receives the copied array.
			__this.Set_Frenqency (val!, isdef);
			// Writes by the override go only to the managed copy; copying them back lets the Java
			// caller see them. For example, if the override sets val[2] to 7, element 2 of the
			// Java array becomes 7.
			if (val != null)
				global::Android.Runtime.JNIEnv.CopyArray (val, native_val);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_Frenqency' and count(parameter)=2 and parameter[1][@type='int[]'] and parameter[2][@type='boolean']]"
		[Register ("Set_Frenqency", "([IZ)V", "GetSet_Frenqency_arrayIZHandler")]
		public unsafe virtual void Set_Frenqency (int[] val, bool isdef)
		{
			// "([IZ)V" means an int array and a boolean, with no return value.
			const string __id = "Set_Frenqency.([IZ)V";
			// Creates the Java int[] copy that Java reads and may modify during the call.
			IntPtr native_val = global::Android.Runtime.JNIEnv.NewArray (val);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_val);
				__args [1] = new JniArgumentValue (isdef);
				// Runs the Java method, which may write into native_val before the finally block
				// copies it back.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copy-back and the local reference delete are skipped when the caller passed
				// null.
				if (val != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_val, val);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_val);
				}
				// Keeps val reachable until the Java call and the copy-back are done.
				GC.KeepAlive (val);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Set_Frenqency_time. It builds the delegate for n_Set_Frenqency_time_IZ on
		/// the first request and caches it.
		/// </summary>
		static Delegate GetSet_Frenqency_time_IZHandler ()
		{
			if (cb_Set_Frenqency_time_IZ == null)
				cb_Set_Frenqency_time_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_V) n_Set_Frenqency_time_IZ);
			return cb_Set_Frenqency_time_IZ;
		}

		/// <summary>
		/// Both arguments are primitives, so they arrive as plain values and need no conversion or
		/// copy-back.
		/// </summary>
		static void n_Set_Frenqency_time_IZ (IntPtr jnienv, IntPtr native__this, int val, bool isdef)
		{
			var __this = global::Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Set_Frenqency_time (val, isdef);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_Frenqency_time' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("Set_Frenqency_time", "(IZ)V", "GetSet_Frenqency_time_IZHandler")]
		public unsafe virtual void Set_Frenqency_time (int val, bool isdef)
		{
			// "(IZ)V" means an int and a boolean, with no return value.
			const string __id = "Set_Frenqency_time.(IZ)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (val);
			__args [1] = new JniArgumentValue (isdef);
			// No local references are created here, so unlike the array setters there is nothing
			// to clean up.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Set_ProtocolConfig. It builds the delegate once and caches it in the cb_
		/// field.
		/// </summary>
		static Delegate GetSet_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_IZHandler ()
		{
			if (cb_Set_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_IZ == null)
				cb_Set_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIZ_V) n_Set_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_IZ);
			return cb_Set_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_IZ;
		}

		/// <summary>
		/// native_rcf is a JNI handle to the Param_Protocol argument and is wrapped before the
		/// virtual method is called.
		/// </summary>
		static void n_Set_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_IZ (IntPtr jnienv, IntPtr native__this, IntPtr native_rcf, int val, bool isdef)
		{
			var __this = global::Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetObject returns a managed wrapper for the handle. DoNotTransfer leaves ownership
			// of the handle with the Java caller.
			var rcf = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_Protocol> (native_rcf, JniHandleOwnership.DoNotTransfer)!;
			__this.Set_ProtocolConfig (rcf, val, isdef);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_ProtocolConfig' and count(parameter)=3 and parameter[1][@type='com.thingmagic.SLWelverexReader.Param_Protocol'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("Set_ProtocolConfig", "(Lcom/thingmagic/SLWelverexReader$Param_Protocol;IZ)V", "GetSet_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_IZHandler")]
		public unsafe virtual void Set_ProtocolConfig (global::Com.Thingmagic.SLWelverexReader.Param_Protocol rcf, int val, bool isdef)
		{
			// The nested Java type appears in the signature with '$', as in
			// SLWelverexReader$Param_Protocol.
			const string __id = "Set_ProtocolConfig.(Lcom/thingmagic/SLWelverexReader$Param_Protocol;IZ)V";
			// The try block has no local references to free; it exists only so the finally block
			// always runs GC.KeepAlive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null rcf is passed to Java as a null reference (IntPtr.Zero); otherwise the
				// wrapper's existing handle is passed and no new reference is made.
				__args [0] = new JniArgumentValue (rcf == null ? IntPtr.Zero : ((global::Java.Lang.Object) rcf).Handle);
				__args [1] = new JniArgumentValue (val);
				__args [2] = new JniArgumentValue (isdef);
				// Runs the Java method through virtual dispatch with the object, int and boolean
				// arguments in signature order.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Without this, rcf could be collected during the call and its handle released
				// while Java still uses it.
				GC.KeepAlive (rcf);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Set_ReaderConfig. It follows the same create-once-then-cache pattern as
		/// the other handlers.
		/// </summary>
		static Delegate GetSet_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_IZHandler ()
		{
			if (cb_Set_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_IZ == null)
				cb_Set_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIZ_V) n_Set_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_IZ);
			return cb_Set_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_IZ;
		}

		/// <summary>
		/// Java-side entry for Set_ReaderConfig. It wraps both the receiver and the
		/// Param_ReaderConf handle before calling the virtual method.
		/// </summary>
		static void n_Set_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_IZ (IntPtr jnienv, IntPtr native__this, IntPtr native_rcf, int val, bool isdef)
		{
			var __this = global::Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer leaves the argument's handle owned by the Java caller.
			var rcf = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (native_rcf, JniHandleOwnership.DoNotTransfer)!;
			__this.Set_ReaderConfig (rcf, val, isdef);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_ReaderConfig' and count(parameter)=3 and parameter[1][@type='com.thingmagic.SLWelverexReader.Param_ReaderConf'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("Set_ReaderConfig", "(Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;IZ)V", "GetSet_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_IZHandler")]
		public unsafe virtual void Set_ReaderConfig (global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf rcf, int val, bool isdef)
		{
			// The signature must name SLWelverexReader$Param_ReaderConf exactly, or method lookup fails
			// when the method is called.
			const string __id = "Set_ReaderConfig.(Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;IZ)V";
			// This try/finally exists only to guarantee the GC.KeepAlive call at the end.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null rcf becomes a null JNI reference; otherwise the wrapper's own handle is
				// passed through without copying.
				__args [0] = new JniArgumentValue (rcf == null ? IntPtr.Zero : ((global::Java.Lang.Object) rcf).Handle);
				__args [1] = new JniArgumentValue (val);
				__args [2] = new JniArgumentValue (isdef);
				// Virtual dispatch lets a Java subclass override handle the call.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the rcf wrapper, and with it the handle passed to Java, alive until the
				// call has returned.
				GC.KeepAlive (rcf);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the callback delegate for overrides of Set_Region; the region type comes from
		/// com.garveza.
		/// </summary>
		static Delegate GetSet_Region_Lcom_garveza_Region_RegionE_ZHandler ()
		{
			// The delegate is created on the first request only; later calls return the same
			// instance.
			if (cb_Set_Region_Lcom_garveza_Region_RegionE_Z == null)
				cb_Set_Region_Lcom_garveza_Region_RegionE_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_Set_Region_Lcom_garveza_Region_RegionE_Z);
			return cb_Set_Region_Lcom_garveza_Region_RegionE_Z;
		}

		/// <summary>
		/// Receives the region argument as a JNI handle and wraps it as a RegionE before calling
		/// the override.
		/// </summary>
		static void n_Set_Region_Lcom_garveza_Region_RegionE_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_reg, bool isdef)
		{
			var __this = global::Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer leaves the argument handle owned by the Java caller.
			var reg = global::Java.Lang.Object.GetObject<global::Com.Garveza.Region.RegionE> (native_reg, JniHandleOwnership.DoNotTransfer)!;
			__this.Set_Region (reg, isdef);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_Region' and count(parameter)=2 and parameter[1][@type='com.garveza.Region.RegionE'] and parameter[2][@type='boolean']]"
		[Register ("Set_Region", "(Lcom/garveza/Region$RegionE;Z)V", "GetSet_Region_Lcom_garveza_Region_RegionE_ZHandler")]
		public unsafe virtual void Set_Region (global::Com.Garveza.Region.RegionE reg, bool isdef)
		{
			// RegionE is nested in com.garveza.Region, which is why the signature has
			// Region$RegionE.
			const string __id = "Set_Region.(Lcom/garveza/Region$RegionE;Z)V";
			// The try/finally only guarantees that GC.KeepAlive(reg) runs, even if Java throws.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null reg is sent as IntPtr.Zero; otherwise the existing handle of the RegionE
				// wrapper is used.
				__args [0] = new JniArgumentValue (reg == null ? IntPtr.Zero : ((global::Java.Lang.Object) reg).Handle);
				__args [1] = new JniArgumentValue (isdef);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps reg alive until Java has finished with its handle.
				GC.KeepAlive (reg);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Connector for Set_default. It builds the delegate for n_Set_default once and returns the
		/// cached copy afterwards.
		/// </summary>
		static Delegate GetSet_defaultHandler ()
		{
			if (cb_Set_default == null)
				cb_Set_default = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Set_default);
			return cb_Set_default;
		}

		/// <summary>
		/// There are no arguments to convert; it only resolves the managed peer and calls its
		/// virtual Set_default.
		/// </summary>
		static void n_Set_default (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Set_default ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='Set_default' and count(parameter)=0]"
		[Register ("Set_default", "()V", "GetSet_defaultHandler")]
		public unsafe virtual void Set_default ()
		{
			// "()V" means no arguments and no return value.
			const string __id = "Set_default.()V";
			// null is passed for the argument pointer because the signature takes no parameters.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

#pragma warning disable 1591

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='bytes_Hexstr' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("bytes_Hexstr", "([B)Ljava/lang/String;", "")]
		public unsafe string Bytes_Hexstr (byte[] bArray)
		{
			// The empty connector string in the Register attribute means there is no Java-to-C#
			// callback. The C# method is non-virtual and cannot be overridden.
			const string __id = "bytes_Hexstr.([B)Ljava/lang/String;";
			// Copies bArray into a new Java byte[] local reference for the call.
			IntPtr native_bArray = JNIEnv.NewArray (bArray);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bArray);
				// The non-virtual invoke always runs SLWelverexReader's own Java implementation, even
				// on a subclass.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// TransferLocalRef converts the returned java.lang.String to a C# string and frees
				// the local reference Java returned.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// The byte array is copied back and released only when the caller passed one.
				if (bArray != null) {
					JNIEnv.CopyArray (native_bArray, bArray);
					JNIEnv.DeleteLocalRef (native_bArray);
				}
				GC.KeepAlive (bArray);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='bytes_Hexstr' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("bytes_Hexstr", "([BII)Ljava/lang/String;", "")]
		public unsafe string Bytes_Hexstr (byte[] bArray, int st, int len)
		{
			// This overload also passes st and len to Java. How Java uses them, and which ranges
			// it accepts, is decided there.
			const string __id = "bytes_Hexstr.([BII)Ljava/lang/String;";
			IntPtr native_bArray = JNIEnv.NewArray (bArray);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_bArray);
				__args [1] = new JniArgumentValue (st);
				__args [2] = new JniArgumentValue (len);
				// A non-virtual call, like the single-argument overload, so SLWelverexReader's own
				// Java code runs.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The result string is converted to C#, and its local reference is released
				// through the ownership transfer.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				if (bArray != null) {
					// Copies back any writes Java made to the byte array, then frees the Java
					// copy.
					JNIEnv.CopyArray (native_bArray, bArray);
					JNIEnv.DeleteLocalRef (native_bArray);
				}
				GC.KeepAlive (bArray);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/method[@name='hexstr_Bytes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("hexstr_Bytes", "(Ljava/lang/String;)[B", "")]
		public unsafe byte[] Hexstr_Bytes (string hexStr)
		{
			// "(Ljava/lang/String;)[B" means a String argument and a byte-array result.
			const string __id = "hexstr_Bytes.(Ljava/lang/String;)[B";
			// NewString creates a Java string local reference; the finally block deletes it after
			// the call.
			IntPtr native_hexStr = JNIEnv.NewString (hexStr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_hexStr);
				// The non-virtual call runs SLWelverexReader's own Java implementation.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// GetArray copies the returned Java byte[] into a new managed byte[], and
				// TransferLocalRef frees the Java reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// The argument string's local reference is freed on every path, including when
				// Java throws.
				JNIEnv.DeleteLocalRef (native_hexStr);
			}
		}

#pragma warning restore 1591

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.ADDRESS']"
		[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$ADDRESS", DoNotGenerateAcw=true)]
		public sealed partial class ADDRESS : global::Java.Lang.Enum {

			/// <summary>
			/// Handle of the Java ADDRESS class, taken from this type's _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns ADDRESS's own _members, so the base class resolves fields and methods
			/// against the ADDRESS Java class and not java.lang.Enum.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// The Java class handle that the base wrapper uses for its member lookups.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed peer type that pairs with ThresholdClass.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when wrapping an existing Java enum object. The transfer value says whether the
			/// wrapper takes ownership of javaReference.
			/// </summary>
			internal ADDRESS (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Each of these properties reads the Java static field again on every access; nothing
			/// is cached on the C# side.
			/// </summary>
			[global::Android.Runtime.Register ("APP_SIGN")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS AppSign {
				get {
					// A field id is the field name, a dot, then the field's JNI type; here it is
					// the ADDRESS class itself.
					const string __id = "APP_SIGN.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					// GetObjectValue returns a local reference to the constant stored in the Java
					// static field.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// TransferLocalRef hands that local reference to the wrapper, which releases
					// it, so repeated reads do not fill the local reference table.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// The Register name must match the Java constant's name exactly, because the same text
			/// appears in the field id.
			/// </summary>
			[global::Android.Runtime.Register ("BLUE_NAME")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS BlueName {
				get {
					const string __id = "BLUE_NAME.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					// A static field read, so no instance is needed.
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("FREQUENCY")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Frequency {
				get {
					// The same read-and-wrap pattern as AppSign, against the FREQUENCY field.
					const string __id = "FREQUENCY.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("HIGH_RSSI")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS HighRssi {
				get {
					// Reads the HIGH_RSSI static field of the Java enum.
					const string __id = "HIGH_RSSI.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("POWER")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Power {
				get {
					// The id pairs the POWER field with the ADDRESS type signature.
					const string __id = "POWER.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("Q_VALUE")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS QValue {
				get {
					// Reads the Q_VALUE constant from the Java class.
					const string __id = "Q_VALUE.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("READ_ADDRESS")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS ReadAddress {
				get {
					// Field id for READ_ADDRESS; the lookup is by name and type.
					const string __id = "READ_ADDRESS.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("READ_BANK")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS ReadBank {
				get {
					// Reads the READ_BANK constant.
					const string __id = "READ_BANK.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("READ_LENGTH")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS ReadLength {
				get {
					// Reads the READ_LENGTH constant.
					const string __id = "READ_LENGTH.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("READ_MODE")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS ReadMode {
				get {
					// Reads the READ_MODE constant.
					const string __id = "READ_MODE.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("READ_PASSWORD")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS ReadPassword {
				get {
					// Reads the READ_PASSWORD constant.
					const string __id = "READ_PASSWORD.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("REGION")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Region {
				get {
					// The REGION constant of ADDRESS. It is a different type from the RegionE
					// parameter of Set_Region.
					const string __id = "REGION.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("RFU")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Rfu {
				get {
					// Reads the RFU constant.
					const string __id = "RFU.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("RFU2")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Rfu2 {
				get {
					// Reads the RFU2 constant.
					const string __id = "RFU2.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("SELECT_ADDRESS")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS SelectAddress {
				get {
					// Reads the SELECT_ADDRESS constant.
					const string __id = "SELECT_ADDRESS.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("SELECT_FILTER_DATA")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS SelectFilterData {
				get {
					// Reads the SELECT_FILTER_DATA constant.
					const string __id = "SELECT_FILTER_DATA.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("SELECT_LENGTH")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS SelectLength {
				get {
					// Reads the SELECT_LENGTH constant.
					const string __id = "SELECT_LENGTH.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("SELECT_OPTION")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS SelectOption {
				get {
					// Reads the SELECT_OPTION constant.
					const string __id = "SELECT_OPTION.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("SENDTIME")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Sendtime {
				get {
					// Reads the SENDTIME constant.
					const string __id = "SENDTIME.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("SESSION")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Session {
				get {
					// Reads the SESSION constant.
					const string __id = "SESSION.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("TARGET")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Target {
				get {
					// Reads the TARGET constant.
					const string __id = "TARGET.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("TIMEOUT")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Timeout {
				get {
					// Reads the TIMEOUT constant.
					const string __id = "TIMEOUT.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("WORK_MODE")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS WorkMode {
				get {
					// Reads the WORK_MODE constant.
					const string __id = "WORK_MODE.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("XBUPDA")]
			public static global::Com.Thingmagic.SLWelverexReader.ADDRESS Xbupda {
				get {
					// Reads the XBUPDA constant. The returned local reference is handed to the
					// wrapper just as in the other properties.
					const string __id = "XBUPDA.Lcom/thingmagic/SLWelverexReader$ADDRESS;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.ADDRESS']/method[@name='value' and count(parameter)=0]"
			[Register ("value", "()I", "")]
			public unsafe int Value ()
			{
				// "()I" means no arguments and an int result.
				const string __id = "value.()I";
				// The call dispatches on the Java object's runtime class, so whichever
				// implementation that constant's class provides is the one that runs.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.ADDRESS']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("valueOf", "(I)Lcom/thingmagic/SLWelverexReader$ADDRESS;", "")]
			public unsafe static global::Com.Thingmagic.SLWelverexReader.ADDRESS ValueOf (int value)
			{
				// Static lookup from an int to a constant; how unmatched ints are handled is
				// decided by the Java method.
				const string __id = "valueOf.(I)Lcom/thingmagic/SLWelverexReader$ADDRESS;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				// A static call, so no instance handle is passed, only the argument.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant and releases its local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.ADDRESS']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$ADDRESS;", "")]
			public unsafe static global::Com.Thingmagic.SLWelverexReader.ADDRESS ValueOf (string name)
			{
				// A Java enum's valueOf(String) matches the exact constant name and throws for an
				// unknown name.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$ADDRESS;";
				// Creates a Java string local reference for the name; the finally block frees it.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// The constant returned by Java is wrapped, and its local reference is
					// released through the ownership transfer.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Runs even when valueOf throws for an unknown name, so the string reference
					// is always freed.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

		}
	}
}
