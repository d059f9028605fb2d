/*
 * Lets .NET code call a set of Java reader methods on SerialReader, and lets Java call back into
 * .NET overrides of the same methods. Each outward call follows one path. It converts managed
 * arguments into JNI values, invokes the Java method by its name-and-signature string through the
 * shared _members table, then converts the result back. Local references are released in a finally
 * block. For the inward path, each Register attribute names a static handler getter. That getter
 * lazily builds and caches a delegate in a static cb_ field. The delegate runs an n_ callback,
 * which resolves the managed peer from the Java handle, converts the arguments and calls the
 * virtual member. Arrays are copied in both directions, so in-place edits made on either side
 * reach the caller.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic
{
	public partial class SerialReader : global::Com.Thingmagic.Reader {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='GetIP' and count(parameter)=0]"
		[global::Android.Runtime.Register ("GetIP", "()[Ljava/lang/String;", "GetGetIPHandler")]
		public virtual unsafe string[] GetIP ()
		{
			// The Java call returns a local reference; GetArray is given its handle with
			// TransferLocalRef, so it builds the managed string array and then owns and releases
			// that reference, leaving nothing for this method to free.
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("GetIP.()[Ljava/lang/String;", this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='GetLogAntConf' and count(parameter)=0]"
		[global::Android.Runtime.Register ("GetLogAntConf", "()[Lcom/garveza/AntPower;", "GetGetLogAntConfHandler")]
		public virtual unsafe global::Com.Garveza.AntPower[] GetLogAntConf ()
		{
			// The result is converted with AntPower as the element type, so each Java element is
			// wrapped as a managed AntPower peer; the local reference is released by GetArray
			// because ownership is transferred.
			return (global::Com.Garveza.AntPower[]) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("GetLogAntConf.()[Lcom/garveza/AntPower;", this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.AntPower));
		}

		/// <summary>
		/// Builds the callback delegate only on first request and then reuses it; if two threads
		/// race here, each creates an equivalent delegate and the later store simply replaces the
		/// earlier one.
		/// </summary>
		static Delegate GetGetLogAntConfHandler ()
		{
			// CreateDelegate wraps the raw callback for the JNI boundary; the wrapped delegate is
			// what the runtime registers with Java, not the bare method group.
			if (cb_GetLogAntConf == null)
				cb_GetLogAntConf = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_GetLogAntConf));
			return cb_GetLogAntConf;
		}

		/// <summary>
		/// Runs when Java calls GetLogAntConf on an object backed by a managed subclass; the jnienv
		/// and native__this pointers come straight from the JNI call.
		/// </summary>
		static IntPtr n_GetLogAntConf (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because Java still owns the this reference; the managed result
			// is copied into a new Java array whose local reference is handed back to Java as the
			// return value.
			return global::Android.Runtime.JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetLogAntConf ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='IOGET_Arm' and count(parameter)=0]"
		[global::Android.Runtime.Register ("IOGET_Arm", "()[Lcom/garveza/GPioPin;", "GetIOGET_ArmHandler")]
		public virtual unsafe global::Com.Garveza.GPioPin[] IOGET_Arm ()
		{
			// Same pattern as GetLogAntConf, with GPioPin as the element type used to wrap each
			// returned Java object.
			return (global::Com.Garveza.GPioPin[]) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("IOGET_Arm.()[Lcom/garveza/GPioPin;", this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.GPioPin));
		}

		static Delegate GetIOGET_ArmHandler ()
		{
			if (cb_IOGET_Arm == null)
				cb_IOGET_Arm = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_IOGET_Arm));
			return cb_IOGET_Arm;
		}

		/// <summary>
		/// Bridges a Java-side IOGET_Arm call to the managed virtual, so a managed override is what
		/// actually produces the array Java receives.
		/// </summary>
		static IntPtr n_IOGET_Arm (IntPtr jnienv, IntPtr native__this)
		{
			// The returned managed array, possibly from an override, becomes a fresh Java array;
			// Java takes over that local reference.
			return global::Android.Runtime.JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IOGET_Arm ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='IOSET_Arm' and count(parameter)=1 and parameter[1][@type='com.garveza.GPioPin[]']]"
		[global::Android.Runtime.Register ("IOSET_Arm", "([Lcom/garveza/GPioPin;)Z", "GetIOSET_Arm_arrayLcom_garveza_GPioPin_Handler")]
		public virtual unsafe bool IOSET_Arm (global::Com.Garveza.GPioPin[] gp)
		{
			// NewArray makes a Java copy of gp before the call, so Java never sees the managed
			// array itself, only this copy.
			IntPtr native_gp = global::Android.Runtime.JNIEnv.NewArray (gp);
			try {
				// One stack slot is enough because the Java method takes a single argument;
				// stackalloc memory lives only until this method returns, which is after the call
				// completes.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_gp);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("IOSET_Arm.([Lcom/garveza/GPioPin;)Z", this, __args);
			} finally {
				// Only a non-null gp had a Java copy made for it; any changes Java made to that
				// copy are written back into gp before the local reference is deleted, so the copy
				// must come first.
				if (gp != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_gp, gp);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_gp);
				}
				// Keeps gp reachable until the Java call and copy-back have finished.
				global::System.GC.KeepAlive (gp);
			}
		}

		static Delegate GetIOSET_Arm_arrayLcom_garveza_GPioPin_Handler ()
		{
			if (cb_IOSET_Arm_arrayLcom_garveza_GPioPin_ == null)
				cb_IOSET_Arm_arrayLcom_garveza_GPioPin_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_Z (n_IOSET_Arm_arrayLcom_garveza_GPioPin_));
			return cb_IOSET_Arm_arrayLcom_garveza_GPioPin_;
		}

		/// <summary>
		/// Inbound path for IOSET_Arm: Java passes its own array handle, which this callback must
		/// not free.
		/// </summary>
		static bool n_IOSET_Arm_arrayLcom_garveza_GPioPin_ (IntPtr jnienv, IntPtr native__this, IntPtr native_gp)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray with DoNotTransfer copies the Java array into a new managed array while
			// leaving the Java reference owned by the caller.
			global::Com.Garveza.GPioPin[] gp = (global::Com.Garveza.GPioPin[]) global::Android.Runtime.JNIEnv.GetArray (native_gp, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Garveza.GPioPin));
			bool __ret = __this.IOSET_Arm (gp);
			// Writes any in-place changes the managed override made back into the Java array, so
			// the Java caller observes them just as it would with a Java implementation.
			if (gp != null)
				global::Android.Runtime.JNIEnv.CopyArray (gp, native_gp);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='ResetModule_arm7b' and count(parameter)=0]"
		[global::Android.Runtime.Register ("ResetModule_arm7b", "()V", "GetResetModule_arm7bHandler")]
		public virtual unsafe void ResetModule_arm7b ()
		{
			// A void, no-argument call passes null instead of an argument buffer.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("ResetModule_arm7b.()V", this, null);
		}

		static Delegate GetResetModule_arm7bHandler ()
		{
			if (cb_ResetModule_arm7b == null)
				cb_ResetModule_arm7b = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_V (n_ResetModule_arm7b));
			return cb_ResetModule_arm7b;
		}

		static void n_ResetModule_arm7b (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ResetModule_arm7b ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='ResetSettings__' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("ResetSettings__", "(Z)Z", "GetResetSettings___ZHandler")]
		public override unsafe bool ResetSettings__ (bool bl)
		{
			const string __id = "ResetSettings__.(Z)Z";
			// The bool is wrapped directly as a JNI boolean value; no reference is created, so
			// there is nothing to release afterwards.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (bl);
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
		}

		static Delegate GetResetSettings___ZHandler ()
		{
			if (cb_ResetSettings___Z == null)
				cb_ResetSettings___Z = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPZ_Z (n_ResetSettings___Z));
			return cb_ResetSettings___Z;
		}

		/// <summary>
		/// Java hands the boolean over as a value, so the parameter needs no conversion before the
		/// managed override receives it.
		/// </summary>
		static bool n_ResetSettings___Z (IntPtr jnienv, IntPtr native__this, bool bl)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ResetSettings__ (bl);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='SetIP' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("SetIP", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSetIP_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void SetIP (string ip, string subnet, string gateway)
		{
			// Three Java strings are created before the try; each is a local reference and is
			// deleted in the finally whether or not the Java call throws.
			IntPtr native_ip = global::Android.Runtime.JNIEnv.NewString (ip);
			IntPtr native_subnet = global::Android.Runtime.JNIEnv.NewString (subnet);
			IntPtr native_gateway = global::Android.Runtime.JNIEnv.NewString (gateway);
			try {
				// Argument order ip, subnet, gateway must match the three string positions in the
				// signature string below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_ip);
				__args [1] = new JniArgumentValue (native_subnet);
				__args [2] = new JniArgumentValue (native_gateway);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("SetIP.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// All three deletes run in the finally, so a failure inside SetIP on the Java side
				// does not leak the string references.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ip);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_subnet);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_gateway);
			}
		}

		static Delegate GetSetIP_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_SetIP_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_SetIP_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLLL_V (n_SetIP_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_));
			return cb_SetIP_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Inbound SetIP call: the three string handles belong to the Java caller.
		/// </summary>
		static void n_SetIP_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_ip, IntPtr native_subnet, IntPtr native_gateway)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString with DoNotTransfer produces managed copies and leaves the Java strings for
			// the caller to release.
			string ip = global::Android.Runtime.JNIEnv.GetString (native_ip, JniHandleOwnership.DoNotTransfer);
			string subnet = global::Android.Runtime.JNIEnv.GetString (native_subnet, JniHandleOwnership.DoNotTransfer);
			string gateway = global::Android.Runtime.JNIEnv.GetString (native_gateway, JniHandleOwnership.DoNotTransfer);
			__this.SetIP (ip, subnet, gateway);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='StartTagEvent__' and count(parameter)=0]"
		[global::Android.Runtime.Register ("StartTagEvent__", "()Z", "GetStartTagEvent__Handler")]
		public override unsafe bool StartTagEvent__ ()
		{
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("StartTagEvent__.()Z", this, null);
		}

		static Delegate GetStartTagEvent__Handler ()
		{
			if (cb_StartTagEvent__ == null)
				cb_StartTagEvent__ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_Z (n_StartTagEvent__));
			return cb_StartTagEvent__;
		}

		/// <summary>
		/// The Java boolean result comes straight from the managed member, which may be overridden
		/// further down the hierarchy.
		/// </summary>
		static bool n_StartTagEvent__ (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).StartTagEvent__ ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='addTransportListener' and count(parameter)=1 and parameter[1][@type='com.thingmagic.TransportListener']]"
		[global::Android.Runtime.Register ("addTransportListener", "(Lcom/thingmagic/TransportListener;)V", "GetAddTransportListener_Lcom_thingmagic_TransportListener_Handler")]
		public override unsafe void AddTransportListener (global::Com.Thingmagic.ITransportListener l)
		{
			// The Java name begins with a lowercase letter, while the managed name is
			// AddTransportListener; only the string here and in Register must match Java.
			const string __id = "addTransportListener.(Lcom/thingmagic/TransportListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener becomes a null Java reference. Otherwise the listener is cast to
				// Java.Lang.Object for its handle, so an implementation that does not derive from
				// Java.Lang.Object throws InvalidCastException here, before any Java call.
				__args [0] = new JniArgumentValue ((l == null) ? IntPtr.Zero : ((global::Java.Lang.Object) l).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener's managed peer alive until Java has received the reference.
				global::System.GC.KeepAlive (l);
			}
		}

		static Delegate GetAddTransportListener_Lcom_thingmagic_TransportListener_Handler ()
		{
			if (cb_addTransportListener_Lcom_thingmagic_TransportListener_ == null)
				cb_addTransportListener_Lcom_thingmagic_TransportListener_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPL_V (n_AddTransportListener_Lcom_thingmagic_TransportListener_));
			return cb_addTransportListener_Lcom_thingmagic_TransportListener_;
		}

		static void n_AddTransportListener_Lcom_thingmagic_TransportListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_l)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject finds the existing managed wrapper for the Java listener, or creates one,
			// so the managed override receives an ITransportListener rather than a raw handle.
			global::Com.Thingmagic.ITransportListener l = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITransportListener> (native_l, JniHandleOwnership.DoNotTransfer);
			__this.AddTransportListener (l);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='blockPermaLock' and count(parameter)=6 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='byte'] and parameter[3][@type='com.thingmagic.Gen2.Bank'] and parameter[4][@type='int'] and parameter[5][@type='byte'] and parameter[6][@type='byte[]']]"
		[global::Android.Runtime.Register ("blockPermaLock", "(Lcom/thingmagic/TagFilter;BLcom/thingmagic/Gen2$Bank;IB[B)[B", "GetBlockPermaLock_Lcom_thingmagic_TagFilter_BLcom_thingmagic_Gen2_Bank_IBarrayBHandler")]
		public virtual unsafe byte[] BlockPermaLock (global::Com.Thingmagic.ITagFilter target, sbyte readLock, global::Com.Thingmagic.Gen2.Bank bank, int blockPtr, sbyte blockRange, byte[] mask)
		{
			// Only the mask array needs a Java copy; target and bank are already Java peers and
			// are passed by their existing handles.
			IntPtr native_mask = global::Android.Runtime.JNIEnv.NewArray (mask);
			try {
				// Six slots are filled in the same order as the Java parameters: filter, read-lock
				// byte, bank, block pointer, block range and mask.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				// readLock and blockRange are sbyte because a Java byte is signed; their range is
				// -128 to 127, so a value such as 200 cannot be passed without wrapping to -56.
				__args [1] = new JniArgumentValue (readLock);
				__args [2] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [3] = new JniArgumentValue (blockPtr);
				__args [4] = new JniArgumentValue (blockRange);
				__args [5] = new JniArgumentValue (native_mask);
				var __rsval = _members.InstanceMethods.InvokeVirtualObjectMethod ("blockPermaLock.(Lcom/thingmagic/TagFilter;BLcom/thingmagic/Gen2$Bank;IB[B)[B", this, __args);
				// The returned Java byte array is copied into a managed byte array, and ownership
				// of its local reference passes to GetArray.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rsval.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Copy-back happens only when mask was non-null, then the mask's local reference
				// is freed; this runs even if the Java method throws.
				if (mask != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_mask, mask);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mask);
				}
				// target, bank and mask are all kept alive so none of their Java handles can be
				// released by finalization while Java still uses them.
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (bank);
				global::System.GC.KeepAlive (mask);
			}
		}

		static Delegate GetBlockPermaLock_Lcom_thingmagic_TagFilter_BLcom_thingmagic_Gen2_Bank_IBarrayBHandler ()
		{
			if (cb_blockPermaLock_Lcom_thingmagic_TagFilter_BLcom_thingmagic_Gen2_Bank_IBarrayB == null)
				cb_blockPermaLock_Lcom_thingmagic_TagFilter_BLcom_thingmagic_Gen2_Bank_IBarrayB = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLBLIBL_L (n_BlockPermaLock_Lcom_thingmagic_TagFilter_BLcom_thingmagic_Gen2_Bank_IBarrayB));
			return cb_blockPermaLock_Lcom_thingmagic_TagFilter_BLcom_thingmagic_Gen2_Bank_IBarrayB;
		}

		/// <summary>
		/// Inbound blockPermaLock: primitive arguments arrive as values, while the filter, bank and
		/// mask arrive as handles that stay owned by Java.
		/// </summary>
		static IntPtr n_BlockPermaLock_Lcom_thingmagic_TagFilter_BLcom_thingmagic_Gen2_Bank_IBarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_target, sbyte readLock, IntPtr native_bank, int blockPtr, sbyte blockRange, IntPtr native_mask)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.Bank bank = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.Bank> (native_bank, JniHandleOwnership.DoNotTransfer);
			byte[] mask = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_mask, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The managed result is turned into a new Java array before the mask copy-back; both
			// must happen before returning to Java.
			IntPtr __ret = global::Android.Runtime.JNIEnv.NewArray (__this.BlockPermaLock (target, readLock, bank, blockPtr, blockRange, mask));
			// Changes made to mask by the managed override are written into the caller's Java
			// array.
			if (mask != null)
				global::Android.Runtime.JNIEnv.CopyArray (mask, native_mask);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='blockWrite' and count(parameter)=5 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='com.thingmagic.Gen2.Bank'] and parameter[3][@type='int'] and parameter[4][@type='byte'] and parameter[5][@type='byte[]']]"
		[global::Android.Runtime.Register ("blockWrite", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/Gen2$Bank;IB[B)V", "GetBlockWrite_Lcom_thingmagic_TagFilter_Lcom_thingmagic_Gen2_Bank_IBarrayBHandler")]
		public virtual unsafe void BlockWrite (global::Com.Thingmagic.ITagFilter target, global::Com.Thingmagic.Gen2.Bank bank, int wordPtr, sbyte wordCount, byte[] data)
		{
			// Converts data up front; the Java method returns nothing, so the only outward result
			// is whatever Java writes into this copy of data.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				// Five arguments are packed in signature order: filter, bank, word pointer, word
				// count, data.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [2] = new JniArgumentValue (wordPtr);
				__args [3] = new JniArgumentValue (wordCount);
				__args [4] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("blockWrite.(Lcom/thingmagic/TagFilter;Lcom/thingmagic/Gen2$Bank;IB[B)V", this, __args);
			} finally {
				// Pulls any Java-side edits of data back into the managed array, then drops the
				// local reference.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				global::System.GC.KeepAlive (target);
				global::System.GC.KeepAlive (bank);
				global::System.GC.KeepAlive (data);
			}
		}

		static Delegate GetBlockWrite_Lcom_thingmagic_TagFilter_Lcom_thingmagic_Gen2_Bank_IBarrayBHandler ()
		{
			if (cb_blockWrite_Lcom_thingmagic_TagFilter_Lcom_thingmagic_Gen2_Bank_IBarrayB == null)
				cb_blockWrite_Lcom_thingmagic_TagFilter_Lcom_thingmagic_Gen2_Bank_IBarrayB = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPLLIBL_V (n_BlockWrite_Lcom_thingmagic_TagFilter_Lcom_thingmagic_Gen2_Bank_IBarrayB));
			return cb_blockWrite_Lcom_thingmagic_TagFilter_Lcom_thingmagic_Gen2_Bank_IBarrayB;
		}

		/// <summary>
		/// Inbound blockWrite: converts each handle to a managed value, calls the virtual member,
		/// then mirrors data back to Java.
		/// </summary>
		static void n_BlockWrite_Lcom_thingmagic_TagFilter_Lcom_thingmagic_Gen2_Bank_IBarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_target, IntPtr native_bank, int wordPtr, sbyte wordCount, IntPtr native_data)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.Bank bank = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.Bank> (native_bank, JniHandleOwnership.DoNotTransfer);
			byte[] data = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.BlockWrite (target, bank, wordPtr, wordCount, data);
			// A null Java array arrives as null and is skipped, since there is no Java array to
			// update.
			if (data != null)
				global::Android.Runtime.JNIEnv.CopyArray (data, native_data);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='byteArrayToHexString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("byteArrayToHexString", "([B)Ljava/lang/String;", "")]
		public static unsafe string ByteArrayToHexString (byte[] @in)
		{
			IntPtr native_in = global::Android.Runtime.JNIEnv.NewArray (@in);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_in);
				// The static dispatcher is used, with no this reference; the string result is read
				// with TransferLocalRef so its local reference is freed by GetString.
				var __rsval = _members.StaticMethods.InvokeObjectMethod ("byteArrayToHexString.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rsval.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// The input array is copied back from Java after the call, following the same
				// pattern as the instance methods.
				if (@in != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_in, @in);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_in);
				}
				global::System.GC.KeepAlive (@in);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdAntennaDetect' and count(parameter)=0]"
		[global::System.Obsolete (@"deprecated")]
		[global::Android.Runtime.Register ("cmdAntennaDetect", "()[[I", "GetCmdAntennaDetectHandler")]
		public virtual unsafe int[][] CmdAntennaDetect ()
		{
			// Passing typeof(int[]) as the element type makes GetArray build a jagged array,
			// converting each inner Java int array into its own managed int array.
			return (int[][]) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("cmdAntennaDetect.()[[I", this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (int[]));
		}

		/// <summary>
		/// The connector and callback are also marked Obsolete because C# does not warn on
		/// references to an obsolete member made from inside another obsolete member.
		/// </summary>
		[global::System.Obsolete]
		static Delegate GetCmdAntennaDetectHandler ()
		{
			if (cb_cmdAntennaDetect == null)
				cb_cmdAntennaDetect = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_L (n_CmdAntennaDetect));
			return cb_cmdAntennaDetect;
		}

		[global::System.Obsolete]
		static IntPtr n_CmdAntennaDetect (IntPtr jnienv, IntPtr native__this)
		{
			// A jagged managed result is turned back into a Java array of int arrays for the
			// caller.
			return global::Android.Runtime.JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CmdAntennaDetect ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdBlockPermaLock' and count(parameter)=8 and parameter[1][@type='int'] and parameter[2][@type='byte'] and parameter[3][@type='com.thingmagic.Gen2.Bank'] and parameter[4][@type='int'] and parameter[5][@type='byte'] and parameter[6][@type='byte[]'] and parameter[7][@type='int'] and parameter[8][@type='com.thingmagic.TagFilter']]"
		[global::Android.Runtime.Register ("cmdBlockPermaLock", "(IBLcom/thingmagic/Gen2$Bank;IB[BILcom/thingmagic/TagFilter;)[B", "GetCmdBlockPermaLock_IBLcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe byte[] CmdBlockPermaLock (int timeout, sbyte readLock, global::Com.Thingmagic.Gen2.Bank memBank, int blockPtr, sbyte blockRange, byte[] mask, int accessPassword, global::Com.Thingmagic.ITagFilter target)
		{
			IntPtr native_mask = global::Android.Runtime.JNIEnv.NewArray (mask);
			try {
				// Eight slots in Java order. Unlike BlockPermaLock, timeout comes first, the bank
				// is the third argument, and the filter is last after the access password.
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (readLock);
				// A null bank or filter is sent as a null Java reference; any other value must be
				// a Java.Lang.Object or the cast throws.
				__args [2] = new JniArgumentValue ((memBank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) memBank).Handle);
				__args [3] = new JniArgumentValue (blockPtr);
				__args [4] = new JniArgumentValue (blockRange);
				__args [5] = new JniArgumentValue (native_mask);
				__args [6] = new JniArgumentValue (accessPassword);
				__args [7] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				var __rsval = _members.InstanceMethods.InvokeVirtualObjectMethod ("cmdBlockPermaLock.(IBLcom/thingmagic/Gen2$Bank;IB[BILcom/thingmagic/TagFilter;)[B", this, __args);
				// The byte array Java returns is copied into managed memory, and that local
				// reference is released by GetArray.
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rsval.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (mask != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_mask, mask);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mask);
				}
				// Each reference-typed argument is kept reachable until the Java call and the mask
				// copy-back are done.
				global::System.GC.KeepAlive (memBank);
				global::System.GC.KeepAlive (mask);
				global::System.GC.KeepAlive (target);
			}
		}

		static Delegate GetCmdBlockPermaLock_IBLcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdBlockPermaLock_IBLcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_ == null)
				cb_cmdBlockPermaLock_IBLcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPIBLIBLIL_L (n_CmdBlockPermaLock_IBLcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_));
			return cb_cmdBlockPermaLock_IBLcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// Inbound cmdBlockPermaLock: the parameter order matches the Java signature, and timeout
		/// and accessPassword pass through as plain ints.
		/// </summary>
		static IntPtr n_CmdBlockPermaLock_IBLcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, sbyte readLock, IntPtr native_memBank, int blockPtr, sbyte blockRange, IntPtr native_mask, int accessPassword, IntPtr native_target)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.Bank memBank = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.Bank> (native_memBank, JniHandleOwnership.DoNotTransfer);
			byte[] mask = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_mask, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Com.Thingmagic.ITagFilter target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			// The managed return value becomes a Java array local reference, which is returned to
			// Java after the mask copy-back.
			IntPtr __ret = global::Android.Runtime.JNIEnv.NewArray (__this.CmdBlockPermaLock (timeout, readLock, memBank, blockPtr, blockRange, mask, accessPassword, target));
			if (mask != null)
				global::Android.Runtime.JNIEnv.CopyArray (mask, native_mask);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdBlockWrite' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='com.thingmagic.Gen2.Bank'] and parameter[3][@type='int'] and parameter[4][@type='byte'] and parameter[5][@type='byte[]'] and parameter[6][@type='int'] and parameter[7][@type='com.thingmagic.TagFilter']]"
		[global::Android.Runtime.Register ("cmdBlockWrite", "(ILcom/thingmagic/Gen2$Bank;IB[BILcom/thingmagic/TagFilter;)V", "GetCmdBlockWrite_ILcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe void CmdBlockWrite (int timeout, global::Com.Thingmagic.Gen2.Bank memBank, int wordPtr, sbyte wordCount, byte[] data, int accessPassword, global::Com.Thingmagic.ITagFilter target)
		{
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				// Seven arguments in signature order: timeout, bank, word pointer, word count,
				// data, access password, filter.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue ((memBank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) memBank).Handle);
				__args [2] = new JniArgumentValue (wordPtr);
				__args [3] = new JniArgumentValue (wordCount);
				__args [4] = new JniArgumentValue (native_data);
				__args [5] = new JniArgumentValue (accessPassword);
				__args [6] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdBlockWrite.(ILcom/thingmagic/Gen2$Bank;IB[BILcom/thingmagic/TagFilter;)V", this, __args);
			} finally {
				// Only a non-null data array was copied to Java, so copy-back and reference
				// deletion are both guarded by the same null check.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				global::System.GC.KeepAlive (memBank);
				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (target);
			}
		}

		static Delegate GetCmdBlockWrite_ILcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdBlockWrite_ILcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_ == null)
				cb_cmdBlockWrite_ILcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PPILIBLIL_V (n_CmdBlockWrite_ILcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_));
			return cb_cmdBlockWrite_ILcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// Inbound cmdBlockWrite mirrors the outbound conversions in reverse, and all Java handles
		/// stay owned by the caller.
		/// </summary>
		static void n_CmdBlockWrite_ILcom_thingmagic_Gen2_Bank_IBarrayBILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_memBank, int wordPtr, sbyte wordCount, IntPtr native_data, int accessPassword, IntPtr native_target)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.Bank memBank = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.Bank> (native_memBank, JniHandleOwnership.DoNotTransfer);
			byte[] data = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Com.Thingmagic.ITagFilter target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			__this.CmdBlockWrite (timeout, memBank, wordPtr, wordCount, data, accessPassword, target);
			// Reflects any in-place edits the managed override made to data back into the Java
			// array.
			if (data != null)
				global::Android.Runtime.JNIEnv.CopyArray (data, native_data);
		}

		/// <summary>
		/// Supplies the delegate the runtime requests when a managed subclass overrides
		/// CmdBootBootloader; it is cached like the other handlers.
		/// </summary>
		[global::System.Obsolete]
		static Delegate GetCmdBootBootloaderHandler ()
		{
			if (cb_cmdBootBootloader == null)
				cb_cmdBootBootloader = JNINativeWrapper.CreateDelegate ((Delegate) new _JniMarshal_PP_V (n_CmdBootBootloader));
			return cb_cmdBootBootloader;
		}

		[global::System.Obsolete]
		static void n_CmdBootBootloader (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed peer without taking ownership of the Java reference and invokes
			// its CmdBootBootloader, which may be an override.
			global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CmdBootBootloader ();
		}
	}
}
