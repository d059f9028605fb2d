/*
 * Connects the managed reader class to its Java peer over JNI, in both directions. Calls from .NET
 * go through public wrappers. Each packs its arguments into a stack-allocated JniArgumentValue
 * block, invokes the Java method by name and signature with virtual dispatch, and turns the
 * returned local reference into a managed object or array. Calls from Java reach static n_
 * callbacks, which find the managed peer, wrap the incoming handles without taking ownership, and
 * run the virtual C# method so managed overrides take effect. The Get…Handler methods build each
 * callback delegate on first request and cache it in a static field, and the Register attribute
 * names the handler that links a managed override to Java. Array parameters are copied across and
 * copied back after the call, so in-place element changes made on the far side survive.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {
	public partial class SerialReader : global::Com.Thingmagic.Reader {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='executeTagOp' and count(parameter)=2 and parameter[1][@type='com.thingmagic.TagOp'] and parameter[2][@type='com.thingmagic.TagFilter']]"
		[global::Android.Runtime.Register ("executeTagOp", "(Lcom/thingmagic/TagOp;Lcom/thingmagic/TagFilter;)Ljava/lang/Object;", "GetExecuteTagOp_Lcom_thingmagic_TagOp_Lcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe global::Java.Lang.Object ExecuteTagOp (global::Com.Thingmagic.TagOp tagOP, global::Com.Thingmagic.ITagFilter target)
		{
			// The finally block runs the KeepAlive calls even when the Java method throws. The
			// argument handles are borrowed from the managed wrappers rather than created here, so
			// there is nothing to delete.
			try {
				// One slot per Java parameter, in the order of the JNI signature. The block lives
				// on the stack and is valid only for this call, so it must not be stored.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null argument becomes IntPtr.Zero, which Java receives as a null reference.
				__args [0] = new JniArgumentValue ((tagOP == null) ? IntPtr.Zero : ((global::Java.Lang.Object) tagOP).Handle);
				// A non-null ITagFilter is cast to Java.Lang.Object to reach its handle, so an
				// implementation that is not a Java.Lang.Object throws InvalidCastException here.
				__args [1] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// The key is name.signature and the lookup dispatches virtually, so a Java
				// subclass override of executeTagOp runs. The key must match the Java method
				// exactly, or the lookup fails at run time.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("executeTagOp.(Lcom/thingmagic/TagOp;Lcom/thingmagic/TagFilter;)Ljava/lang/Object;", this, __args);
				// TransferLocalRef gives the returned local reference to the wrapper, which
				// releases it; a Java null result yields null here.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps both managed wrappers reachable until the Java call has returned;
				// otherwise the collector could finalize one mid-call and release a handle Java is
				// still using.
				global::System.GC.KeepAlive (tagOP);
				global::System.GC.KeepAlive (target);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Supplies the delegate that Java invokes for firmwareLoad when a managed subclass
		/// overrides FirmwareLoad. It is built on first request and reused. _JniMarshal_PPL_V fits
		/// two pointers, one object reference and a void return.
		/// </summary>
		static Delegate GetFirmwareLoad_Ljava_io_InputStream_Handler ()
		{
			if (cb_firmwareLoad_Ljava_io_InputStream_ == null)
				cb_firmwareLoad_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_FirmwareLoad_Ljava_io_InputStream_);
			return cb_firmwareLoad_Ljava_io_InputStream_;
		}

		/// <summary>
		/// Entry point for Java's firmwareLoad. jnienv and native__this come from JNI, and
		/// native_fwStr is a local reference owned by the Java caller.
		/// </summary>
		static void n_FirmwareLoad_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fwStr)
		{
			// Finds the managed peer of the Java object. DoNotTransfer leaves the reference with
			// the JNI frame, which frees it when this callback returns.
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java InputStream as a .NET Stream so a managed override can read it with
			// Stream APIs; the wrapper does not own the handle.
			global::System.IO.Stream fwStr = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_fwStr, JniHandleOwnership.DoNotTransfer);
			// Virtual call: the most-derived managed FirmwareLoad runs, which is how a C# override
			// receives Java's call.
			__this.FirmwareLoad (fwStr);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps this override to Java's firmwareLoad, which takes one InputStream and returns
		/// nothing, and names the handler above as the source of the callback.
		/// </summary>
		[global::Android.Runtime.Register ("firmwareLoad", "(Ljava/io/InputStream;)V", "GetFirmwareLoad_Ljava_io_InputStream_Handler")]
		public override unsafe void FirmwareLoad (global::System.IO.Stream fwStr)
		{
			// Wraps the managed Stream as a Java InputStream and returns a new local reference,
			// which this method owns and must delete.
			var native_fwStr = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (fwStr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fwStr);
				// Any read that Java performs on the adapter is served from fwStr during this
				// call, so fwStr has to stay open until the call returns.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("firmwareLoad.(Ljava/io/InputStream;)V", this, __args);
			} finally {
				// Deletes the adapter's local reference even if the Java call throws, since the
				// JNI local reference table has a limited size.
				JNIEnv.DeleteLocalRef (native_fwStr);
				global::System.GC.KeepAlive (fwStr);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Marked obsolete like the GetGPIODirection it reaches through n_GetGPIODirection_Z, so
		/// using that obsolete member here raises no compiler warning.
		/// </summary>
		[global::System.Obsolete]
		static Delegate GetGetGPIODirection_ZHandler ()
		{
			if (cb_getGPIODirection_Z == null)
				cb_getGPIODirection_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_GetGPIODirection_Z);
			return cb_getGPIODirection_Z;
		}

		/// <summary>
		/// Java passes wantOut as a plain JNI boolean. The managed int[] result has to become a
		/// Java array before it can be returned.
		/// </summary>
		[global::System.Obsolete]
		static IntPtr n_GetGPIODirection_Z (IntPtr jnienv, IntPtr native__this, bool wantOut)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewArray copies the managed int[] into a fresh Java int array, and the returned
			// local reference passes to the Java caller.
			return JNIEnv.NewArray (__this.GetGPIODirection (wantOut));
		}
#pragma warning restore 0169

		[global::System.Obsolete ("deprecated")]
		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='getGPIODirection' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("getGPIODirection", "(Z)[I", "GetGetGPIODirection_ZHandler")]
		public virtual unsafe int[] GetGPIODirection (bool wantOut)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The bool overload sends wantOut as a JNI boolean, matching the Z in the signature.
			__args [0] = new JniArgumentValue (wantOut);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getGPIODirection.(Z)[I", this, __args);
			// GetArray copies the Java int[] into a new managed int[] and releases the local
			// reference. Later changes to the returned array do not reach Java.
			return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		}

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PP_L fits a Java method with no arguments beyond jnienv and this that
		/// returns an object reference.
		/// </summary>
		static Delegate GetGpiGetHandler ()
		{
			if (cb_gpiGet == null)
				cb_gpiGet = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GpiGet);
			return cb_gpiGet;
		}

		static IntPtr n_GpiGet (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed GpioPin[] into a new Java array of Reader$GpioPin for the Java
			// caller.
			return JNIEnv.NewArray (__this.GpiGet ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='gpiGet' and count(parameter)=0]"
		[global::Android.Runtime.Register ("gpiGet", "()[Lcom/thingmagic/Reader$GpioPin;", "GetGpiGetHandler")]
		public override unsafe global::Com.Thingmagic.Reader.GpioPin[] GpiGet ()
		{
			// Passing null for the argument block is allowed because gpiGet takes no parameters.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("gpiGet.()[Lcom/thingmagic/Reader$GpioPin;", this, null);
			// The GpioPin element type tells GetArray to give each Java element a managed GpioPin
			// peer.
			return (global::Com.Thingmagic.Reader.GpioPin[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.Reader.GpioPin));
		}

#pragma warning disable 0169
		static Delegate GetGpoSet_arrayLcom_thingmagic_Reader_GpioPin_Handler ()
		{
			if (cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_ == null)
				cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GpoSet_arrayLcom_thingmagic_Reader_GpioPin_);
			return cb_gpoSet_arrayLcom_thingmagic_Reader_GpioPin_;
		}

		/// <summary>
		/// Callback for Java's gpoSet: the array arrives as one reference that the Java caller
		/// owns.
		/// </summary>
		static void n_GpoSet_arrayLcom_thingmagic_Reader_GpioPin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_state)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java array into a managed array; DoNotTransfer because the reference
			// stays with the Java caller.
			global::Com.Thingmagic.Reader.GpioPin[] state = (global::Com.Thingmagic.Reader.GpioPin[]) JNIEnv.GetArray (native_state, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Thingmagic.Reader.GpioPin));
			__this.GpoSet (state);
			// After the managed GpoSet returns, writes the elements back into the Java array so
			// any slot the override replaced is visible to Java. A null array is skipped, since
			// there is nothing to copy.
			if (state != null)
				global::Android.Runtime.JNIEnv.CopyArray (state, native_state);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='gpoSet' and count(parameter)=1 and parameter[1][@type='com.thingmagic.Reader.GpioPin[]']]"
		[global::Android.Runtime.Register ("gpoSet", "([Lcom/thingmagic/Reader$GpioPin;)V", "GetGpoSet_arrayLcom_thingmagic_Reader_GpioPin_Handler")]
		public override unsafe void GpoSet (global::Com.Thingmagic.Reader.GpioPin[] state)
		{
			// Builds a Java copy of state. The Java method works only on this copy, not on the
			// managed array itself.
			var native_state = JNIEnv.NewArray (state);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_state);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("gpoSet.([Lcom/thingmagic/Reader$GpioPin;)V", this, __args);
			} finally {
				// Runs only when state is non-null. The copy's elements are written back into
				// state and the local reference is released. Example: with a two-element state
				// whose second slot Java replaces, state[1] afterward holds the new pin.
				if (state != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_state, state);
					JNIEnv.DeleteLocalRef (native_state);
				}
				global::System.GC.KeepAlive (state);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLL_V fits two object references after jnienv and this, with a void result.
		/// </summary>
		static Delegate GetKillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_Handler ()
		{
			if (cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_ == null)
				cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_KillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_);
			return cb_killTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_;
		}

		static void n_KillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_auth)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// target and auth are looked up without taking ownership; a null Java argument gives
			// null here.
			global::Com.Thingmagic.ITagFilter target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagAuthentication auth = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagAuthentication> (native_auth, JniHandleOwnership.DoNotTransfer);
			__this.KillTag (target, auth);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='killTag' and count(parameter)=2 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='com.thingmagic.TagAuthentication']]"
		[global::Android.Runtime.Register ("killTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagAuthentication;)V", "GetKillTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagAuthentication_Handler")]
		public override unsafe void KillTag (global::Com.Thingmagic.ITagFilter target, global::Com.Thingmagic.TagAuthentication auth)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// No null check is made here: a null target or auth reaches Java's killTag as a
				// null reference.
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue ((auth == null) ? IntPtr.Zero : ((global::Java.Lang.Object) auth).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("killTag.(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagAuthentication;)V", this, __args);
			} finally {
				// Both wrappers must outlive the Java call, because only their handles were
				// passed.
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (auth);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the lockTag callback delegate, which has the same two-reference, void shape as
		/// the killTag one.
		/// </summary>
		static Delegate GetLockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_Handler ()
		{
			if (cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_ == null)
				cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_LockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_);
			return cb_lockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_;
		}

		static void n_LockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_ (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native__lock)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagLockAction @lock = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagLockAction> (native__lock, JniHandleOwnership.DoNotTransfer);
			__this.LockTag (target, @lock);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='lockTag' and count(parameter)=2 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='com.thingmagic.TagLockAction']]"
		[global::Android.Runtime.Register ("lockTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagLockAction;)V", "GetLockTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagLockAction_Handler")]
		public override unsafe void LockTag (global::Com.Thingmagic.ITagFilter target, global::Com.Thingmagic.TagLockAction @lock)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue ((@lock == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @lock).Handle);
				// A void call. A Java exception thrown by lockTag surfaces here as a managed
				// exception after the finally block has run.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("lockTag.(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagLockAction;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (@lock);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLLLS_L fits three object references and a short, returning an object
		/// reference.
		/// </summary>
		static Delegate GetMsgSetupReadTagSingle_Lcom_thingmagic_TagReadData_TagMetadataFlag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_SHandler ()
		{
			if (cb_msgSetupReadTagSingle_Lcom_thingmagic_TagReadData_TagMetadataFlag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_S == null)
				cb_msgSetupReadTagSingle_Lcom_thingmagic_TagReadData_TagMetadataFlag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_S = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLS_L) n_MsgSetupReadTagSingle_Lcom_thingmagic_TagReadData_TagMetadataFlag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_S);
			return cb_msgSetupReadTagSingle_Lcom_thingmagic_TagReadData_TagMetadataFlag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_S;
		}

		/// <summary>
		/// timeout arrives as a C# short, matching JNI's 16-bit S, so it ranges from -32768 to
		/// 32767.
		/// </summary>
		static IntPtr n_MsgSetupReadTagSingle_Lcom_thingmagic_TagReadData_TagMetadataFlag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_S (IntPtr jnienv, IntPtr native__this, IntPtr native_metadataFlags, IntPtr native_filter, IntPtr native_protocol, short timeout)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagReadData.TagMetadataFlag metadataFlags = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (native_metadataFlags, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer);
			// The managed byte[] result is copied into a new Java byte array for the Java caller.
			return JNIEnv.NewArray (__this.MsgSetupReadTagSingle (metadataFlags, filter, protocol, timeout));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='msgSetupReadTagSingle' and count(parameter)=4 and parameter[1][@type='com.thingmagic.TagReadData.TagMetadataFlag'] and parameter[2][@type='com.thingmagic.TagFilter'] and parameter[3][@type='com.thingmagic.TagProtocol'] and parameter[4][@type='short']]"
		[global::Android.Runtime.Register ("msgSetupReadTagSingle", "(Lcom/thingmagic/TagReadData$TagMetadataFlag;Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagProtocol;S)[B", "GetMsgSetupReadTagSingle_Lcom_thingmagic_TagReadData_TagMetadataFlag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_SHandler")]
		public virtual unsafe byte[] MsgSetupReadTagSingle (global::Com.Thingmagic.TagReadData.TagMetadataFlag metadataFlags, global::Com.Thingmagic.ITagFilter filter, global::Com.Thingmagic.TagProtocol protocol, short timeout)
		{
			try {
				// Four slots in signature order: flags, filter, protocol, then the short timeout.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((metadataFlags == null) ? IntPtr.Zero : ((global::Java.Lang.Object) metadataFlags).Handle);
				__args [1] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [2] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				// The short overload keeps the 16-bit width that the S in the signature requires;
				// for example, a timeout of 500 is sent unchanged as the short 500.
				__args [3] = new JniArgumentValue (timeout);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("msgSetupReadTagSingle.(Lcom/thingmagic/TagReadData$TagMetadataFlag;Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagProtocol;S)[B", this, __args);
				// Copies the Java byte[] into a managed byte[], and TransferLocalRef releases the
				// Java reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::System.GC.KeepAlive (metadataFlags);
				global::System.GC.KeepAlive (filter);
				global::System.GC.KeepAlive (protocol);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPJ_L fits one long argument and an object result.
		/// </summary>
		static Delegate GetRead_JHandler ()
		{
			if (cb_read_J == null)
				cb_read_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_Read_J);
			return cb_read_J;
		}

		static IntPtr n_Read_J (IntPtr jnienv, IntPtr native__this, long timeout)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each managed TagReadData returned by the override is placed into a new Java array
			// handed back to Java.
			return JNIEnv.NewArray (__this.Read (timeout));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='read' and count(parameter)=1 and parameter[1][@type='long']]"
		[global::Android.Runtime.Register ("read", "(J)[Lcom/thingmagic/TagReadData;", "GetRead_JHandler")]
		public override unsafe global::Com.Thingmagic.TagReadData[] Read (long timeout)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// timeout is a 64-bit long, the J in the signature, and is passed on with no
			// conversion or range check.
			__args [0] = new JniArgumentValue (timeout);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("read.(J)[Lcom/thingmagic/TagReadData;", this, __args);
			// Each Java TagReadData element becomes a managed peer in the result; an empty Java
			// array gives an empty managed array.
			return (global::Com.Thingmagic.TagReadData[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.TagReadData));
		}

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPLIII_L fits one object and three ints, returning an object; the
		/// word-reading handler below has the same shape.
		/// </summary>
		static Delegate GetReadTagMemBytes_Lcom_thingmagic_TagFilter_IIIHandler ()
		{
			if (cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III == null)
				cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_L) n_ReadTagMemBytes_Lcom_thingmagic_TagFilter_III);
			return cb_readTagMemBytes_Lcom_thingmagic_TagFilter_III;
		}

		static IntPtr n_ReadTagMemBytes_Lcom_thingmagic_TagFilter_III (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int bank, int address, int count)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			// bank, address and count reach the managed override unchanged, and its byte[] is
			// copied into a new Java array.
			return JNIEnv.NewArray (__this.ReadTagMemBytes (target, bank, address, count));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='readTagMemBytes' and count(parameter)=4 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("readTagMemBytes", "(Lcom/thingmagic/TagFilter;III)[B", "GetReadTagMemBytes_Lcom_thingmagic_TagFilter_IIIHandler")]
		public override unsafe byte[] ReadTagMemBytes (global::Com.Thingmagic.ITagFilter target, int bank, int address, int count)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// bank, address and count go out as three JNI ints (III) with no bounds check
				// here. For example, target null, bank 1, address 2 and count 6 reach Java as
				// (null, 1, 2, 6).
				__args [1] = new JniArgumentValue (bank);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (count);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("readTagMemBytes.(Lcom/thingmagic/TagFilter;III)[B", this, __args);
				// Same arguments as ReadTagMemWords, but the [B result converts to byte[] instead
				// of short[].
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::System.GC.KeepAlive (target);
			}
		}

#pragma warning disable 0169
		static Delegate GetReadTagMemWords_Lcom_thingmagic_TagFilter_IIIHandler ()
		{
			if (cb_readTagMemWords_Lcom_thingmagic_TagFilter_III == null)
				cb_readTagMemWords_Lcom_thingmagic_TagFilter_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIII_L) n_ReadTagMemWords_Lcom_thingmagic_TagFilter_III);
			return cb_readTagMemWords_Lcom_thingmagic_TagFilter_III;
		}

		static IntPtr n_ReadTagMemWords_Lcom_thingmagic_TagFilter_III (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int bank, int address, int count)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			// The short[] from the managed override becomes a Java short array for the caller.
			return JNIEnv.NewArray (__this.ReadTagMemWords (target, bank, address, count));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='readTagMemWords' and count(parameter)=4 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[global::Android.Runtime.Register ("readTagMemWords", "(Lcom/thingmagic/TagFilter;III)[S", "GetReadTagMemWords_Lcom_thingmagic_TagFilter_IIIHandler")]
		public override unsafe short[] ReadTagMemWords (global::Com.Thingmagic.ITagFilter target, int bank, int address, int count)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (bank);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (count);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("readTagMemWords.(Lcom/thingmagic/TagFilter;III)[S", this, __args);
				// [S maps to short[], so each element is a signed 16-bit value. A word with all 16
				// bits set reads back as -1, so mask it with 0xFFFF to get an unsigned view.
				return (short[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (short));
			} finally {
				global::System.GC.KeepAlive (target);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the removeTransportListener callback, a single object argument with no result.
		/// </summary>
		static Delegate GetRemoveTransportListener_Lcom_thingmagic_TransportListener_Handler ()
		{
			if (cb_removeTransportListener_Lcom_thingmagic_TransportListener_ == null)
				cb_removeTransportListener_Lcom_thingmagic_TransportListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RemoveTransportListener_Lcom_thingmagic_TransportListener_);
			return cb_removeTransportListener_Lcom_thingmagic_TransportListener_;
		}

		static void n_RemoveTransportListener_Lcom_thingmagic_TransportListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_l)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// l is the listener Java passes, looked up without taking ownership; it is null if
			// Java passes null.
			global::Com.Thingmagic.ITransportListener l = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITransportListener> (native_l, JniHandleOwnership.DoNotTransfer);
			__this.RemoveTransportListener (l);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='removeTransportListener' and count(parameter)=1 and parameter[1][@type='com.thingmagic.TransportListener']]"
		[global::Android.Runtime.Register ("removeTransportListener", "(Lcom/thingmagic/TransportListener;)V", "GetRemoveTransportListener_Lcom_thingmagic_TransportListener_Handler")]
		public override unsafe void RemoveTransportListener (global::Com.Thingmagic.ITransportListener l)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A non-null listener must be a Java.Lang.Object to yield a handle; otherwise the
				// cast throws InvalidCastException.
				__args [0] = new JniArgumentValue ((l == null) ? IntPtr.Zero : ((global::Java.Lang.Object) l).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("removeTransportListener.(Lcom/thingmagic/TransportListener;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (l);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPL_V: the whole AntPower array arrives as a single object reference.
		/// </summary>
		static Delegate GetSetAntennaPort_arrayLcom_garveza_AntPower_Handler ()
		{
			if (cb_setAntennaPort_arrayLcom_garveza_AntPower_ == null)
				cb_setAntennaPort_arrayLcom_garveza_AntPower_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetAntennaPort_arrayLcom_garveza_AntPower_);
			return cb_setAntennaPort_arrayLcom_garveza_AntPower_;
		}

		static void n_SetAntennaPort_arrayLcom_garveza_AntPower_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ants)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java AntPower array into managed peers before calling the override.
			global::Com.Garveza.AntPower[] ants = (global::Com.Garveza.AntPower[]) JNIEnv.GetArray (native_ants, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Garveza.AntPower));
			__this.SetAntennaPort (ants);
			// Writes the elements back into the Java array after SetAntennaPort, so replacements
			// made by a managed override reach Java.
			if (ants != null)
				global::Android.Runtime.JNIEnv.CopyArray (ants, native_ants);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='setAntennaPort' and count(parameter)=1 and parameter[1][@type='com.garveza.AntPower[]']]"
		[global::Android.Runtime.Register ("setAntennaPort", "([Lcom/garveza/AntPower;)V", "GetSetAntennaPort_arrayLcom_garveza_AntPower_Handler")]
		public virtual unsafe void SetAntennaPort (global::Com.Garveza.AntPower[] ants)
		{
			// NewArray builds a Java AntPower array from the managed elements; Java works on that
			// array, not on ants.
			var native_ants = JNIEnv.NewArray (ants);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_ants);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setAntennaPort.([Lcom/garveza/AntPower;)V", this, __args);
			} finally {
				// Copies Java's possibly changed elements back into ants, then frees the local
				// reference. Both steps are skipped when ants is null.
				if (ants != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_ants, ants);
					JNIEnv.DeleteLocalRef (native_ants);
				}
				global::System.GC.KeepAlive (ants);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// _JniMarshal_PPI_V fits one int argument and a void result.
		/// </summary>
		static Delegate GetSetCurrentAntenna_IHandler ()
		{
			if (cb_setCurrentAntenna_I == null)
				cb_setCurrentAntenna_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetCurrentAntenna_I);
			return cb_setCurrentAntenna_I;
		}

		static void n_SetCurrentAntenna_I (IntPtr jnienv, IntPtr native__this, int a)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The static callback can call the protected method because it is declared in the same
			// class.
			__this.SetCurrentAntenna (a);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='setCurrentAntenna' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("setCurrentAntenna", "(I)V", "GetSetCurrentAntenna_IHandler")]
		protected virtual unsafe void SetCurrentAntenna (int a)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// a is sent as a JNI int (I) unchanged. Being protected, this method is reachable from
			// .NET only inside this class and its subclasses.
			__args [0] = new JniArgumentValue (a);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setCurrentAntenna.(I)V", this, __args);
		}

#pragma warning disable 0169
		/// <summary>
		/// Marked obsolete to match the deprecated SetGPIODirection reached through its callback.
		/// </summary>
		[global::System.Obsolete]
		static Delegate GetSetGPIODirection_ZarrayIHandler ()
		{
			if (cb_setGPIODirection_ZarrayI == null)
				cb_setGPIODirection_ZarrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n_SetGPIODirection_ZarrayI);
			return cb_setGPIODirection_ZarrayI;
		}

		[global::System.Obsolete]
		static void n_SetGPIODirection_ZarrayI (IntPtr jnienv, IntPtr native__this, bool wantOut, IntPtr native_pins)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// pins is copied out of the Java int[] into a managed array; the null check below
			// covers a null Java argument.
			int[] pins = (int[]) JNIEnv.GetArray (native_pins, JniHandleOwnership.DoNotTransfer, typeof (int));
			__this.SetGPIODirection (wantOut, pins);
			// Copies the managed pins back so edits made by the override reach Java's array.
			if (pins != null)
				global::Android.Runtime.JNIEnv.CopyArray (pins, native_pins);
		}
#pragma warning restore 0169

		/// <summary>
		/// Signature (Z[I)V means a boolean, then an int array, with no result.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='setGPIODirection' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='int[]']]"
		[global::Android.Runtime.Register ("setGPIODirection", "(Z[I)V", "GetSetGPIODirection_ZarrayIHandler")]
		public virtual unsafe void SetGPIODirection (bool wantOut, int[] pins)
		{
			// Java receives a copy of pins, and the finally block syncs that copy back.
			var native_pins = JNIEnv.NewArray (pins);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Argument order follows the signature: wantOut in slot 0, the array in slot 1.
				// For example, wantOut true with pins {1, 3} is sent as (true, [1, 3]).
				__args [0] = new JniArgumentValue (wantOut);
				__args [1] = new JniArgumentValue (native_pins);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setGPIODirection.(Z[I)V", this, __args);
			} finally {
				if (pins != null) {
					// Copies Java-side changes into pins before releasing the local reference, so
					// after return pins holds whatever Java left in the array.
					global::Android.Runtime.JNIEnv.CopyArray (native_pins, pins);
					JNIEnv.DeleteLocalRef (native_pins);
				}
				global::System.GC.KeepAlive (pins);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Supplies the cached callback that Java uses for setProtocol when a managed subclass
		/// overrides it.
		/// </summary>
		static Delegate GetSetProtocol_Lcom_thingmagic_TagProtocol_Handler ()
		{
			if (cb_setProtocol_Lcom_thingmagic_TagProtocol_ == null)
				cb_setProtocol_Lcom_thingmagic_TagProtocol_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetProtocol_Lcom_thingmagic_TagProtocol_);
			return cb_setProtocol_Lcom_thingmagic_TagProtocol_;
		}

		static void n_SetProtocol_Lcom_thingmagic_TagProtocol_ (IntPtr jnienv, IntPtr native__this, IntPtr native_protocol)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// protocol gets a managed TagProtocol peer without taking ownership; a null Java
			// argument gives null.
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the virtual managed SetProtocol, so the most-derived override handles
			// Java's call.
			__this.SetProtocol (protocol);
		}
#pragma warning restore 0169
	}
}
