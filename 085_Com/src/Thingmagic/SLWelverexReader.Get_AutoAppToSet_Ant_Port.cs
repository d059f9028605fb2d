/*
 * Binds instance methods of a Java reader class to C# through JNI, in both directions. Public
 * virtual methods pack any arguments into stack-allocated JniArgumentValue slots, turn arrays and
 * strings into new Java objects, and call the Java method through _members using a
 * "name.signature" id. For the other direction, each static GetXHandler builds a delegate over a
 * static n_X method on first request and caches it. The Register attribute names that handler, so
 * Java calls on a managed subclass arrive in n_X, which finds the managed peer, converts the
 * arguments and invokes the C# virtual method. Array parameters are copied back after the call on
 * both paths, so the callee's changes reach the caller.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {
	public partial class SLWelverexReader : global::Java.Lang.Object {

		/// <summary>
		/// The Register attribute ties together three things: the Java method name, its JNI
		/// signature "()Z" (no parameters, boolean result) and the name of the handler getter used
		/// when a managed subclass overrides this method.
		/// </summary>
		[global::Android.Runtime.Register ("Get_AutoApp", "()Z", "GetGet_AutoAppHandler")]
		public virtual unsafe bool Get_AutoApp ()
		{
			// Null is passed as the argument pointer because the signature has no parameters. The
			// boolean comes back as a JNI primitive, so no reference has to be released.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("Get_AutoApp.()Z", this, null);
		}

		/// <summary>
		/// The first call wraps n_Get_Baudrate in a delegate with JNINativeWrapper.CreateDelegate,
		/// and later calls return the cached one. The static field also keeps the delegate
		/// reachable while native code can call it. The cast type encodes the shape:
		/// _JniMarshal_PP_I is (env pointer, this pointer) returning int, which matches
		/// n_Get_Baudrate's parameters.
		/// </summary>
		static Delegate GetGet_BaudrateHandler ()
		{
			if (cb_Get_Baudrate == null)
				cb_Get_Baudrate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Get_Baudrate);
			return cb_Get_Baudrate;
		}

		/// <summary>
		/// Java enters here when it calls Get_Baudrate on an object whose managed class overrides
		/// it. GetObject with DoNotTransfer finds the managed peer for native__this without taking
		/// ownership of the caller's reference. The virtual call then runs the override, and its
		/// int goes back to Java unchanged.
		/// </summary>
		static int n_Get_Baudrate (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Get_Baudrate ();
		}

		[global::Android.Runtime.Register ("Get_Baudrate", "()I", "GetGet_BaudrateHandler")]
		public virtual unsafe int Get_Baudrate ()
		{
			// The "()I" part of the id means no parameters and an int result, so
			// InvokeVirtualInt32Method is the matching call.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("Get_Baudrate.()I", this, null);
		}

		/// <summary>
		/// The cast type is _JniMarshal_PP_L because the Java side expects an object handle back
		/// (an int[] reference), not a primitive.
		/// </summary>
		static Delegate GetGet_FrenqencyHandler ()
		{
			if (cb_Get_Frenqency == null)
				cb_Get_Frenqency = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Get_Frenqency);
			return cb_Get_Frenqency;
		}

		static IntPtr n_Get_Frenqency (IntPtr jnienv, IntPtr native__this)
		{
			// JNIEnv.NewArray copies the managed int[] from the override into a new Java int[] and
			// returns a local reference to it. Java receives a copy, so later changes to the
			// managed array do not reach Java.
			return global::Android.Runtime.JNIEnv.NewArray (Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Get_Frenqency ());
		}

		[global::Android.Runtime.Register ("Get_Frenqency", "()[I", "GetGet_FrenqencyHandler")]
		public virtual unsafe int[] Get_Frenqency ()
		{
			// The call returns a local reference to a Java int[]. GetArray with TransferLocalRef
			// copies its elements into a new managed int[] and releases that reference. The caller
			// therefore gets a snapshot that is independent of the Java array.
			return (int[]) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("Get_Frenqency.()[I", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		}

		static Delegate GetGet_Frenqency_timeHandler ()
		{
			if (cb_Get_Frenqency_time == null)
				cb_Get_Frenqency_time = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Get_Frenqency_time);
			return cb_Get_Frenqency_time;
		}

		/// <summary>
		/// This has the same shape as n_Get_Baudrate: no arguments, and an int returned directly.
		/// </summary>
		static int n_Get_Frenqency_time (IntPtr jnienv, IntPtr native__this)
		{
			return Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Get_Frenqency_time ();
		}

		[global::Android.Runtime.Register ("Get_Frenqency_time", "()I", "GetGet_Frenqency_timeHandler")]
		public virtual unsafe int Get_Frenqency_time ()
		{
			return _members.InstanceMethods.InvokeVirtualInt32Method ("Get_Frenqency_time.()I", this, null);
		}

		/// <summary>
		/// _JniMarshal_PPL_L adds one object parameter (the Param_Protocol handle) to env and this,
		/// and returns an object handle.
		/// </summary>
		static Delegate GetGet_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_Handler ()
		{
			if (cb_Get_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_ == null)
				cb_Get_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Get_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_);
			return cb_Get_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_;
		}

		static IntPtr n_Get_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rcf)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument handle is wrapped without ownership, because the Java caller still owns
			// that reference.
			global::Com.Thingmagic.SLWelverexReader.Param_Protocol p0 = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_Protocol> (native_rcf, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives the managed result a new local reference that the Java caller
			// receives as the return value.
			return JNIEnv.ToLocalJniHandle (__this.Get_ProtocolConfig (p0));
		}

		[global::Android.Runtime.Register ("Get_ProtocolConfig", "(Lcom/thingmagic/SLWelverexReader$Param_Protocol;)Ljava/lang/Object;", "GetGet_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_Handler")]
		public virtual unsafe Java.Lang.Object Get_ProtocolConfig (global::Com.Thingmagic.SLWelverexReader.Param_Protocol rcf)
		{
			// The id has two parts: the Java method name before the dot and the full JNI signature
			// after it. This signature takes one Param_Protocol and returns java.lang.Object.
			const string __id = "Get_ProtocolConfig.(Lcom/thingmagic/SLWelverexReader$Param_Protocol;)Ljava/lang/Object;";
			try {
				// One slot per Java parameter, allocated on the stack. The pointer is valid only
				// for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Only the raw Handle is passed, and a null rcf becomes a null Java reference.
				// Nothing managed then refers to rcf during the call, which is why the finally
				// block keeps it alive.
				__args [0] = new JniArgumentValue ((rcf == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rcf).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which
				// releases it after finding or creating the managed peer. The result is typed only
				// as Java.Lang.Object, so callers must convert it to whatever the Java method
				// really returns.
				return global::Java.Lang.Object.GetObject<Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// This keeps rcf's managed peer from being collected, and its handle from being
				// released, before the Java call above has finished with the handle.
				GC.KeepAlive (rcf);
			}
		}

		static Delegate GetGet_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_Handler ()
		{
			if (cb_Get_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_ == null)
				cb_Get_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_I) n_Get_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_);
			return cb_Get_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_;
		}

		/// <summary>
		/// This mirrors the protocol handler, but returns the override's int directly. A primitive
		/// needs no local reference.
		/// </summary>
		static int n_Get_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rcf)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf p0 = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (native_rcf, JniHandleOwnership.DoNotTransfer);
			return __this.Get_ReaderConfig (p0);
		}

		[global::Android.Runtime.Register ("Get_ReaderConfig", "(Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;)I", "GetGet_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_Handler")]
		public virtual unsafe int Get_ReaderConfig (global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf rcf)
		{
			const string __id = "Get_ReaderConfig.(Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((rcf == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rcf).Handle);
				// The int result needs no handle cleanup, so the finally block only has to keep
				// rcf alive.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				GC.KeepAlive (rcf);
			}
		}

		static Delegate GetGet_RegionHandler ()
		{
			if (cb_Get_Region == null)
				cb_Get_Region = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Get_Region);
			return cb_Get_Region;
		}

		static IntPtr n_Get_Region (IntPtr jnienv, IntPtr native__this)
		{
			// Like the other object-returning handlers, the managed result is converted to a new
			// local reference for Java.
			return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Get_Region ());
		}

		[global::Android.Runtime.Register ("Get_Region", "()Ljava/lang/Object;", "GetGet_RegionHandler")]
		public virtual unsafe global::Java.Lang.Object Get_Region ()
		{
			// The returned reference is consumed with TransferLocalRef, so no local reference is
			// left behind. Callers get an untyped Java.Lang.Object.
			return global::Java.Lang.Object.GetObject<Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod ("Get_Region.()Ljava/lang/Object;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// _JniMarshal_PPLL_L takes two object handles, the command-return object and the byte[]
		/// reference, and returns an object handle.
		/// </summary>
		static Delegate GetOptoWelverex_Comm_Lcom_thingmagic_SLWelverexReader_DataCmdReturn_inf_arrayBHandler ()
		{
			if (cb_OptoWelverex_Comm_Lcom_thingmagic_SLWelverexReader_DataCmdReturn_inf_arrayB == null)
				cb_OptoWelverex_Comm_Lcom_thingmagic_SLWelverexReader_DataCmdReturn_inf_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_OptoWelverex_Comm_Lcom_thingmagic_SLWelverexReader_DataCmdReturn_inf_arrayB);
			return cb_OptoWelverex_Comm_Lcom_thingmagic_SLWelverexReader_DataCmdReturn_inf_arrayB;
		}

		/// <summary>
		/// Runs when Java calls OptoWelverex_Comm on a managed subclass. The Java array is copied into a
		/// managed byte[], and after the override returns the managed contents are written back.
		/// Without that step, changes the override makes to the buffer would never reach the Java
		/// caller.
		/// </summary>
		static IntPtr n_OptoWelverex_Comm_Lcom_thingmagic_SLWelverexReader_DataCmdReturn_inf_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_sdcr, IntPtr native_dad)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf p0 = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf> (native_sdcr, JniHandleOwnership.DoNotTransfer);
			// GetArray with DoNotTransfer copies the Java bytes into a new managed byte[] and
			// leaves the caller's array reference owned by Java.
			byte[] p1 = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_dad, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var __ret = JNIEnv.ToLocalJniHandle (__this.OptoWelverex_Comm (p0, p1));
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_dad);
			return __ret;
		}

		/// <summary>
		/// Binds the protected Java OptoWelverex_Comm. The byte array is marshalled both ways: it is
		/// copied into a new Java array before the call and copied back afterwards, so the caller's
		/// dad sees any bytes the Java side wrote.
		/// </summary>
		[global::Android.Runtime.Register ("OptoWelverex_Comm", "(Lcom/thingmagic/SLWelverexReader$DataCmdReturn_inf;[B)Lcom/thingmagic/SLWelverexReader$DataCmdReturn_inf;", "GetOptoWelverex_Comm_Lcom_thingmagic_SLWelverexReader_DataCmdReturn_inf_arrayBHandler")]
		protected virtual unsafe global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf OptoWelverex_Comm (global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf sdcr, byte[] dad)
		{
			const string __id = "OptoWelverex_Comm.(Lcom/thingmagic/SLWelverexReader$DataCmdReturn_inf;[B)Lcom/thingmagic/SLWelverexReader$DataCmdReturn_inf;";
			// The new Java array is created before the try block, so the finally block can copy it
			// back and delete it even if the Java call throws.
			IntPtr native_dad = JNIEnv.NewArray (dad);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((sdcr == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sdcr).Handle);
				// The Java copy is passed here, not dad itself. Writes made by the Java method go
				// to native_dad until the finally block copies them into dad.
				__args [1] = new JniArgumentValue (native_dad);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (dad != null) {
					// The copy back must happen before DeleteLocalRef. After deletion native_dad
					// no longer refers to the array.
					JNIEnv.CopyArray (native_dad, dad);
					JNIEnv.DeleteLocalRef (native_dad);
				}
				// Both arguments are kept alive until the call is over, because only their handles
				// were given to Java.
				GC.KeepAlive (sdcr);
				GC.KeepAlive (dad);
			}
		}

		static Delegate GetParamGet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Handler ()
		{
			if (cb_ParamGet_Lcom_thingmagic_SLWelverexReader_ADDRESS_ == null)
				cb_ParamGet_Lcom_thingmagic_SLWelverexReader_ADDRESS_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ParamGet_Lcom_thingmagic_SLWelverexReader_ADDRESS_);
			return cb_ParamGet_Lcom_thingmagic_SLWelverexReader_ADDRESS_;
		}

		static IntPtr n_ParamGet_Lcom_thingmagic_SLWelverexReader_ADDRESS_ (IntPtr jnienv, IntPtr native__this, IntPtr native_addr)
		{
			// Both the peer and the ADDRESS argument are borrowed. The returned SLBDataCmdReturn
			// is then given to Java as a new local reference.
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SLWelverexReader.ADDRESS p0 = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (native_addr, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ParamGet (p0));
		}

		[global::Android.Runtime.Register ("ParamGet", "(Lcom/thingmagic/SLWelverexReader$ADDRESS;)Lcom/thingmagic/SLWelverexReader$SLBDataCmdReturn;", "GetParamGet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Handler")]
		public virtual unsafe global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn ParamGet (global::Com.Thingmagic.SLWelverexReader.ADDRESS addr)
		{
			const string __id = "ParamGet.(Lcom/thingmagic/SLWelverexReader$ADDRESS;)Lcom/thingmagic/SLWelverexReader$SLBDataCmdReturn;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((addr == null) ? IntPtr.Zero : ((global::Java.Lang.Object) addr).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is wrapped as SLBDataCmdReturn with ownership of the local reference
				// taken over, the same way as in Get_ProtocolConfig.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (addr);
			}
		}

		static Delegate GetParamGet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Handler ()
		{
			if (cb_ParamGet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_ == null)
				cb_ParamGet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ParamGet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_);
			return cb_ParamGet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_;
		}

		static IntPtr n_ParamGet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_ (IntPtr jnienv, IntPtr native__this, IntPtr native_addr)
		{
			// This is the same marshalling as n_ParamGet. Only the Java name and the managed
			// method it calls differ.
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SLWelverexReader.ADDRESS p0 = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (native_addr, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ParamGet_oncemore (p0));
		}

		[global::Android.Runtime.Register ("ParamGet_oncemore", "(Lcom/thingmagic/SLWelverexReader$ADDRESS;)Lcom/thingmagic/SLWelverexReader$SLBDataCmdReturn;", "GetParamGet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Handler")]
		public virtual unsafe global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn ParamGet_oncemore (global::Com.Thingmagic.SLWelverexReader.ADDRESS addr)
		{
			const string __id = "ParamGet_oncemore.(Lcom/thingmagic/SLWelverexReader$ADDRESS;)Lcom/thingmagic/SLWelverexReader$SLBDataCmdReturn;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((addr == null) ? IntPtr.Zero : ((global::Java.Lang.Object) addr).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// This is the same call pattern as ParamGet, aimed at the Java method
				// ParamGet_oncemore.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBDataCmdReturn> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				GC.KeepAlive (addr);
			}
		}

		static Delegate GetParamSet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_Handler ()
		{
			if (cb_ParamSet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_ == null)
				cb_ParamSet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_ParamSet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_);
			return cb_ParamSet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_;
		}

		/// <summary>
		/// _JniMarshal_PPLL_Z means two object handles in (ADDRESS and String) and a JNI boolean
		/// out.
		/// </summary>
		static bool n_ParamSet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_addr, IntPtr native_str)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SLWelverexReader.ADDRESS p0 = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (native_addr, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string's characters into a managed string and does not
			// take over the caller's reference.
			string p1 = JNIEnv.GetString (native_str, JniHandleOwnership.DoNotTransfer);
			return __this.ParamSet (p0, p1);
		}

		[global::Android.Runtime.Register ("ParamSet", "(Lcom/thingmagic/SLWelverexReader$ADDRESS;Ljava/lang/String;)Z", "GetParamSet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_Handler")]
		public virtual unsafe bool ParamSet (global::Com.Thingmagic.SLWelverexReader.ADDRESS addr, string str)
		{
			const string __id = "ParamSet.(Lcom/thingmagic/SLWelverexReader$ADDRESS;Ljava/lang/String;)Z";
			// A new Java string is created from str before the try block, so the finally block can
			// always delete its local reference once the call returns or throws.
			IntPtr native_str = JNIEnv.NewString (str);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((addr == null) ? IntPtr.Zero : ((global::Java.Lang.Object) addr).Handle);
				__args [1] = new JniArgumentValue (native_str);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				// Only the string handle needs deleting. str needs no KeepAlive because its text
				// was already copied into the Java string, while addr is still lent by handle.
				JNIEnv.DeleteLocalRef (native_str);
				GC.KeepAlive (addr);
			}
		}

		static Delegate GetParamSet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_Handler ()
		{
			if (cb_ParamSet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_ == null)
				cb_ParamSet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_ParamSet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_);
			return cb_ParamSet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_;
		}

		static bool n_ParamSet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_addr, IntPtr native_str)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SLWelverexReader.ADDRESS p0 = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.ADDRESS> (native_addr, JniHandleOwnership.DoNotTransfer);
			// This is the same conversion as n_ParamSet. The string is copied and ADDRESS is
			// borrowed before the _oncemore override runs.
			string p1 = JNIEnv.GetString (native_str, JniHandleOwnership.DoNotTransfer);
			return __this.ParamSet_oncemore (p0, p1);
		}

		[global::Android.Runtime.Register ("ParamSet_oncemore", "(Lcom/thingmagic/SLWelverexReader$ADDRESS;Ljava/lang/String;)Z", "GetParamSet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_Handler")]
		public virtual unsafe bool ParamSet_oncemore (global::Com.Thingmagic.SLWelverexReader.ADDRESS addr, string str)
		{
			const string __id = "ParamSet_oncemore.(Lcom/thingmagic/SLWelverexReader$ADDRESS;Ljava/lang/String;)Z";
			IntPtr native_str = JNIEnv.NewString (str);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((addr == null) ? IntPtr.Zero : ((global::Java.Lang.Object) addr).Handle);
				__args [1] = new JniArgumentValue (native_str);
				// This is identical to ParamSet apart from the id, so the two differ only in which
				// Java method runs.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_str);
				GC.KeepAlive (addr);
			}
		}

		static Delegate GetReadyToUpdateHandler ()
		{
			if (cb_ReadyToUpdate == null)
				cb_ReadyToUpdate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ReadyToUpdate);
			return cb_ReadyToUpdate;
		}

		/// <summary>
		/// This handler returns nothing, so the delegate type is _JniMarshal_PP_V and no result is
		/// converted.
		/// </summary>
		static void n_ReadyToUpdate (IntPtr jnienv, IntPtr native__this)
		{
			Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ReadyToUpdate ();
		}

		[global::Android.Runtime.Register ("ReadyToUpdate", "()V", "GetReadyToUpdateHandler")]
		public virtual unsafe void ReadyToUpdate ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("ReadyToUpdate.()V", this, null);
		}

		static Delegate GetResetSettings_ZHandler ()
		{
			if (cb_ResetSettings_Z == null)
				cb_ResetSettings_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_Z) n_ResetSettings_Z);
			return cb_ResetSettings_Z;
		}

		/// <summary>
		/// The JNI boolean is already a bool here, so it passes straight to the override with no
		/// lookup or copy.
		/// </summary>
		static bool n_ResetSettings_Z (IntPtr jnienv, IntPtr native__this, bool bl)
		{
			return Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ResetSettings (bl);
		}

		[global::Android.Runtime.Register ("ResetSettings", "(Z)Z", "GetResetSettings_ZHandler")]
		public virtual unsafe bool ResetSettings (bool bl)
		{
			const string __id = "ResetSettings.(Z)Z";
			// There is no try/finally here. The only argument is a primitive, so there is no Java
			// reference to delete and no managed object to keep alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (bl);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		}

		static Delegate GetSetOnceMoreInterval_IIHandler ()
		{
			if (cb_SetOnceMoreInterval_II == null)
				cb_SetOnceMoreInterval_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_SetOnceMoreInterval_II);
			return cb_SetOnceMoreInterval_II;
		}

		/// <summary>
		/// i and v arrive as plain ints in signature order and go to the override in that same
		/// order.
		/// </summary>
		static void n_SetOnceMoreInterval_II (IntPtr jnienv, IntPtr native__this, int i, int v)
		{
			Java.Lang.Object.GetObject<SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetOnceMoreInterval (i, v);
		}

		[global::Android.Runtime.Register ("SetOnceMoreInterval", "(II)V", "GetSetOnceMoreInterval_IIHandler")]
		public virtual unsafe void SetOnceMoreInterval (int i, int v)
		{
			const string __id = "SetOnceMoreInterval.(II)V";
			// The signature "(II)V" means two int parameters and no result. Slot 0 must hold i and
			// slot 1 must hold v, because JNI matches arguments by position.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (i);
			__args [1] = new JniArgumentValue (v);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		static Delegate GetSet_Ant_Port_arrayIZLcom_garveza_HardWareDetector_Module_Type_Handler ()
		{
			if (cb_Set_Ant_Port_arrayIZLcom_garveza_HardWareDetector_Module_Type_ == null)
				cb_Set_Ant_Port_arrayIZLcom_garveza_HardWareDetector_Module_Type_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZL_V) n_Set_Ant_Port_arrayIZLcom_garveza_HardWareDetector_Module_Type_);
			return cb_Set_Ant_Port_arrayIZLcom_garveza_HardWareDetector_Module_Type_;
		}

		/// <summary>
		/// _JniMarshal_PPLZL_V covers the int[] handle, the boolean isdef and the Module_Type
		/// handle, with no result.
		/// </summary>
		static void n_Set_Ant_Port_arrayIZLcom_garveza_HardWareDetector_Module_Type_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ant, bool isdef, IntPtr native_module)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java int[] is copied into a new managed array, so the override works on a
			// managed copy.
			int[] p0 = (int[]) global::Android.Runtime.JNIEnv.GetArray (native_ant, JniHandleOwnership.DoNotTransfer, typeof (int));
			global::Com.Garveza.HardWareDetector.Module_Type p2 = global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (native_module, JniHandleOwnership.DoNotTransfer);
			__this.Set_Ant_Port (p0, isdef, p2);
			// Copying the managed array back is the only way changes made by the override reach
			// the Java array. A null array skips the copy.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_ant);
		}

		/// <summary>
		/// The ant array travels both ways like the buffer in OptoWelverex_Comm. Any port values the
		/// Java side rewrites are copied back into the caller's int[].
		/// </summary>
		[global::Android.Runtime.Register ("Set_Ant_Port", "([IZLcom/garveza/HardWareDetector$Module_Type;)V", "GetSet_Ant_Port_arrayIZLcom_garveza_HardWareDetector_Module_Type_Handler")]
		public virtual unsafe void Set_Ant_Port (int[] ant, bool isdef, global::Com.Garveza.HardWareDetector.Module_Type module)
		{
			const string __id = "Set_Ant_Port.([IZLcom/garveza/HardWareDetector$Module_Type;)V";
			// The ports are copied into a new Java int[] before the try block, so the finally
			// block can copy back and free that array.
			IntPtr native_ant = JNIEnv.NewArray (ant);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_ant);
				// isdef goes in slot 1, between the array and the module, matching the "[IZL"
				// order in the signature.
				__args [1] = new JniArgumentValue (isdef);
				__args [2] = new JniArgumentValue ((module == null) ? IntPtr.Zero : ((global::Java.Lang.Object) module).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (ant != null) {
					// The values are copied back into ant first, and then the local reference is
					// deleted. Reversing these steps would read from a deleted reference.
					JNIEnv.CopyArray (native_ant, ant);
					JNIEnv.DeleteLocalRef (native_ant);
				}
				GC.KeepAlive (ant);
				// module is passed only by handle, so it is kept alive until the void call
				// returns.
				GC.KeepAlive (module);
			}
		}

		/// <summary>
		/// _JniMarshal_PPLLLZ_V describes three short[] handles (read power, write power, time)
		/// followed by a boolean, with no result.
		/// </summary>
		static Delegate GetSet_Ant_Power_Time_arraySarraySarraySZHandler ()
		{
			if (cb_Set_Ant_Power_Time_arraySarraySarraySZ == null)
				cb_Set_Ant_Power_Time_arraySarraySarraySZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLZ_V) n_Set_Ant_Power_Time_arraySarraySarraySZ);
			return cb_Set_Ant_Power_Time_arraySarraySarraySZ;
		}

		static void n_Set_Ant_Power_Time_arraySarraySarraySZ (IntPtr jnienv, IntPtr native__this, IntPtr native_rpower, IntPtr native_wpower, IntPtr native_time, bool isdef)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each of the three Java short arrays is copied into its own managed array before the
			// override runs.
			short[] p0 = (short[]) global::Android.Runtime.JNIEnv.GetArray (native_rpower, JniHandleOwnership.DoNotTransfer, typeof (short));
			short[] p1 = (short[]) global::Android.Runtime.JNIEnv.GetArray (native_wpower, JniHandleOwnership.DoNotTransfer, typeof (short));
			short[] p2 = (short[]) global::Android.Runtime.JNIEnv.GetArray (native_time, JniHandleOwnership.DoNotTransfer, typeof (short));
			__this.Set_Ant_Power_Time (p0, p1, p2, isdef);
			// The three arrays are copied back one by one, so a null array skips only its own
			// copy. For example, a null time array still lets the read-power and write-power
			// changes reach Java.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_rpower);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_wpower);
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_time);
		}

	}
}
