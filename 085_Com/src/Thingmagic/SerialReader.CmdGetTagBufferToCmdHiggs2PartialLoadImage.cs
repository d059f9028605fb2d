/*
 * Connects a set of reader commands on a Java class to C#, in both directions. Calling a public
 * virtual method packs its arguments into a stack buffer of JNI values and invokes the Java method
 * through _members, using a name-plus-signature id. It then turns the returned handle into a
 * managed array or wrapper object. When Java calls a method that a managed subclass overrides, it
 * enters a static n_ callback instead; the callback wraps the raw handles, calls the virtual
 * method, and converts the result back to a JNI handle. Handler getters build those callback
 * delegates once and cache them in static fields; a Register attribute names the getter. Byte
 * arrays passed either way are copied back after the call, so in-place changes made on the far
 * side reach the caller.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Thingmagic;

namespace Com.Thingmagic {

public partial class SerialReader : global::Com.Thingmagic.Reader {
#pragma warning disable 0169
	/// <summary>
	/// Java enters here when a managed subclass overrides cmdGetTagBuffer. The set handle is
	/// wrapped as a JavaSet view over the Java set, not copied into a new collection, and the
	/// protocol handle is wrapped as a managed TagProtocol. The managed TagReadData[] result is
	/// then turned into a fresh Java array handle, which is what Java receives.
	/// </summary>
	[global::System.ObsoleteAttribute]
	static IntPtr n_CmdGetTagBuffer_Ljava_util_Set_ZLcom_thingmagic_TagProtocol_ (IntPtr jnienv, IntPtr native__this, IntPtr native_metadataFlags, bool resend, IntPtr native_protocol)
	{
		// DoNotTransfer is used because the JNI frame that called in owns this reference; taking
		// ownership here would release a handle the caller still relies on.
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		var metadataFlags = global::Android.Runtime.JavaSet<global::Com.Thingmagic.TagReadData.TagMetadataFlag>.FromJniHandle (native_metadataFlags, JniHandleOwnership.DoNotTransfer);
		global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer);
		// NewArray builds a Java array from the managed result, so Java sees a copy; later changes
		// to the managed array do not reach it.
		return JNIEnv.NewArray (__this.CmdGetTagBuffer (metadataFlags, resend, protocol));
	}
#pragma warning restore 0169

	/// <summary>
	/// The collection is converted to a Java Set and resend goes as a JNI boolean. The returned
	/// Java array is copied into a managed TagReadData[]. The finally block releases the Set
	/// reference whether the call returns or throws.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdGetTagBuffer", "(Ljava/util/Set;ZLcom/thingmagic/TagProtocol;)[Lcom/thingmagic/TagReadData;", "GetCmdGetTagBuffer_Ljava_util_Set_ZLcom_thingmagic_TagProtocol_Handler")]
	public virtual unsafe global::Com.Thingmagic.TagReadData[] CmdGetTagBuffer (global::System.Collections.Generic.ICollection<global::Com.Thingmagic.TagReadData.TagMetadataFlag> metadataFlags, bool resend, global::Com.Thingmagic.TagProtocol protocol)
	{
		// This id is the lookup key for the Java method: the name before the dot and the JNI
		// signature after it. Both must match the Java class exactly, or the lookup fails at run
		// time.
		const string __id = "cmdGetTagBuffer.(Ljava/util/Set;ZLcom/thingmagic/TagProtocol;)[Lcom/thingmagic/TagReadData;";
		// This creates a local reference that this method owns. The matching DeleteLocalRef in
		// finally keeps repeated calls from filling the JNI local reference table.
		IntPtr native_metadataFlags = global::Android.Runtime.JavaSet<global::Com.Thingmagic.TagReadData.TagMetadataFlag>.ToLocalJniHandle (metadataFlags);
		try {
			// There are three slots, one per Java parameter, filled in signature order: Set,
			// boolean, TagProtocol. Reordering them would pass values to the wrong Java
			// parameters.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_metadataFlags);
			__args [1] = new JniArgumentValue (resend);
			// A null protocol is sent as IntPtr.Zero, which Java sees as a null reference rather
			// than a wrapper with no handle.
			__args [2] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef hands the returned local reference to GetArray, which releases it
			// after copying the elements, so no separate delete is needed here.
			return (global::Com.Thingmagic.TagReadData[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.TagReadData));
		} finally {
			// This runs even when the Java call throws, so the Set reference made above is always
			// freed.
			JNIEnv.DeleteLocalRef (native_metadataFlags);
			// The KeepAlive calls keep the managed wrappers reachable until after the Java call.
			// Without them, the GC could collect a wrapper, and invalidate its handle, while Java
			// is still using it.
			GC.KeepAlive (metadataFlags);
			GC.KeepAlive (protocol);
		}
	}

	/// <summary>
	/// The cached callback delegate is null until GetCmdGetTagsRemainingHandler first runs; it then
	/// holds the same delegate for the life of the process.
	/// </summary>
	static Delegate cb_cmdGetTagsRemaining;
#pragma warning disable 0169
	/// <summary>
	/// The runtime calls this getter, named in the Register attribute below, when it binds the Java
	/// native method to managed code. The delegate is created lazily and reused on later requests.
	/// </summary>
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdGetTagsRemainingHandler ()
	{
		if (cb_cmdGetTagsRemaining == null)
			cb_cmdGetTagsRemaining = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetTagsRemaining);
		return cb_cmdGetTagsRemaining;
	}

	[global::System.ObsoleteAttribute]
	static IntPtr n_CmdGetTagsRemaining (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// The int[] from the managed override is copied into a new Java int array, whose handle is
		// returned to Java.
		return JNIEnv.NewArray (__this.CmdGetTagsRemaining ());
	}
#pragma warning restore 0169

	/// <summary>
	/// Takes no arguments, so null is passed instead of an argument buffer. The Java int[] result
	/// is copied into a managed int[].
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdGetTagsRemaining", "()[I", "GetCmdGetTagsRemainingHandler")]
	public virtual unsafe int[] CmdGetTagsRemaining ()
	{
		const string __id = "cmdGetTagsRemaining.()[I";
		// The finally block is empty because no argument handles are created that would need
		// releasing.
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The element type typeof(int) tells GetArray how to read the Java int[]. The cast to
			// int[] relies on that matching the signature's [I.
			return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		} finally {
		}
	}

	static Delegate cb_cmdGetTemperature;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdGetTemperatureHandler ()
	{
		if (cb_cmdGetTemperature == null)
			cb_cmdGetTemperature = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_CmdGetTemperature);
		return cb_cmdGetTemperature;
	}

	[global::System.ObsoleteAttribute]
	static int n_CmdGetTemperature (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// A primitive int return needs no handle conversion; it passes straight back to Java.
		return __this.CmdGetTemperature ();
	}
#pragma warning restore 0169

	/// <summary>
	/// InvokeVirtualInt32Method returns the Java int directly, so there is no handle to wrap or
	/// release.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdGetTemperature", "()I", "GetCmdGetTemperatureHandler")]
	public virtual unsafe int CmdGetTemperature ()
	{
		const string __id = "cmdGetTemperature.()I";
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		} finally {
		}
	}

	static Delegate cb_cmdGetTxRxPorts;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdGetTxRxPortsHandler ()
	{
		if (cb_cmdGetTxRxPorts == null)
			cb_cmdGetTxRxPorts = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetTxRxPorts);
		return cb_cmdGetTxRxPorts;
	}

	[global::System.ObsoleteAttribute]
	static IntPtr n_CmdGetTxRxPorts (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Copies the managed port array into a new Java int array for the Java caller.
		return JNIEnv.NewArray (__this.CmdGetTxRxPorts ());
	}
#pragma warning restore 0169

	/// <summary>
	/// Same shape as CmdGetTagsRemaining: no arguments, and the Java int[] result is copied into a
	/// managed int[]. Only the method id differs.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdGetTxRxPorts", "()[I", "GetCmdGetTxRxPortsHandler")]
	public virtual unsafe int[] CmdGetTxRxPorts ()
	{
		const string __id = "cmdGetTxRxPorts.()[I";
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		} finally {
		}
	}

	static Delegate cb_cmdGetUserMode;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdGetUserModeHandler ()
	{
		if (cb_cmdGetUserMode == null)
			cb_cmdGetUserMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetUserMode);
		return cb_cmdGetUserMode;
	}

	[global::System.ObsoleteAttribute]
	static IntPtr n_CmdGetUserMode (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// ToLocalJniHandle produces a local reference to the Java object behind the managed
		// UserMode, which becomes the callback's return value to Java.
		return JNIEnv.ToLocalJniHandle (__this.CmdGetUserMode ());
	}
#pragma warning restore 0169

	/// <summary>
	/// Returns a managed wrapper for the Java UserMode object instead of a copied array.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdGetUserMode", "()Lcom/thingmagic/SerialReader$UserMode;", "GetCmdGetUserModeHandler")]
	public virtual unsafe global::Com.Thingmagic.SerialReader.UserMode CmdGetUserMode ()
	{
		const string __id = "cmdGetUserMode.()Lcom/thingmagic/SerialReader$UserMode;";
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// TransferLocalRef gives the returned reference to the wrapper lookup, which takes
			// ownership so the reference is not leaked.
			return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.UserMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	/// <summary>
	/// Unlike most neighbours this member carries no Obsolete attribute, but its caching works the
	/// same way: null until the getter first runs.
	/// </summary>
	static Delegate cb_cmdGetUserProfile_arrayB;
#pragma warning disable 0169
	static Delegate GetCmdGetUserProfile_arrayBHandler ()
	{
		if (cb_cmdGetUserProfile_arrayB == null)
			cb_cmdGetUserProfile_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CmdGetUserProfile_arrayB);
		return cb_cmdGetUserProfile_arrayB;
	}

	/// <summary>
	/// Java's byte array is copied into a managed array before the override runs. Afterwards the
	/// managed array is copied back over the Java one, so in-place edits by the override reach the
	/// Java caller. The returned bytes are a separate new Java array.
	/// </summary>
	static IntPtr n_CmdGetUserProfile_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// GetArray copies the elements. DoNotTransfer leaves native_data owned by the JNI caller,
		// and it is still needed for the copy-back below.
		byte[] data = (byte[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
		var __ret = JNIEnv.NewArray (__this.CmdGetUserProfile (data));
		// A null Java array gives null data; there is then nothing to copy back and native_data is
		// not touched.
		if (data != null)
			JNIEnv.CopyArray (data, native_data);
		return __ret;
	}

	/// <summary>
	/// The caller's bytes go to Java as a fresh Java array. Any changes Java makes to that array
	/// are copied back into data, even if the call throws. The return value is a different, newly
	/// copied byte[].
	/// </summary>
	[global::Android.Runtime.Register ("cmdGetUserProfile", "([B)[B", "GetCmdGetUserProfile_arrayBHandler")]
	public virtual unsafe byte[] CmdGetUserProfile (byte[] data)
	{
		const string __id = "cmdGetUserProfile.([B)[B";
		// NewArray makes a Java copy of data; this method owns the resulting local reference.
		IntPtr native_data = JNIEnv.NewArray (data);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_data);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		} finally {
			// A Java array and local reference exist only for non-null data, so the copy-back and
			// delete run only then. For example, if Java overwrites byte 0 of a 4-byte array,
			// data[0] holds the new value after this returns.
			if (data != null) {
				// The copy direction is Java to managed; it must come before DeleteLocalRef,
				// because the handle is invalid afterwards.
				JNIEnv.CopyArray (native_data, data);
				JNIEnv.DeleteLocalRef (native_data);
			}
			// Keeps data reachable until the copy-back is finished.
			GC.KeepAlive (data);
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdGetWriteTxPower, filled on first request.
	/// </summary>
	static Delegate cb_cmdGetWriteTxPower;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdGetWriteTxPowerHandler ()
	{
		if (cb_cmdGetWriteTxPower == null)
			cb_cmdGetWriteTxPower = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_CmdGetWriteTxPower);
		return cb_cmdGetWriteTxPower;
	}

	[global::System.ObsoleteAttribute]
	static int n_CmdGetWriteTxPower (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.CmdGetWriteTxPower ();
	}
#pragma warning restore 0169

	/// <summary>
	/// Same shape as CmdGetTemperature: no arguments and a primitive int read directly from the
	/// Java call.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdGetWriteTxPower", "()I", "GetCmdGetWriteTxPowerHandler")]
	public virtual unsafe int CmdGetWriteTxPower ()
	{
		const string __id = "cmdGetWriteTxPower.()I";
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		} finally {
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdGetWriteTxPowerWithLimits.
	/// </summary>
	static Delegate cb_cmdGetWriteTxPowerWithLimits;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdGetWriteTxPowerWithLimitsHandler ()
	{
		if (cb_cmdGetWriteTxPowerWithLimits == null)
			cb_cmdGetWriteTxPowerWithLimits = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetWriteTxPowerWithLimits);
		return cb_cmdGetWriteTxPowerWithLimits;
	}

	[global::System.ObsoleteAttribute]
	static IntPtr n_CmdGetWriteTxPowerWithLimits (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.NewArray (__this.CmdGetWriteTxPowerWithLimits ());
	}
#pragma warning restore 0169

	/// <summary>
	/// Returns the Java int[] as a copied managed int[], as CmdGetTagsRemaining does.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdGetWriteTxPowerWithLimits", "()[I", "GetCmdGetWriteTxPowerWithLimitsHandler")]
	public virtual unsafe int[] CmdGetWriteTxPowerWithLimits ()
	{
		const string __id = "cmdGetWriteTxPowerWithLimits.()[I";
		try {
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		} finally {
		}
	}

	/// <summary>
	/// Cached callback delegate for the six-int cmdHibikiBlockLock.
	/// </summary>
	static Delegate cb_cmdHibikiBlockLock_IIIIII;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHibikiBlockLock_IIIIIIHandler ()
	{
		if (cb_cmdHibikiBlockLock_IIIIII == null)
			cb_cmdHibikiBlockLock_IIIIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIIII_V) n_CmdHibikiBlockLock_IIIIII);
		return cb_cmdHibikiBlockLock_IIIIII;
	}

	/// <summary>
	/// All six parameters are primitive ints, so they pass from Java to the override without any
	/// conversion or cleanup.
	/// </summary>
	[global::System.ObsoleteAttribute]
	static void n_CmdHibikiBlockLock_IIIIII (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, int block, int blockPassword, int mask, int action)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.CmdHibikiBlockLock (timeout, accessPassword, block, blockPassword, mask, action);
	}
#pragma warning restore 0169

	/// <summary>
	/// Sends six ints in signature order. Because every parameter has the same type, swapping two
	/// arguments still compiles but sends values to the wrong Java parameters.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdHibikiBlockLock", "(IIIIII)V", "GetCmdHibikiBlockLock_IIIIIIHandler")]
	public virtual unsafe void CmdHibikiBlockLock (int timeout, int accessPassword, int block, int blockPassword, int mask, int action)
	{
		const string __id = "cmdHibikiBlockLock.(IIIIII)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue (timeout);
			__args [1] = new JniArgumentValue (accessPassword);
			__args [2] = new JniArgumentValue (block);
			__args [3] = new JniArgumentValue (blockPassword);
			__args [4] = new JniArgumentValue (mask);
			__args [5] = new JniArgumentValue (action);
			// This is a void call, so nothing comes back to wrap or release.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdHibikiBlockReadLock.
	/// </summary>
	static Delegate cb_cmdHibikiBlockReadLock_IIIIII;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHibikiBlockReadLock_IIIIIIHandler ()
	{
		if (cb_cmdHibikiBlockReadLock_IIIIII == null)
			cb_cmdHibikiBlockReadLock_IIIIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIIII_V) n_CmdHibikiBlockReadLock_IIIIII);
		return cb_cmdHibikiBlockReadLock_IIIIII;
	}

	[global::System.ObsoleteAttribute]
	static void n_CmdHibikiBlockReadLock_IIIIII (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, int block, int blockPassword, int mask, int action)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.CmdHibikiBlockReadLock (timeout, accessPassword, block, blockPassword, mask, action);
	}
#pragma warning restore 0169

	/// <summary>
	/// Takes the same six parameters as CmdHibikiBlockLock but invokes a different Java method;
	/// only the id separates the two.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdHibikiBlockReadLock", "(IIIIII)V", "GetCmdHibikiBlockReadLock_IIIIIIHandler")]
	public virtual unsafe void CmdHibikiBlockReadLock (int timeout, int accessPassword, int block, int blockPassword, int mask, int action)
	{
		const string __id = "cmdHibikiBlockReadLock.(IIIIII)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue (timeout);
			__args [1] = new JniArgumentValue (accessPassword);
			__args [2] = new JniArgumentValue (block);
			__args [3] = new JniArgumentValue (blockPassword);
			__args [4] = new JniArgumentValue (mask);
			__args [5] = new JniArgumentValue (action);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdHibikiGetSystemInformation.
	/// </summary>
	static Delegate cb_cmdHibikiGetSystemInformation_II;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHibikiGetSystemInformation_IIHandler ()
	{
		if (cb_cmdHibikiGetSystemInformation_II == null)
			cb_cmdHibikiGetSystemInformation_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_CmdHibikiGetSystemInformation_II);
		return cb_cmdHibikiGetSystemInformation_II;
	}

	[global::System.ObsoleteAttribute]
	static IntPtr n_CmdHibikiGetSystemInformation_II (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// The managed HibikiSystemInformation is returned to Java as a local reference to its
		// underlying Java object.
		return JNIEnv.ToLocalJniHandle (__this.CmdHibikiGetSystemInformation (timeout, accessPassword));
	}
#pragma warning restore 0169

	/// <summary>
	/// Sends two ints and wraps the returned Java object as a HibikiSystemInformation.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdHibikiGetSystemInformation", "(II)Lcom/thingmagic/SerialReader$HibikiSystemInformation;", "GetCmdHibikiGetSystemInformation_IIHandler")]
	public virtual unsafe global::Com.Thingmagic.SerialReader.HibikiSystemInformation CmdHibikiGetSystemInformation (int timeout, int accessPassword)
	{
		const string __id = "cmdHibikiGetSystemInformation.(II)Lcom/thingmagic/SerialReader$HibikiSystemInformation;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (timeout);
			__args [1] = new JniArgumentValue (accessPassword);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef lets the wrapper take ownership of the returned reference.
			return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.HibikiSystemInformation> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
		}
	}

	/// <summary>
	/// Cached callback delegate for the four-int cmdHibikiReadLock.
	/// </summary>
	static Delegate cb_cmdHibikiReadLock_IIII;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHibikiReadLock_IIIIHandler ()
	{
		if (cb_cmdHibikiReadLock_IIII == null)
			cb_cmdHibikiReadLock_IIII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIII_V) n_CmdHibikiReadLock_IIII);
		return cb_cmdHibikiReadLock_IIII;
	}

	[global::System.ObsoleteAttribute]
	static void n_CmdHibikiReadLock_IIII (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, int mask, int action)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.CmdHibikiReadLock (timeout, accessPassword, mask, action);
	}
#pragma warning restore 0169

	/// <summary>
	/// Takes the same parameters as the block variants, minus block and blockPassword, in signature
	/// order.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdHibikiReadLock", "(IIII)V", "GetCmdHibikiReadLock_IIIIHandler")]
	public virtual unsafe void CmdHibikiReadLock (int timeout, int accessPassword, int mask, int action)
	{
		const string __id = "cmdHibikiReadLock.(IIII)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (timeout);
			__args [1] = new JniArgumentValue (accessPassword);
			__args [2] = new JniArgumentValue (mask);
			__args [3] = new JniArgumentValue (action);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdHibikiSetAttenuate.
	/// </summary>
	static Delegate cb_cmdHibikiSetAttenuate_IIIZ;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHibikiSetAttenuate_IIIZHandler ()
	{
		if (cb_cmdHibikiSetAttenuate_IIIZ == null)
			cb_cmdHibikiSetAttenuate_IIIZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIZ_V) n_CmdHibikiSetAttenuate_IIIZ);
		return cb_cmdHibikiSetAttenuate_IIIZ;
	}

	/// <summary>
	/// The @ escapes lock, a C# keyword; it maps to the boolean Z in the Java signature.
	/// </summary>
	[global::System.ObsoleteAttribute]
	static void n_CmdHibikiSetAttenuate_IIIZ (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, int level, bool @lock)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.CmdHibikiSetAttenuate (timeout, accessPassword, level, @lock);
	}
#pragma warning restore 0169

	/// <summary>
	/// Sends three ints and a boolean in the order given by the (IIIZ)V signature.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdHibikiSetAttenuate", "(IIIZ)V", "GetCmdHibikiSetAttenuate_IIIZHandler")]
	public virtual unsafe void CmdHibikiSetAttenuate (int timeout, int accessPassword, int level, bool @lock)
	{
		const string __id = "cmdHibikiSetAttenuate.(IIIZ)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (timeout);
			__args [1] = new JniArgumentValue (accessPassword);
			__args [2] = new JniArgumentValue (level);
			__args [3] = new JniArgumentValue (@lock);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdHibikiWriteMultipleWords.
	/// </summary>
	static Delegate cb_cmdHibikiWriteMultipleWords_IILcom_thingmagic_Gen2_Bank_IarrayB;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHibikiWriteMultipleWords_IILcom_thingmagic_Gen2_Bank_IarrayBHandler ()
	{
		if (cb_cmdHibikiWriteMultipleWords_IILcom_thingmagic_Gen2_Bank_IarrayB == null)
			cb_cmdHibikiWriteMultipleWords_IILcom_thingmagic_Gen2_Bank_IarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIILIL_V) n_CmdHibikiWriteMultipleWords_IILcom_thingmagic_Gen2_Bank_IarrayB);
		return cb_cmdHibikiWriteMultipleWords_IILcom_thingmagic_Gen2_Bank_IarrayB;
	}

	/// <summary>
	/// Wraps the bank handle as a Gen2.Bank and copies the Java data into a managed array. After
	/// the override runs, the data is copied back so the Java caller sees any edits.
	/// </summary>
	[global::System.ObsoleteAttribute]
	static void n_CmdHibikiWriteMultipleWords_IILcom_thingmagic_Gen2_Bank_IarrayB (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, IntPtr native_bank, int wordOffset, IntPtr native_data)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// DoNotTransfer leaves the bank reference owned by the JNI caller.
		global::Com.Thingmagic.Gen2.Bank bank = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.Bank> (native_bank, JniHandleOwnership.DoNotTransfer);
		byte[] data = (byte[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
		__this.CmdHibikiWriteMultipleWords (timeout, accessPassword, bank, wordOffset, data);
		// Copy-back happens only when Java passed a non-null array.
		if (data != null)
			JNIEnv.CopyArray (data, native_data);
	}
#pragma warning restore 0169

	/// <summary>
	/// Copies data into a fresh Java array and passes bank as its handle, or as null. After the
	/// call, the Java array's contents are copied back into data.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdHibikiWriteMultipleWords", "(IILcom/thingmagic/Gen2$Bank;I[B)V", "GetCmdHibikiWriteMultipleWords_IILcom_thingmagic_Gen2_Bank_IarrayBHandler")]
	public virtual unsafe void CmdHibikiWriteMultipleWords (int timeout, int accessPassword, global::Com.Thingmagic.Gen2.Bank bank, int wordOffset, byte[] data)
	{
		const string __id = "cmdHibikiWriteMultipleWords.(IILcom/thingmagic/Gen2$Bank;I[B)V";
		IntPtr native_data = JNIEnv.NewArray (data);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [5];
			__args [0] = new JniArgumentValue (timeout);
			__args [1] = new JniArgumentValue (accessPassword);
			// A null bank becomes a null Java reference.
			__args [2] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
			__args [3] = new JniArgumentValue (wordOffset);
			__args [4] = new JniArgumentValue (native_data);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// The copy-back and delete are guarded by the same null check that decided whether
			// native_data was created.
			if (data != null) {
				JNIEnv.CopyArray (native_data, data);
				JNIEnv.DeleteLocalRef (native_data);
			}
			// The KeepAlive calls hold bank and data until the Java call and the copy-back have
			// finished using their handles.
			GC.KeepAlive (bank);
			GC.KeepAlive (data);
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdHiggs2FullLoadImage.
	/// </summary>
	static Delegate cb_cmdHiggs2FullLoadImage_IIIIIarrayB;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHiggs2FullLoadImage_IIIIIarrayBHandler ()
	{
		if (cb_cmdHiggs2FullLoadImage_IIIIIarrayB == null)
			cb_cmdHiggs2FullLoadImage_IIIIIarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIIIL_V) n_CmdHiggs2FullLoadImage_IIIIIarrayB);
		return cb_cmdHiggs2FullLoadImage_IIIIIarrayB;
	}

	/// <summary>
	/// The five int parameters pass through unchanged; only EPC needs copying in and out around the
	/// override call.
	/// </summary>
	[global::System.ObsoleteAttribute]
	static void n_CmdHiggs2FullLoadImage_IIIIIarrayB (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, int killPassword, int lockBits, int pcWord, IntPtr native_EPC)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		byte[] EPC = (byte[]) JNIEnv.GetArray (native_EPC, JniHandleOwnership.DoNotTransfer, typeof (byte));
		__this.CmdHiggs2FullLoadImage (timeout, accessPassword, killPassword, lockBits, pcWord, EPC);
		if (EPC != null)
			JNIEnv.CopyArray (EPC, native_EPC);
	}
#pragma warning restore 0169

	/// <summary>
	/// Sends five ints and the EPC bytes as a fresh Java array. Changes Java makes to that array
	/// are copied back into EPC.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdHiggs2FullLoadImage", "(IIIII[B)V", "GetCmdHiggs2FullLoadImage_IIIIIarrayBHandler")]
	public virtual unsafe void CmdHiggs2FullLoadImage (int timeout, int accessPassword, int killPassword, int lockBits, int pcWord, byte[] EPC)
	{
		const string __id = "cmdHiggs2FullLoadImage.(IIIII[B)V";
		// Creates the local reference released in finally; for a null EPC the later copy-back and
		// delete are skipped.
		IntPtr native_EPC = JNIEnv.NewArray (EPC);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue (timeout);
			__args [1] = new JniArgumentValue (accessPassword);
			__args [2] = new JniArgumentValue (killPassword);
			__args [3] = new JniArgumentValue (lockBits);
			__args [4] = new JniArgumentValue (pcWord);
			// The array handle is the sixth argument, matching the trailing [B in the signature.
			__args [5] = new JniArgumentValue (native_EPC);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// The copy-back runs in finally, so EPC reflects Java's writes even if the Java call
			// throws partway through.
			if (EPC != null) {
				JNIEnv.CopyArray (native_EPC, EPC);
				JNIEnv.DeleteLocalRef (native_EPC);
			}
			GC.KeepAlive (EPC);
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdHiggs2PartialLoadImage.
	/// </summary>
	static Delegate cb_cmdHiggs2PartialLoadImage_IIIarrayB;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHiggs2PartialLoadImage_IIIarrayBHandler ()
	{
		if (cb_cmdHiggs2PartialLoadImage_IIIarrayB == null)
			cb_cmdHiggs2PartialLoadImage_IIIarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIL_V) n_CmdHiggs2PartialLoadImage_IIIarrayB);
		return cb_cmdHiggs2PartialLoadImage_IIIarrayB;
	}

	/// <summary>
	/// Like the full-load callback but with three ints; EPC is copied in, then written back after
	/// the override returns.
	/// </summary>
	[global::System.ObsoleteAttribute]
	static void n_CmdHiggs2PartialLoadImage_IIIarrayB (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, int killPassword, IntPtr native_EPC)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		byte[] EPC = (byte[]) JNIEnv.GetArray (native_EPC, JniHandleOwnership.DoNotTransfer, typeof (byte));
		__this.CmdHiggs2PartialLoadImage (timeout, accessPassword, killPassword, EPC);
		if (EPC != null)
			JNIEnv.CopyArray (EPC, native_EPC);
	}
#pragma warning restore 0169

	/// <summary>
	/// Sends three ints and a copy of EPC, then copies any Java changes back into EPC.
	/// </summary>
	[global::System.ObsoleteAttribute ("deprecated")]
	[global::Android.Runtime.Register ("cmdHiggs2PartialLoadImage", "(III[B)V", "GetCmdHiggs2PartialLoadImage_IIIarrayBHandler")]
	public virtual unsafe void CmdHiggs2PartialLoadImage (int timeout, int accessPassword, int killPassword, byte[] EPC)
	{
		const string __id = "cmdHiggs2PartialLoadImage.(III[B)V";
		// The local reference created here is deleted only on the non-null path below.
		IntPtr native_EPC = JNIEnv.NewArray (EPC);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (timeout);
			__args [1] = new JniArgumentValue (accessPassword);
			__args [2] = new JniArgumentValue (killPassword);
			__args [3] = new JniArgumentValue (native_EPC);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// Copies back first and then deletes the reference, because the handle cannot be used
			// after DeleteLocalRef.
			if (EPC != null) {
				JNIEnv.CopyArray (native_EPC, EPC);
				JNIEnv.DeleteLocalRef (native_EPC);
			}
			GC.KeepAlive (EPC);
		}
	}

	/// <summary>
	/// Cached callback delegate for cmdHiggs3BlockReadLock, created on first request.
	/// </summary>
	static Delegate cb_cmdHiggs3BlockReadLock_III;
#pragma warning disable 0169
	[global::System.ObsoleteAttribute]
	static Delegate GetCmdHiggs3BlockReadLock_IIIHandler ()
	{
		if (cb_cmdHiggs3BlockReadLock_III == null)
			cb_cmdHiggs3BlockReadLock_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_V) n_CmdHiggs3BlockReadLock_III);
		return cb_cmdHiggs3BlockReadLock_III;
	}

	/// <summary>
	/// Java enters here for a managed override of cmdHiggs3BlockReadLock. All three parameters are
	/// ints and pass through unchanged.
	/// </summary>
	[global::System.ObsoleteAttribute]
	static void n_CmdHiggs3BlockReadLock_III (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, int lockBits)
	{
		global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		__this.CmdHiggs3BlockReadLock (timeout, accessPassword, lockBits);
	}
#pragma warning restore 0169

}
}
