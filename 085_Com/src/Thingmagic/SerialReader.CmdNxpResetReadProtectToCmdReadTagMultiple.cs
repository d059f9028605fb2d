/*
 * Exposes a set of reader commands of a Java class to C#, and lets Java call managed overrides of
 * them. Each command has a public virtual method that packs its arguments into a stack-allocated
 * JNI argument array, sends null objects as IntPtr.Zero and arrays as new Java arrays, and invokes
 * the Java method named by its name-and-signature id through _members. The reverse path starts at
 * a Get...Handler method, which builds and caches a delegate to a static n_ callback. That
 * callback wraps the raw JNI handles as managed objects and calls the virtual method, so a managed
 * override runs when Java invokes the method. The Register attribute on each public method ties
 * together the Java name, the JNI signature and the handler name, so those three strings must stay
 * in step.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;

namespace Com.Thingmagic
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']"
	public partial class SerialReader : global::Com.Thingmagic.Reader {
		/// <summary>
		/// Java calls this with raw JNI handles. It looks up the managed peer for native__this and
		/// passes the two ints on unchanged, so an override of CmdNxpResetReadProtect in a managed
		/// subclass runs. Nothing is returned, matching the V in the signature.
		/// </summary>
		[Obsolete]
		static void n_CmdNxpResetReadProtect_II (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword)
		{
			// DoNotTransfer leaves the incoming reference owned by the JNI call frame, so this
			// wrapper must not release it.
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CmdNxpResetReadProtect (timeout, accessPassword);
		}
		/// <summary>
		/// The signature (II)V means two Java ints in and void out, so the two entries in __args
		/// must follow that parameter order. Calls from C# get an obsolete warning carrying the
		/// text deprecated.
		/// </summary>
		[ObsoleteAttribute ("deprecated")]
		[global::Android.Runtime.Register ("cmdNxpResetReadProtect", "(II)V", "GetCmdNxpResetReadProtect_IIHandler")]
		public virtual unsafe void CmdNxpResetReadProtect (int timeout, int accessPassword)
		{
			// The id is the method name, a dot, and the JNI signature. It picks which Java
			// overload is invoked, so it must match the Register attribute above.
			const string __id = "cmdNxpResetReadProtect.(II)V";
			// The argument storage lives on the stack and goes away when the method returns, so
			// each call makes no heap allocation for it.
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
			__args [0] = new Java.Interop.JniArgumentValue (timeout);
			__args [1] = new Java.Interop.JniArgumentValue (accessPassword);
			// Dispatches through _members with the id, the instance and the argument pointer. No
			// result is read because the Java method returns void.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Builds the delegate for n_CmdNxpSetReadProtect_II on the first request and keeps it in
		/// cb_cmdNxpSetReadProtect_II, so later requests get the same instance. Holding it in a
		/// static field keeps the delegate from being collected while native code may still call
		/// it.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdNxpSetReadProtect_IIHandler ()
		{
			if (cb_cmdNxpSetReadProtect_II == null)
				cb_cmdNxpSetReadProtect_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_CmdNxpSetReadProtect_II);
			return cb_cmdNxpSetReadProtect_II;
		}

		/// <summary>
		/// Does the same forwarding as the reset callback: it looks up the peer, then passes the
		/// two ints to the virtual method.
		/// </summary>
		[Obsolete]
		static void n_CmdNxpSetReadProtect_II (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CmdNxpSetReadProtect (timeout, accessPassword);
		}
		/// <summary>
		/// Mirrors CmdNxpResetReadProtect with the same (II)V shape. Only the Java method name in
		/// the id and in the Register attribute differs.
		/// </summary>
		[ObsoleteAttribute ("deprecated")]
		[global::Android.Runtime.Register ("cmdNxpSetReadProtect", "(II)V", "GetCmdNxpSetReadProtect_IIHandler")]
		public virtual unsafe void CmdNxpSetReadProtect (int timeout, int accessPassword)
		{
			const string __id = "cmdNxpSetReadProtect.(II)V";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
			__args [0] = new Java.Interop.JniArgumentValue (timeout);
			__args [1] = new Java.Interop.JniArgumentValue (accessPassword);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Caches the cmdRaw callback delegate in the same way. Unlike the neighbouring commands,
		/// this handler and its methods have no Obsolete mark, so calls to CmdRaw compile without a
		/// deprecation warning.
		/// </summary>
		static Delegate GetCmdRaw_IarrayBHandler ()
		{
			if (cb_cmdRaw_IarrayB == null)
				cb_cmdRaw_IarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_L) n_CmdRaw_IarrayB);
			return cb_cmdRaw_IarrayB;
		}

		/// <summary>
		/// Java-to-managed path for cmdRaw. The Java byte array is copied into a managed byte[] and
		/// handed to the managed method. The managed result is turned into a new Java array, whose
		/// handle is returned.
		/// </summary>
		static IntPtr n_CmdRaw_IarrayB (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_message)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray makes a managed copy, so changes the managed method makes to message reach
			// Java only through the copy-back below.
			byte[] message = (byte[]) JNIEnv.GetArray (native_message, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var __ret = JNIEnv.NewArray (__this.CmdRaw (timeout, message));
			// Writes the managed array, which CmdRaw may have changed, back into the Java array so
			// the Java caller sees edits made in place. This step is skipped when Java passed
			// null.
			if (message != null)
				JNIEnv.CopyArray (message, native_message);
			return __ret;
		}
		/// <summary>
		/// (I[B)[B means an int and a byte array in, and a byte array out. Because message is a
		/// params array, CmdRaw(500, 0x01, 0x02) arrives with a two-byte array, and CmdRaw(500)
		/// arrives with an empty one.
		/// </summary>
		[global::Android.Runtime.Register ("cmdRaw", "(I[B)[B", "GetCmdRaw_IarrayBHandler")]
		public virtual unsafe byte[] CmdRaw (int timeout, params byte[] message)
		{
			const string __id = "cmdRaw.(I[B)[B";
			// A new Java array is filled from message before the call. The try block that follows
			// makes the copy-back and release run even if the Java method throws.
			IntPtr native_message = JNIEnv.NewArray (message);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue (timeout);
				__args [1] = new Java.Interop.JniArgumentValue (native_message);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands ownership of the returned local reference to GetArray.
				// GetArray copies the Java byte array into a new managed array and releases the
				// reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Copies any bytes the Java method wrote back into the caller's array, then frees
				// the local reference so repeated calls do not pile up references. When message is
				// null, both steps are skipped.
				if (message != null) {
					JNIEnv.CopyArray (native_message, message);
					JNIEnv.DeleteLocalRef (native_message);
				}
				// Keeps message reachable until the Java call and the copy-back have finished.
				GC.KeepAlive (message);
			}
		}

		/// <summary>
		/// Builds and caches the delegate for the cmdReadFlash callback on first use, as the other
		/// handlers do.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdReadFlash_IIIHandler ()
		{
			if (cb_cmdReadFlash_III == null)
				cb_cmdReadFlash_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIII_L) n_CmdReadFlash_III);
			return cb_cmdReadFlash_III;
		}

		/// <summary>
		/// Passes sector, address and length to the managed method and returns a new Java array
		/// built from its byte[] result. No array comes in, so nothing is copied back.
		/// </summary>
		[Obsolete]
		static IntPtr n_CmdReadFlash_III (IntPtr jnienv, IntPtr native__this, int sector, int address, int length)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CmdReadFlash (sector, address, length));
		}
		/// <summary>
		/// (III)[B means three ints in and a byte array out. With no object or array arguments
		/// there is nothing to keep alive or copy back, so no try/finally is needed.
		/// </summary>
		[ObsoleteAttribute ("deprecated")]
		[global::Android.Runtime.Register ("cmdReadFlash", "(III)[B", "GetCmdReadFlash_IIIHandler")]
		public virtual unsafe byte[] CmdReadFlash (int sector, int address, int length)
		{
			const string __id = "cmdReadFlash.(III)[B";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
			__args [0] = new Java.Interop.JniArgumentValue (sector);
			__args [1] = new Java.Interop.JniArgumentValue (address);
			__args [2] = new Java.Interop.JniArgumentValue (length);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Caches the delegate for the read-tag-and-data-read callback. Its marshal type must match
		/// that callback's raw shape: two pointers for the JNI env and this, then int, two
		/// references, int, a reference and two ints, with a reference result.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdReadTagAndDataReadMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IIHandler ()
		{
			if (cb_cmdReadTagAndDataReadMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_II == null)
				cb_cmdReadTagAndDataReadMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLILII_L) n_CmdReadTagAndDataReadMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_II);
			return cb_cmdReadTagAndDataReadMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_II;
		}

		/// <summary>
		/// Wraps the selection, filter and bank handles as managed peers, calls the managed method,
		/// and converts its int[] result into a new Java int array.
		/// </summary>
		[Obsolete]
		static IntPtr n_CmdReadTagAndDataReadMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_II (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_selection, IntPtr native_filter, int accessPassword, IntPtr native_bank, int address, int length)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject returns the existing managed peer for the handle or creates a wrapper for
			// it. DoNotTransfer leaves ownership with the JNI frame.
			global::Com.Thingmagic.SerialReader.AntennaSelection selection = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (native_selection, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.Bank bank = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.Bank> (native_bank, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CmdReadTagAndDataReadMultiple (timeout, selection, filter, accessPassword, bank, address, length));
		}
		/// <summary>
		/// The signature lists seven parameters, and $ marks nested Java types such as
		/// SerialReader$AntennaSelection and Gen2$Bank. The result is [I, an int array.
		/// </summary>
		[ObsoleteAttribute ("deprecated")]
		[global::Android.Runtime.Register ("cmdReadTagAndDataReadMultiple", "(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagFilter;ILcom/thingmagic/Gen2$Bank;II)[I", "GetCmdReadTagAndDataReadMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IIHandler")]
		public virtual unsafe int[] CmdReadTagAndDataReadMultiple (int timeout, global::Com.Thingmagic.SerialReader.AntennaSelection selection, global::Com.Thingmagic.ITagFilter filter, int accessPassword, global::Com.Thingmagic.Gen2.Bank bank, int address, int length)
		{
			const string __id = "cmdReadTagAndDataReadMultiple.(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagFilter;ILcom/thingmagic/Gen2$Bank;II)[I";
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [7];
				__args [0] = new Java.Interop.JniArgumentValue (timeout);
				// Object arguments are passed by their Java handle. A null selection, filter or
				// bank goes to Java as IntPtr.Zero, which is a null reference, so a null filter
				// reaches the Java method as null.
				__args [1] = new Java.Interop.JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				__args [2] = new Java.Interop.JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [3] = new Java.Interop.JniArgumentValue (accessPassword);
				__args [4] = new Java.Interop.JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [5] = new Java.Interop.JniArgumentValue (address);
				__args [6] = new Java.Interop.JniArgumentValue (length);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned local reference is consumed while the Java int array is copied into
				// a managed int[].
				return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
				// Keeps each object argument alive until after the call, so the handle read above
				// is not invalidated by collection of its managed wrapper during the call.
				GC.KeepAlive (selection);
				GC.KeepAlive (filter);
				GC.KeepAlive (bank);
			}
		}

		/// <summary>
		/// Caches the delegate for the write-variant callback on first use.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdReadTagAndDataWriteMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IarrayBHandler ()
		{
			if (cb_cmdReadTagAndDataWriteMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IarrayB == null)
				cb_cmdReadTagAndDataWriteMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLILIL_L) n_CmdReadTagAndDataWriteMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IarrayB);
			return cb_cmdReadTagAndDataWriteMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IarrayB;
		}

		/// <summary>
		/// Besides the three wrapped objects, this callback copies the Java data array into a
		/// managed byte[]. After the managed method returns, it writes that array back so Java sees
		/// any change.
		/// </summary>
		[Obsolete]
		static IntPtr n_CmdReadTagAndDataWriteMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IarrayB (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_selection, IntPtr native_filter, int accessPassword, IntPtr native_bank, int address, IntPtr native_data)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SerialReader.AntennaSelection selection = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (native_selection, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.Bank bank = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.Bank> (native_bank, JniHandleOwnership.DoNotTransfer);
			// This is a managed copy. Without the copy-back below, edits to data would be lost to
			// the Java caller.
			byte[] data = (byte[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			var __ret = JNIEnv.NewArray (__this.CmdReadTagAndDataWriteMultiple (timeout, selection, filter, accessPassword, bank, address, data));
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
			return __ret;
		}
		/// <summary>
		/// Matches the read-multiple method except that the last parameter is a byte array ([B)
		/// instead of an int length.
		/// </summary>
		[ObsoleteAttribute ("deprecated")]
		[global::Android.Runtime.Register ("cmdReadTagAndDataWriteMultiple", "(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagFilter;ILcom/thingmagic/Gen2$Bank;I[B)[I", "GetCmdReadTagAndDataWriteMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_ILcom_thingmagic_Gen2_Bank_IarrayBHandler")]
		public virtual unsafe int[] CmdReadTagAndDataWriteMultiple (int timeout, global::Com.Thingmagic.SerialReader.AntennaSelection selection, global::Com.Thingmagic.ITagFilter filter, int accessPassword, global::Com.Thingmagic.Gen2.Bank bank, int address, byte[] data)
		{
			const string __id = "cmdReadTagAndDataWriteMultiple.(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagFilter;ILcom/thingmagic/Gen2$Bank;I[B)[I";
			// data is copied into a new Java array before the call. When data is null, the finally
			// block skips the copy-back and the release.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [7];
				__args [0] = new Java.Interop.JniArgumentValue (timeout);
				__args [1] = new Java.Interop.JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				__args [2] = new Java.Interop.JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [3] = new Java.Interop.JniArgumentValue (accessPassword);
				__args [4] = new Java.Interop.JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [5] = new Java.Interop.JniArgumentValue (address);
				__args [6] = new Java.Interop.JniArgumentValue (native_data);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
				// The copy-back must come before DeleteLocalRef because the Java array has to be
				// valid while it is read.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// All four arguments whose handles or contents were used are held alive until this
				// point.
				GC.KeepAlive (selection);
				GC.KeepAlive (filter);
				GC.KeepAlive (bank);
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Caches the delegate for the kill callback on first use.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdReadTagAndKillMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_IIHandler ()
		{
			if (cb_cmdReadTagAndKillMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_II == null)
				cb_cmdReadTagAndKillMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLII_L) n_CmdReadTagAndKillMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_II);
			return cb_cmdReadTagAndKillMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_II;
		}

		/// <summary>
		/// In the kill callback, only selection and filter are objects. The access and kill
		/// passwords stay plain ints.
		/// </summary>
		[Obsolete]
		static IntPtr n_CmdReadTagAndKillMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_II (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_selection, IntPtr native_filter, int accessPassword, int killPassword)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SerialReader.AntennaSelection selection = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (native_selection, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CmdReadTagAndKillMultiple (timeout, selection, filter, accessPassword, killPassword));
		}
		[ObsoleteAttribute ("deprecated")]
		[global::Android.Runtime.Register ("cmdReadTagAndKillMultiple", "(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagFilter;II)[I", "GetCmdReadTagAndKillMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_IIHandler")]
		public virtual unsafe int[] CmdReadTagAndKillMultiple (int timeout, global::Com.Thingmagic.SerialReader.AntennaSelection selection, global::Com.Thingmagic.ITagFilter filter, int accessPassword, int killPassword)
		{
			const string __id = "cmdReadTagAndKillMultiple.(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagFilter;II)[I";
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [5];
				__args [0] = new Java.Interop.JniArgumentValue (timeout);
				__args [1] = new Java.Interop.JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				__args [2] = new Java.Interop.JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [3] = new Java.Interop.JniArgumentValue (accessPassword);
				__args [4] = new Java.Interop.JniArgumentValue (killPassword);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
				GC.KeepAlive (selection);
				GC.KeepAlive (filter);
			}
		}

		/// <summary>
		/// Caches the delegate for the lock callback on first use.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdReadTagAndLockMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_IIIHandler ()
		{
			if (cb_cmdReadTagAndLockMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_III == null)
				cb_cmdReadTagAndLockMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_III = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLIII_L) n_CmdReadTagAndLockMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_III);
			return cb_cmdReadTagAndLockMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_III;
		}

		/// <summary>
		/// The lock callback wraps selection and filter, then passes accessPassword, mask and
		/// action through as ints.
		/// </summary>
		[Obsolete]
		static IntPtr n_CmdReadTagAndLockMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_III (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_selection, IntPtr native_filter, int accessPassword, int mask, int action)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SerialReader.AntennaSelection selection = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (native_selection, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CmdReadTagAndLockMultiple (timeout, selection, filter, accessPassword, mask, action));
		}
		[ObsoleteAttribute ("deprecated")]
		[global::Android.Runtime.Register ("cmdReadTagAndLockMultiple", "(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagFilter;III)[I", "GetCmdReadTagAndLockMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagFilter_IIIHandler")]
		public virtual unsafe int[] CmdReadTagAndLockMultiple (int timeout, global::Com.Thingmagic.SerialReader.AntennaSelection selection, global::Com.Thingmagic.ITagFilter filter, int accessPassword, int mask, int action)
		{
			const string __id = "cmdReadTagAndLockMultiple.(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagFilter;III)[I";
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [6];
				__args [0] = new Java.Interop.JniArgumentValue (timeout);
				__args [1] = new Java.Interop.JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				__args [2] = new Java.Interop.JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [3] = new Java.Interop.JniArgumentValue (accessPassword);
				__args [4] = new Java.Interop.JniArgumentValue (mask);
				__args [5] = new Java.Interop.JniArgumentValue (action);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
				GC.KeepAlive (selection);
				GC.KeepAlive (filter);
			}
		}

		/// <summary>
		/// The marshal type ends in _I, so this callback returns a Java int directly rather than a
		/// handle.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdReadTagMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdReadTagMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_TagFilter_ == null)
				cb_cmdReadTagMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLL_I) n_CmdReadTagMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_TagFilter_);
			return cb_cmdReadTagMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// Returns the managed int result as it is. No array or object conversion is needed on the
		/// way back.
		/// </summary>
		[Obsolete]
		static int n_CmdReadTagMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_selection, IntPtr native_protocol, IntPtr native_filter)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SerialReader.AntennaSelection selection = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (native_selection, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			return __this.CmdReadTagMultiple (timeout, selection, protocol, filter);
		}
		/// <summary>
		/// The signature ends in )I, an int return, which is fetched with InvokeVirtualInt32Method
		/// and returned without a GetArray step. Unlike the other read methods, protocol sits
		/// between selection and filter.
		/// </summary>
		[ObsoleteAttribute ("deprecated")]
		[global::Android.Runtime.Register ("cmdReadTagMultiple", "(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagProtocol;Lcom/thingmagic/TagFilter;)I", "GetCmdReadTagMultiple_ILcom_thingmagic_SerialReader_AntennaSelection_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe int CmdReadTagMultiple (int timeout, global::Com.Thingmagic.SerialReader.AntennaSelection selection, global::Com.Thingmagic.TagProtocol protocol, global::Com.Thingmagic.ITagFilter filter)
		{
			const string __id = "cmdReadTagMultiple.(ILcom/thingmagic/SerialReader$AntennaSelection;Lcom/thingmagic/TagProtocol;Lcom/thingmagic/TagFilter;)I";
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [4];
				__args [0] = new Java.Interop.JniArgumentValue (timeout);
				__args [1] = new Java.Interop.JniArgumentValue ((selection == null) ? IntPtr.Zero : ((global::Java.Lang.Object) selection).Handle);
				__args [2] = new Java.Interop.JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				__args [3] = new Java.Interop.JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				// Holds all three object arguments alive until the Java call has returned.
				GC.KeepAlive (selection);
				GC.KeepAlive (protocol);
				GC.KeepAlive (filter);
			}
		}

		/// <summary>
		/// Caches the delegate for the single-tag read callback on first use.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdReadTagSingle_ILjava_util_Set_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_Handler ()
		{
			if (cb_cmdReadTagSingle_ILjava_util_Set_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_ == null)
				cb_cmdReadTagSingle_ILjava_util_Set_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLL_L) n_CmdReadTagSingle_ILjava_util_Set_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_);
			return cb_cmdReadTagSingle_ILjava_util_Set_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_;
		}

		/// <summary>
		/// Java-to-managed path for cmdReadTagSingle. metadataFlags arrives as a java.util.Set
		/// handle, and the result goes back as a local JNI reference.
		/// </summary>
		[Obsolete]
		static IntPtr n_CmdReadTagSingle_ILjava_util_Set_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_ (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_metadataFlags, IntPtr native_filter, IntPtr native_protocol)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaSet.FromJniHandle presents the Java set as an ICollection of metadata flags.
			// DoNotTransfer means the wrapper does not take ownership of the handle.
			global::System.Collections.Generic.ICollection<global::Com.Thingmagic.TagReadData.TagMetadataFlag> metadataFlags = global::Android.Runtime.JavaSet<global::Com.Thingmagic.TagReadData.TagMetadataFlag>.FromJniHandle (native_metadataFlags, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle turns the managed result into a local reference, which Java
			// receives as the method's return value.
			return JNIEnv.ToLocalJniHandle (__this.CmdReadTagSingle (timeout, metadataFlags, filter, protocol));
		}
	}
}
