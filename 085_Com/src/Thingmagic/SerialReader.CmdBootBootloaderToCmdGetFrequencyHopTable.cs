/*
 * Connects each listed SerialReader method between .NET and its Java counterpart in both
 * directions. Calls from C# go through the public virtual methods, which pack their arguments into
 * JNI argument slots, invoke the Java method named by a name-plus-signature key through _members,
 * and turn the returned reference into a managed object or array. Calls from Java reach an n_
 * callback, made available by a Get...Handler method that builds its delegate once and caches it
 * in a static cb_ field. The callback finds the managed peer, converts the arguments and calls the
 * same virtual method, so a managed override receives the call. Each Register attribute ties a
 * public method to its Java name, JNI signature and handler.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {
	/// <summary>
	/// <para>SerialReader serial port implementation of the <c>com.thingmagic.Reader</c> interface. Provides an implementation of a Reader object that communicates with the reader via a serial port using the reader's native application protocol. </para>
	/// </summary>
	/// <remarks>
	///   <para>SerialReader serial port implementation of the <c>com.thingmagic.Reader</c> interface. Provides an implementation of a Reader object that communicates with the reader via a serial port using the reader's native application protocol. </para>
	/// </remarks>
	public partial class SerialReader : global::Com.Thingmagic.Reader {
		/// <summary>
		/// Returns the delegate through which Java calls n_CmdBootFirmware. The first call builds
		/// it and stores it in cb_cmdBootFirmware; later calls return the stored one, so all Java
		/// calls share a single delegate. The cast to the marshal delegate type fixes a shape of
		/// environment pointer plus object pointer with no return value, which has to agree with
		/// n_CmdBootFirmware's parameters.
		/// </summary>
		[global::System.Obsolete]
#pragma warning disable 0618
		static global::System.Delegate? GetCmdBootFirmwareHandler ()
		{
			if (cb_cmdBootFirmware is not null)
				return cb_cmdBootFirmware;

			// CreateDelegate wraps the static method in a delegate of the same shape; the returned
			// wrapper, not the bare method group, is what gets cached and handed out.
			cb_cmdBootFirmware = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CmdBootFirmware);
			return cb_cmdBootFirmware;
		}

		/// <summary>
		/// Entry point for a Java-side call to cmdBootFirmware: jnienv is the JNI environment of
		/// the calling thread and native__this the Java object the call was made on.
		/// </summary>
		[global::System.Obsolete]
		static void n_CmdBootFirmware (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed SerialReader peer for the Java object; DoNotTransfer leaves the
			// reference owned by the caller, so nothing here releases it.
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			// Calls through the virtual method so that a managed subclass override runs; without
			// an override the base implementation forwards to the Java method.
			__this.CmdBootFirmware ();
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdClearTagBufferHandler ()
		{
			// Same build-once cache as the other handlers, here keyed to cb_cmdClearTagBuffer.
			if (cb_cmdClearTagBuffer is not null)
				return cb_cmdClearTagBuffer;

			cb_cmdClearTagBuffer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CmdClearTagBuffer);
			return cb_cmdClearTagBuffer;
		}

		[global::System.Obsolete]
		static void n_CmdClearTagBuffer (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			__this.CmdClearTagBuffer ();
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_IIHandler ()
		{
			if (cb_cmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_II is not null)
				return cb_cmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_II;

			// The marshal delegate shape carries an int, a reference and two ints after the two
			// pointers, in the same order as the Java signature (ILcom/thingmagic/Gen2$Bank;II)V
			// and the parameters of the callback below.
			cb_cmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILII_V) n_CmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_II);
			return cb_cmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_II;
		}

		/// <summary>
		/// timeout, address and count arrive as plain ints, while the bank arrives as a raw JNI
		/// reference that has to be turned into a managed Gen2.Bank before the call.
		/// </summary>
		[global::System.Obsolete]
		static void n_CmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_II (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_bank, int address, int count)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operator performs no check, so whatever the lookup returns, null
			// included, is passed on to CmdEraseBlockTagSpecific unchecked.
			var bank = Java.Lang.Object.GetObject<Com.Thingmagic.Gen2.Bank> (native_bank, JniHandleOwnership.DoNotTransfer)!;
#pragma warning restore 0649
			__this.CmdEraseBlockTagSpecific (timeout, bank, address, count);
		}
#pragma warning disable 0618
		/// <summary>
		/// Handler for the two-int cmdEraseFlash; unlike most handlers here it carries no Obsolete
		/// attribute, matching its public method.
		/// </summary>
		static Delegate? GetCmdEraseFlash_IIHandler ()
		{
			if (cb_cmdEraseFlash_II is not null)
				return cb_cmdEraseFlash_II;

			cb_cmdEraseFlash_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_CmdEraseFlash_II);
			return cb_cmdEraseFlash_II;
		}

		/// <summary>
		/// Both int arguments pass through unchanged, so nothing needs converting beyond finding
		/// the peer.
		/// </summary>
		static void n_CmdEraseFlash_II (IntPtr jnienv, IntPtr native__this, int sector, int password)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			__this.CmdEraseFlash (sector, password);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGen2LockTag_IIIILcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdGen2LockTag_IIIILcom_thingmagic_TagFilter_ is not null)
				return cb_cmdGen2LockTag_IIIILcom_thingmagic_TagFilter_;

			// The delegate shape adds four ints and one reference, mirroring timeout, mask,
			// action, accessPassword and filter.
			cb_cmdGen2LockTag_IIIILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIIL_V) n_CmdGen2LockTag_IIIILcom_thingmagic_TagFilter_);
			return cb_cmdGen2LockTag_IIIILcom_thingmagic_TagFilter_;
		}

		[global::System.Obsolete]
		static void n_CmdGen2LockTag_IIIILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, int mask, int action, int accessPassword, IntPtr native_filter)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The filter is requested as the ITagFilter interface, the type the managed
			// CmdGen2LockTag takes.
			var filter = Java.Lang.Object.GetObject<Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer)!;
#pragma warning restore 0649
			__this.CmdGen2LockTag (timeout, mask, action, accessPassword, filter);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_ is not null)
				return cb_cmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_;

			// This delegate shape ends in a reference return, matching the callback below, which
			// hands an IntPtr back to Java instead of returning nothing.
			cb_cmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLIIIL_L) n_CmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_);
			return cb_cmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// Bridges Java's cmdGen2ReadTagData: three references and four ints come in, and a
		/// TagReadData goes back as a new local reference.
		/// </summary>
		[global::System.Obsolete]
		static IntPtr n_CmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_metadataFlags, IntPtr native_bank, int address, int length, int accessPassword, IntPtr native_filter)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java Set as a managed ICollection of TagMetadataFlag without
			// taking ownership of the reference.
			global::System.Collections.Generic.ICollection<Com.Thingmagic.TagReadData.TagMetadataFlag> metadataFlags = global::Android.Runtime.JavaSet<Com.Thingmagic.TagReadData.TagMetadataFlag>.FromJniHandle (native_metadataFlags, JniHandleOwnership.DoNotTransfer)!;
			var bank = Java.Lang.Object.GetObject<Com.Thingmagic.Gen2.Bank> (native_bank, JniHandleOwnership.DoNotTransfer)!;
			var filter = Java.Lang.Object.GetObject<Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer)!;
#pragma warning restore 0649
			Com.Thingmagic.TagReadData __ret = __this.CmdGen2ReadTagData (timeout, metadataFlags, bank, address, length, accessPassword, filter);
			// ToLocalJniHandle gives Java a new local reference to the result, which becomes the
			// return value of the Java call.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_ is not null)
				return cb_cmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_;

			cb_cmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILILIL_V) n_CmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_);
			return cb_cmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// The byte array acts as an in-out parameter: the Java array is read into a managed byte[]
		/// before the call, and its contents are written back after it.
		/// </summary>
		[global::System.Obsolete]
		static void n_CmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_bank, int address, IntPtr native_data, int accessPassword, IntPtr native_filter)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var bank = Java.Lang.Object.GetObject<Com.Thingmagic.Gen2.Bank> (native_bank, JniHandleOwnership.DoNotTransfer)!;
			// The cast is needed because GetArray's result is not typed as byte[]; the element
			// type byte selects the conversion.
			byte[] data = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte))!;
			var filter = Java.Lang.Object.GetObject<Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer)!;
#pragma warning restore 0649
			__this.CmdGen2WriteTagData (timeout, bank, address, data, accessPassword, filter);
			// Copies any changes the managed method made to data back into the Java array so the
			// Java caller sees them; the null check skips this when no array was obtained.
			if (data != null) {
				JNIEnv.CopyArray (data, native_data);
			}
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGetAntennaConfigurationHandler ()
		{
			if (cb_cmdGetAntennaConfiguration is not null)
				return cb_cmdGetAntennaConfiguration;

			// No-argument handler with a reference result; the AntennaPort goes back to Java
			// through ToLocalJniHandle.
			cb_cmdGetAntennaConfiguration = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetAntennaConfiguration);
			return cb_cmdGetAntennaConfiguration;
		}

		[global::System.Obsolete]
		static IntPtr n_CmdGetAntennaConfiguration (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			Com.Thingmagic.SerialReader.AntennaPort __ret = __this.CmdGetAntennaConfiguration ();
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning disable 0618
		/// <summary>
		/// Handler for the overload that takes a Message. Its cache field is separate from the
		/// no-argument overload's, because both share the Java name cmdGetAntennaConfiguration but
		/// differ in signature.
		/// </summary>
		static Delegate? GetCmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_Handler ()
		{
			if (cb_cmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_ is not null)
				return cb_cmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_;

			cb_cmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_);
			return cb_cmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_;
		}

		static IntPtr n_CmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_m)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Message argument is resolved to its managed peer first, so the call below binds
			// to CmdGetAntennaConfiguration(Message) rather than the no-argument form.
			var m = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader.Message> (native_m, JniHandleOwnership.DoNotTransfer)!;
#pragma warning restore 0649
			Com.Thingmagic.SerialReader.AntennaPort __ret = __this.CmdGetAntennaConfiguration (m);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGetAntennaPortPowersHandler ()
		{
			if (cb_cmdGetAntennaPortPowers is not null)
				return cb_cmdGetAntennaPortPowers;

			cb_cmdGetAntennaPortPowers = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetAntennaPortPowers);
			return cb_cmdGetAntennaPortPowers;
		}

		[global::System.Obsolete]
		static IntPtr n_CmdGetAntennaPortPowers (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			int[][] __ret = __this.CmdGetAntennaPortPowers ();
			// NewArray builds a Java int[][] from the jagged managed array and returns a local
			// reference for Java to receive; the two other int[][] handlers below use the same
			// pattern.
			return JNIEnv.NewArray (__ret);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGetAntennaPortPowersAndSettlingTimeHandler ()
		{
			if (cb_cmdGetAntennaPortPowersAndSettlingTime is not null)
				return cb_cmdGetAntennaPortPowersAndSettlingTime;

			cb_cmdGetAntennaPortPowersAndSettlingTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetAntennaPortPowersAndSettlingTime);
			return cb_cmdGetAntennaPortPowersAndSettlingTime;
		}

		[global::System.Obsolete]
		static IntPtr n_CmdGetAntennaPortPowersAndSettlingTime (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			int[][] __ret = __this.CmdGetAntennaPortPowersAndSettlingTime ();
			return JNIEnv.NewArray (__ret);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGetAntennaSearchListHandler ()
		{
			if (cb_cmdGetAntennaSearchList is not null)
				return cb_cmdGetAntennaSearchList;

			cb_cmdGetAntennaSearchList = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetAntennaSearchList);
			return cb_cmdGetAntennaSearchList;
		}

		[global::System.Obsolete]
		static IntPtr n_CmdGetAntennaSearchList (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			int[][] __ret = __this.CmdGetAntennaSearchList ();
			return JNIEnv.NewArray (__ret);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGetAvailableProtocolsHandler ()
		{
			if (cb_cmdGetAvailableProtocols is not null)
				return cb_cmdGetAvailableProtocols;

			cb_cmdGetAvailableProtocols = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetAvailableProtocols);
			return cb_cmdGetAvailableProtocols;
		}

		[global::System.Obsolete]
		static IntPtr n_CmdGetAvailableProtocols (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			Com.Thingmagic.TagProtocol[] __ret = __this.CmdGetAvailableProtocols ();
			// NewArray converts the managed TagProtocol array into a Java array for the return
			// value.
			return JNIEnv.NewArray (__ret);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGetAvailableRegionsHandler ()
		{
			if (cb_cmdGetAvailableRegions is not null)
				return cb_cmdGetAvailableRegions;

			cb_cmdGetAvailableRegions = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetAvailableRegions);
			return cb_cmdGetAvailableRegions;
		}

		[global::System.Obsolete]
		static IntPtr n_CmdGetAvailableRegions (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			global::Com.Thingmagic.Reader.Region[] __ret = __this.CmdGetAvailableRegions ();
			return JNIEnv.NewArray (__ret);
		}
#pragma warning disable 0618
		/// <summary>
		/// Handler for an int-returning method; primitive results need no reference conversion on
		/// the way back.
		/// </summary>
		static Delegate? GetCmdGetCurrentProgramHandler ()
		{
			if (cb_cmdGetCurrentProgram is not null)
				return cb_cmdGetCurrentProgram;

			cb_cmdGetCurrentProgram = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_CmdGetCurrentProgram);
			return cb_cmdGetCurrentProgram;
		}

		static int n_CmdGetCurrentProgram (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			// The int result is returned to Java as is.
			return __this.CmdGetCurrentProgram ();
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGetFrequencyHopTableHandler ()
		{
			if (cb_cmdGetFrequencyHopTable is not null)
				return cb_cmdGetFrequencyHopTable;

			cb_cmdGetFrequencyHopTable = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetFrequencyHopTable);
			return cb_cmdGetFrequencyHopTable;
		}

		[global::System.Obsolete]
		static IntPtr n_CmdGetFrequencyHopTable (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			int[] __ret = __this.CmdGetFrequencyHopTable ();
			// A one-dimensional int[] goes back through NewArray, the same as the jagged arrays.
			return JNIEnv.NewArray (__ret);
		}
		[global::System.Obsolete]
#pragma warning disable 0618
		static Delegate? GetCmdGetFrequencyHopTimeHandler ()
		{
			if (cb_cmdGetFrequencyHopTime is not null)
				return cb_cmdGetFrequencyHopTime;

			cb_cmdGetFrequencyHopTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_CmdGetFrequencyHopTime);
			return cb_cmdGetFrequencyHopTime;
		}

		[global::System.Obsolete]
		static int n_CmdGetFrequencyHopTime (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
#pragma warning restore 0649
			return __this.CmdGetFrequencyHopTime ();
		}
		[Obsolete ("deprecated")]
		[Register ("cmdBootBootloader", "()V", "GetCmdBootBootloaderHandler")]
		public virtual unsafe void CmdBootBootloader ()
		{
			// The key is the Java method name followed by its JNI signature, ()V here, which
			// _members uses to find the Java method to invoke.
			const string __id = "cmdBootBootloader.()V";
			// Passes null for the argument pointer because the Java method takes no parameters;
			// the call is virtual, so a Java subclass override of cmdBootBootloader runs.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		[Obsolete ("deprecated")]
		[Register ("cmdBootFirmware", "()V", "GetCmdBootFirmwareHandler")]
		public virtual unsafe void CmdBootFirmware ()
		{
			const string __id = "cmdBootFirmware.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		[Obsolete ("deprecated")]
		[Register ("cmdClearTagBuffer", "()V", "GetCmdClearTagBufferHandler")]
		public virtual unsafe void CmdClearTagBuffer ()
		{
			const string __id = "cmdClearTagBuffer.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Sends four arguments to Java in the exact order of the signature
		/// (ILcom/thingmagic/Gen2$Bank;II)V; reordering the slots would pass values to the wrong
		/// parameters.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("cmdEraseBlockTagSpecific", "(ILcom/thingmagic/Gen2$Bank;II)V", "GetCmdEraseBlockTagSpecific_ILcom_thingmagic_Gen2_Bank_IIHandler")]
		public virtual unsafe void CmdEraseBlockTagSpecific (int timeout, global::Com.Thingmagic.Gen2.Bank bank, int address, int count)
		{
			const string __id = "cmdEraseBlockTagSpecific.(ILcom/thingmagic/Gen2$Bank;II)V";
			try {
				// stackalloc reserves the four argument slots on the stack, so no heap allocation
				// is made per call; the slots live only until this method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (timeout);
				// A null bank is sent to Java as a null reference, IntPtr.Zero; otherwise the
				// wrapper's JNI handle is used.
				__args [1] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (count);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the bank wrapper reachable until the Java call has returned, so it cannot
				// be collected and its handle released while Java is still using it.
				GC.KeepAlive (bank);
			}
		}

		/// <summary>
		/// Has no try/finally because both arguments are ints, so there is no wrapper to keep alive
		/// and no reference to free.
		/// </summary>
		[Register ("cmdEraseFlash", "(II)V", "GetCmdEraseFlash_IIHandler")]
		public virtual unsafe void CmdEraseFlash (int sector, int password)
		{
			const string __id = "cmdEraseFlash.(II)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (sector);
			__args [1] = new JniArgumentValue (password);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGen2LockTag", "(IIIILcom/thingmagic/TagFilter;)V", "GetCmdGen2LockTag_IIIILcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe void CmdGen2LockTag (int timeout, int mask, int action, int accessPassword, global::Com.Thingmagic.ITagFilter filter)
		{
			const string __id = "cmdGen2LockTag.(IIIILcom/thingmagic/TagFilter;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (mask);
				__args [2] = new JniArgumentValue (action);
				__args [3] = new JniArgumentValue (accessPassword);
				// The filter is cast to Java.Lang.Object to reach its Handle, so a non-null
				// ITagFilter passed in has to be a Java.Lang.Object, or the cast throws
				// InvalidCastException.
				__args [4] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (filter);
			}
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGen2ReadTagData", "(ILjava/util/Set;Lcom/thingmagic/Gen2$Bank;IIILcom/thingmagic/TagFilter;)Lcom/thingmagic/TagReadData;", "GetCmdGen2ReadTagData_ILjava_util_Set_Lcom_thingmagic_Gen2_Bank_IIILcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe global::Com.Thingmagic.TagReadData CmdGen2ReadTagData (int timeout, global::System.Collections.Generic.ICollection<global::Com.Thingmagic.TagReadData.TagMetadataFlag>? metadataFlags, global::Com.Thingmagic.Gen2.Bank? bank, int address, int length, int accessPassword, global::Com.Thingmagic.ITagFilter? filter)
		{
			const string __id = "cmdGen2ReadTagData.(ILjava/util/Set;Lcom/thingmagic/Gen2$Bank;IIILcom/thingmagic/TagFilter;)Lcom/thingmagic/TagReadData;";
			// Converts the managed collection into a local reference to a Java Set before the try
			// block, so that the finally block can delete it after the call.
			IntPtr native_metadataFlags = global::Android.Runtime.JavaSet<global::Com.Thingmagic.TagReadData.TagMetadataFlag>.ToLocalJniHandle (metadataFlags);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (native_metadataFlags);
				__args [2] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [3] = new JniArgumentValue (address);
				__args [4] = new JniArgumentValue (length);
				__args [5] = new JniArgumentValue (accessPassword);
				__args [6] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				// InvokeVirtualObjectMethod returns a local reference to the TagReadData produced
				// on the Java side.
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands that local reference to the returned wrapper, which
				// becomes responsible for releasing it, so no DeleteLocalRef is needed for the
				// result.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Frees the local Set reference made above; JNI local references are limited per
				// native frame, so dropping this would let them build up across repeated calls.
				JNIEnv.DeleteLocalRef (native_metadataFlags);
				GC.KeepAlive (metadataFlags);
				GC.KeepAlive (bank);
				GC.KeepAlive (filter);
			}
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGen2WriteTagData", "(ILcom/thingmagic/Gen2$Bank;I[BILcom/thingmagic/TagFilter;)V", "GetCmdGen2WriteTagData_ILcom_thingmagic_Gen2_Bank_IarrayBILcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe void CmdGen2WriteTagData (int timeout, global::Com.Thingmagic.Gen2.Bank bank, int address, byte []? data, int accessPassword, global::Com.Thingmagic.ITagFilter? filter)
		{
			const string __id = "cmdGen2WriteTagData.(ILcom/thingmagic/Gen2$Bank;I[BILcom/thingmagic/TagFilter;)V";
			// Copies data into a new Java byte array whose local reference is sent as the fourth
			// argument.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (native_data);
				__args [4] = new JniArgumentValue (accessPassword);
				__args [5] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
						// Writes the Java array's contents back into data after the call, so a
						// change made by the Java method reaches the caller, then deletes the
						// local array reference; both steps run only when data is non-null.
						if (data != null) {
							JNIEnv.CopyArray (native_data, data);
							JNIEnv.DeleteLocalRef (native_data);
						}
				GC.KeepAlive (bank);
				GC.KeepAlive (data);
				GC.KeepAlive (filter);
			}
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGetAntennaConfiguration", "()Lcom/thingmagic/SerialReader$AntennaPort;", "GetCmdGetAntennaConfigurationHandler")]
		public virtual unsafe global::Com.Thingmagic.SerialReader.AntennaPort CmdGetAntennaConfiguration ()
		{
			const string __id = "cmdGetAntennaConfiguration.()Lcom/thingmagic/SerialReader$AntennaPort;";
			JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned reference as an AntennaPort, taking over the local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaPort> (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Overload of cmdGetAntennaConfiguration that passes a Message to Java; unlike the
		/// no-argument form it is not marked obsolete.
		/// </summary>
		[Register ("cmdGetAntennaConfiguration", "(Lcom/thingmagic/SerialReader$Message;)Lcom/thingmagic/SerialReader$AntennaPort;", "GetCmdGetAntennaConfiguration_Lcom_thingmagic_SerialReader_Message_Handler")]
		public virtual unsafe global::Com.Thingmagic.SerialReader.AntennaPort CmdGetAntennaConfiguration (global::Com.Thingmagic.SerialReader.Message m)
		{
			const string __id = "cmdGetAntennaConfiguration.(Lcom/thingmagic/SerialReader$Message;)Lcom/thingmagic/SerialReader$AntennaPort;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((m == null) ? IntPtr.Zero : ((global::Java.Lang.Object) m).Handle);
				JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaPort> (__result.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				GC.KeepAlive (m);
			}
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGetAntennaPortPowers", "()[[I", "GetCmdGetAntennaPortPowersHandler")]
		public virtual unsafe int [][] CmdGetAntennaPortPowers ()
		{
			const string __id = "cmdGetAntennaPortPowers.()[[I";
			JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetArray with element type int[] builds a jagged int[][] from the Java array of int
			// arrays and takes ownership of the local reference; the next two methods use the same
			// conversion.
			return (int[][]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (int[]))!;
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGetAntennaPortPowersAndSettlingTime", "()[[I", "GetCmdGetAntennaPortPowersAndSettlingTimeHandler")]
		public virtual unsafe int [][] CmdGetAntennaPortPowersAndSettlingTime ()
		{
			const string __id = "cmdGetAntennaPortPowersAndSettlingTime.()[[I";
			JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return (int[][]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (int[]))!;
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGetAntennaSearchList", "()[[I", "GetCmdGetAntennaSearchListHandler")]
		public virtual unsafe int [][] CmdGetAntennaSearchList ()
		{
			const string __id = "cmdGetAntennaSearchList.()[[I";
			JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return (int[][]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (int[]))!;
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGetAvailableProtocols", "()[Lcom/thingmagic/TagProtocol;", "GetCmdGetAvailableProtocolsHandler")]
		public virtual unsafe global::Com.Thingmagic.TagProtocol [] CmdGetAvailableProtocols ()
		{
			const string __id = "cmdGetAvailableProtocols.()[Lcom/thingmagic/TagProtocol;";
			JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// The element type TagProtocol tells GetArray to produce a managed TagProtocol array
			// from the Java array.
			return (global::Com.Thingmagic.TagProtocol[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.TagProtocol))!;
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGetAvailableRegions", "()[Lcom/thingmagic/Reader$Region;", "GetCmdGetAvailableRegionsHandler")]
		public virtual unsafe global::Com.Thingmagic.Reader.Region [] CmdGetAvailableRegions ()
		{
			const string __id = "cmdGetAvailableRegions.()[Lcom/thingmagic/Reader$Region;";
			JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return (global::Com.Thingmagic.Reader.Region[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.Reader.Region))!;
		}

		[Register ("cmdGetCurrentProgram", "()I", "GetCmdGetCurrentProgramHandler")]
		public virtual unsafe int CmdGetCurrentProgram ()
		{
			const string __id = "cmdGetCurrentProgram.()I";
			// Returns the Java int directly; no reference is created, so nothing needs to be
			// freed.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

		[Obsolete ("deprecated")]
		[Register ("cmdGetFrequencyHopTable", "()[I", "GetCmdGetFrequencyHopTableHandler")]
		public virtual unsafe int [] CmdGetFrequencyHopTable ()
		{
			const string __id = "cmdGetFrequencyHopTable.()[I";
			JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Element type int gives a flat int[], in contrast to the int[] element type used for
			// the jagged results above.
			return (int[]) JNIEnv.GetArray (__result.Handle, JniHandleOwnership.TransferLocalRef, typeof (int))!;
		}
	}
}
