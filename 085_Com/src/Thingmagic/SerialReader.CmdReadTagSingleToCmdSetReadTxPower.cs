/*
 * Exposes a set of reader commands of a Java reader class to C#: single-tag read, statistics
 * reset, antenna port powers and search list, baud rate, frequency hopping, GPIO, power mode,
 * protocol settings, license key, read transmit power and reader configuration. Most commands
 * follow one pattern. A public virtual C# method packs its arguments into a JNI argument block and
 * calls the Java method by name and signature. A static handler getter and an n_ callback let
 * calls made on the Java side reach a managed override. Temporary Java arrays and sets are freed
 * in finally blocks, and GC.KeepAlive keeps managed arguments reachable until Java returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Com.Thingmagic;

namespace Com.Thingmagic {    
    public partial class SerialReader {        

        /// <summary>
        /// Register ties this method to Java cmdReadTagSingle with signature (int, Set, TagFilter,
        /// TagProtocol) returning TagReadData, and names the handler getter that routes Java calls
        /// to managed overrides.
        /// </summary>
        [System.ObsoleteAttribute("deprecated")]
        [Register("cmdReadTagSingle", "(ILjava/util/Set;Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagProtocol;)Lcom/thingmagic/TagReadData;", "GetCmdReadTagSingle_ILjava_util_Set_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagProtocol_Handler")]
        public unsafe virtual global::Com.Thingmagic.TagReadData CmdReadTagSingle (int timeout, global::System.Collections.Generic.ICollection<global::Com.Thingmagic.TagReadData.TagMetadataFlag> metadataFlags, global::Com.Thingmagic.ITagFilter filter, global::Com.Thingmagic.TagProtocol protocol)
		{
            // Builds a Java Set from the managed flag collection and returns a local reference
            // owned by this method; it is released in the finally block, so it must not be kept
            // past the call.
            IntPtr native_metadataFlags = Android.Runtime.JavaSet<global::Com.Thingmagic.TagReadData.TagMetadataFlag>.ToLocalJniHandle (metadataFlags);
            try {
                // One stack slot per Java parameter, in the order of the signature string;
                // reordering these assignments would hand Java mismatched values.
                JniArgumentValue* __args = stackalloc JniArgumentValue [4];
                __args [0] = new JniArgumentValue (timeout);
                __args [1] = new JniArgumentValue (native_metadataFlags);
                // A null filter is sent as a Java null (IntPtr.Zero); otherwise the wrapper's
                // existing handle is passed, so no new reference is created and none needs
                // freeing. The cast throws if the filter is not a Java.Lang.Object.
                __args [2] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
                __args [3] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
                // The key string joins the Java method name and its JNI signature to find the
                // method; the virtual call lets a Java-side override run, and the result holds a
                // local reference to the returned TagReadData.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("cmdReadTagSingle.(ILjava/util/Set;Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagProtocol;)Lcom/thingmagic/TagReadData;", this, __args);
                // TransferLocalRef gives the returned local reference to the wrapper, which is why
                // the finally block does not delete it.
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Runs even when the Java call throws, so the temporary Set reference never
                // outlives this call.
                JNIEnv.DeleteLocalRef (native_metadataFlags);
                // Keeps the managed arguments alive until the Java call has returned, so their
                // Java peers cannot be collected while Java still uses the handles passed above.
                GC.KeepAlive (metadataFlags);
                GC.KeepAlive (filter);
                GC.KeepAlive (protocol);
            }
        }

		/// <summary>
		/// Returns the delegate used when Java binds cmdResetReaderStatistics to a managed
		/// override; it wraps n_CmdResetReaderStatistics_Ljava_util_Set_, whose parameters are the
		/// JNI environment, the this pointer and one object handle, returning void.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdResetReaderStatistics_Ljava_util_Set_Handler ()
		{
			// Creates the delegate on the first request only; later requests return the instance
			// held in the static field, which also keeps it from being collected.
			if (cb_cmdResetReaderStatistics_Ljava_util_Set_ is null)
				cb_cmdResetReaderStatistics_Ljava_util_Set_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdResetReaderStatistics_Ljava_util_Set_);
			return cb_cmdResetReaderStatistics_Ljava_util_Set_;
		}
	
		/// <summary>
		/// Called from Java when the Java method is invoked on an object with a managed override;
		/// it wraps the raw handles and forwards to the virtual C# method.
		/// </summary>
		[Obsolete]
		static void n_CmdResetReaderStatistics_Ljava_util_Set_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stats)
		{
			// DoNotTransfer borrows the incoming this reference; the Java caller keeps ownership,
			// so nothing is released in this callback.
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Presents the borrowed Java Set as an ICollection of statistics flags for the
			// override.
			global::System.Collections.Generic.ICollection<global::Com.Thingmagic.SerialReader.ReaderStatisticsFlag> stats = Android.Runtime.JavaSet<global::Com.Thingmagic.SerialReader.ReaderStatisticsFlag>.FromJniHandle (native_stats, JniHandleOwnership.DoNotTransfer)!;
			__this.CmdResetReaderStatistics (stats);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdResetReaderStatistics", "(Ljava/util/Set;)V", "GetCmdResetReaderStatistics_Ljava_util_Set_Handler")]
		public unsafe virtual void CmdResetReaderStatistics (global::System.Collections.Generic.ICollection<global::Com.Thingmagic.SerialReader.ReaderStatisticsFlag> stats)
		{
			// Turns the flag collection into a temporary Java Set whose local reference is owned
			// here and released in finally.
			IntPtr native_stats = Android.Runtime.JavaSet<global::Com.Thingmagic.SerialReader.ReaderStatisticsFlag>.ToLocalJniHandle (stats);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_stats);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdResetReaderStatistics.(Ljava/util/Set;)V", this, __args);
			} finally {
				// The release and KeepAlive run whether or not the Java call throws.
				JNIEnv.DeleteLocalRef (native_stats);
				GC.KeepAlive (stats);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetAntennaPortPowers; creates and caches a delegate over
		/// n_CmdSetAntennaPortPowers_arrayarrayI, taking one array handle and returning void.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetAntennaPortPowers_arrayarrayIHandler ()
		{
			if (cb_cmdSetAntennaPortPowers_arrayarrayI is null)
				cb_cmdSetAntennaPortPowers_arrayarrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdSetAntennaPortPowers_arrayarrayI);
			return cb_cmdSetAntennaPortPowers_arrayarrayI;
		}
	
		[Obsolete]
		static void n_CmdSetAntennaPortPowers_arrayarrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_list)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Copies the Java int[][] into a new managed jagged array, converting each inner
			// element as an int[].
			int[][] list = (int[][]) Android.Runtime.JNIEnv.GetArray (native_list, JniHandleOwnership.DoNotTransfer, typeof (int[]));
			__this.CmdSetAntennaPortPowers (list);
			// After the override runs, writes the managed contents back into the Java array so the
			// Java caller sees any edits the override made; skipped when the incoming array was
			// null.
			if (list != null)
				Android.Runtime.JNIEnv.CopyArray (list, native_list);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetAntennaPortPowers", "([[I)V", "GetCmdSetAntennaPortPowers_arrayarrayIHandler")]
		public unsafe virtual void CmdSetAntennaPortPowers (int[][] list)
		{
			// Creates a Java int[][] holding a copy of the managed jagged array; this copy is what
			// the Java method reads and may modify.
			IntPtr native_list = Android.Runtime.JNIEnv.NewArray (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetAntennaPortPowers.([[I)V", this, __args);
			} finally {
				// For a non-null array, CopyArray first brings Java's changes back into the
				// caller's array, then the temporary reference is freed. For example, if Java sets
				// list[0][1] from 30 to 25, the caller's list[0][1] is 25 after return.
				if (list != null) {
					Android.Runtime.JNIEnv.CopyArray (native_list, list);
					Android.Runtime.JNIEnv.DeleteLocalRef (native_list);
				}
				GC.KeepAlive (list);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetAntennaPortPowersAndSettlingTime, same array-in, void-out shape
		/// as the port powers handler.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetAntennaPortPowersAndSettlingTime_arrayarrayIHandler ()
		{
			if (cb_cmdSetAntennaPortPowersAndSettlingTime_arrayarrayI is null)
				cb_cmdSetAntennaPortPowersAndSettlingTime_arrayarrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdSetAntennaPortPowersAndSettlingTime_arrayarrayI);
			return cb_cmdSetAntennaPortPowersAndSettlingTime_arrayarrayI;
		}
	
		[Obsolete]
		static void n_CmdSetAntennaPortPowersAndSettlingTime_arrayarrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_list)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			int[][] list = (int[][]) Android.Runtime.JNIEnv.GetArray (native_list, JniHandleOwnership.DoNotTransfer, typeof (int[]));
			__this.CmdSetAntennaPortPowersAndSettlingTime (list);
			if (list != null)
				Android.Runtime.JNIEnv.CopyArray (list, native_list);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetAntennaPortPowersAndSettlingTime", "([[I)V", "GetCmdSetAntennaPortPowersAndSettlingTime_arrayarrayIHandler")]
		public unsafe virtual void CmdSetAntennaPortPowersAndSettlingTime (int[][] list)
		{
			// The Java method receives a copy, not the managed array itself, which is why changes
			// must be copied back below.
			IntPtr native_list = Android.Runtime.JNIEnv.NewArray (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetAntennaPortPowersAndSettlingTime.([[I)V", this, __args);
			} finally {
				// Copy-back precedes deletion because the Java array must still be valid while its
				// contents are read.
				if (list != null) {
					Android.Runtime.JNIEnv.CopyArray (native_list, list);
					Android.Runtime.JNIEnv.DeleteLocalRef (native_list);
				}
				GC.KeepAlive (list);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetAntennaSearchList, caching a delegate over the jagged-array
		/// callback below.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetAntennaSearchList_arrayarrayIHandler ()
		{
			if (cb_cmdSetAntennaSearchList_arrayarrayI is null)
				cb_cmdSetAntennaSearchList_arrayarrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdSetAntennaSearchList_arrayarrayI);
			return cb_cmdSetAntennaSearchList_arrayarrayI;
		}
	
		[Obsolete]
		static void n_CmdSetAntennaSearchList_arrayarrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_list)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Converts the borrowed Java int[][] into a managed jagged array before the override
			// sees it.
			int[][] list = (int[][]) Android.Runtime.JNIEnv.GetArray (native_list, JniHandleOwnership.DoNotTransfer, typeof (int[]));
			__this.CmdSetAntennaSearchList (list);
			if (list != null)
				Android.Runtime.JNIEnv.CopyArray (list, native_list);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetAntennaSearchList", "([[I)V", "GetCmdSetAntennaSearchList_arrayarrayIHandler")]
		public unsafe virtual void CmdSetAntennaSearchList (int[][] list)
		{
			// Copies the search list into a new Java int[][] passed as the single argument.
			IntPtr native_list = Android.Runtime.JNIEnv.NewArray (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetAntennaSearchList.([[I)V", this, __args);
			} finally {
				// Reads Java-side edits back into the caller's search list and frees the temporary
				// array, only when a managed array was given.
				if (list != null) {
					Android.Runtime.JNIEnv.CopyArray (native_list, list);
					Android.Runtime.JNIEnv.DeleteLocalRef (native_list);
				}
				GC.KeepAlive (list);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetBaudRate; the delegate's parameter list carries one int after
		/// the environment and this pointer.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetBaudRate_IHandler ()
		{
			if (cb_cmdSetBaudRate_I is null)
				cb_cmdSetBaudRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_CmdSetBaudRate_I);
			return cb_cmdSetBaudRate_I;
		}
	
		[Obsolete]
		static void n_CmdSetBaudRate_I (IntPtr jnienv, IntPtr native__this, int rate)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The int arrives as a plain value, so no conversion or cleanup is needed before
			// calling the override.
			__this.CmdSetBaudRate (rate);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetBaudRate", "(I)V", "GetCmdSetBaudRate_IHandler")]
		public unsafe virtual void CmdSetBaudRate (int rate)
		{
			// A primitive argument creates no reference, so this method has no try/finally and
			// nothing to release.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (rate);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetBaudRate.(I)V", this, __args);
		}

		/// <summary>
		/// Handler getter for cmdSetFrequencyHopTable, a one-dimensional int[] argument.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetFrequencyHopTable_arrayIHandler ()
		{
			if (cb_cmdSetFrequencyHopTable_arrayI is null)
				cb_cmdSetFrequencyHopTable_arrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdSetFrequencyHopTable_arrayI);
			return cb_cmdSetFrequencyHopTable_arrayI;
		}
	
		[Obsolete]
		static void n_CmdSetFrequencyHopTable_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_table)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// typeof(int) as element type yields a flat managed int[] copy of the Java table.
			int[] table = (int[]) Android.Runtime.JNIEnv.GetArray (native_table, JniHandleOwnership.DoNotTransfer, typeof (int));
			__this.CmdSetFrequencyHopTable (table);
			// Pushes any changes the override made back into the Java table.
			if (table != null)
				Android.Runtime.JNIEnv.CopyArray (table, native_table);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetFrequencyHopTable", "([I)V", "GetCmdSetFrequencyHopTable_arrayIHandler")]
		public unsafe virtual void CmdSetFrequencyHopTable (int[] table)
		{
			// Creates a Java int[] copy of the hop table for the call.
			IntPtr native_table = Android.Runtime.JNIEnv.NewArray (table);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_table);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetFrequencyHopTable.([I)V", this, __args);
			} finally {
				// Copies Java's edits to the table back into the caller's array before freeing the
				// temporary Java array.
				if (table != null) {
					Android.Runtime.JNIEnv.CopyArray (native_table, table);
					Android.Runtime.JNIEnv.DeleteLocalRef (native_table);
				}
				GC.KeepAlive (table);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetFrequencyHopTime, taking one int.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetFrequencyHopTime_IHandler ()
		{
			if (cb_cmdSetFrequencyHopTime_I is null)
				cb_cmdSetFrequencyHopTime_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_CmdSetFrequencyHopTime_I);
			return cb_cmdSetFrequencyHopTime_I;
		}
	
		[Obsolete]
		static void n_CmdSetFrequencyHopTime_I (IntPtr jnienv, IntPtr native__this, int hopTime)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CmdSetFrequencyHopTime (hopTime);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetFrequencyHopTime", "(I)V", "GetCmdSetFrequencyHopTime_IHandler")]
		public unsafe virtual void CmdSetFrequencyHopTime (int hopTime)
		{
			// hopTime is passed to Java unchanged; any range check is left to the Java method.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (hopTime);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetFrequencyHopTime.(I)V", this, __args);
		}

		/// <summary>
		/// Handler getter for cmdSetGPIO; its delegate carries an int and a bool.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetGPIO_IZHandler ()
		{
			if (cb_cmdSetGPIO_IZ is null)
				cb_cmdSetGPIO_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_V) n_CmdSetGPIO_IZ);
			return cb_cmdSetGPIO_IZ;
		}
	
		[Obsolete]
		static void n_CmdSetGPIO_IZ (IntPtr jnienv, IntPtr native__this, int gpio, bool high)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The JNI boolean already arrives as a C# bool, so both values pass straight through.
			__this.CmdSetGPIO (gpio, high);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetGPIO", "(IZ)V", "GetCmdSetGPIO_IZHandler")]
		public unsafe virtual void CmdSetGPIO (int gpio, bool high)
		{
			// The pin number goes first and the level second, matching the (IZ) order in the
			// signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (gpio);
			__args [1] = new JniArgumentValue (high);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetGPIO.(IZ)V", this, __args);
		}

		/// <summary>
		/// Handler getter for cmdSetGPIODirection, same int and bool shape as cmdSetGPIO.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetGPIODirection_IZHandler ()
		{
			if (cb_cmdSetGPIODirection_IZ is null)
				cb_cmdSetGPIODirection_IZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZ_V) n_CmdSetGPIODirection_IZ);
			return cb_cmdSetGPIODirection_IZ;
		}
	
		[Obsolete]
		static void n_CmdSetGPIODirection_IZ (IntPtr jnienv, IntPtr native__this, int pin, bool @out)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// @out is the parameter named out, escaped because out is a C# keyword.
			__this.CmdSetGPIODirection (pin, @out);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetGPIODirection", "(IZ)V", "GetCmdSetGPIODirection_IZHandler")]
		public unsafe virtual void CmdSetGPIODirection (int pin, bool @out)
		{
			// The pin goes in slot 0 and the direction flag in slot 1, following the (IZ)
			// signature.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (pin);
			__args [1] = new JniArgumentValue (@out);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetGPIODirection.(IZ)V", this, __args);
		}

		/// <summary>
		/// Handler getter for cmdSetPowerMode, whose callback takes one object handle for the mode.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetPowerMode_Lcom_thingmagic_SerialReader_PowerMode_Handler ()
		{
			if (cb_cmdSetPowerMode_Lcom_thingmagic_SerialReader_PowerMode_ is null)
				cb_cmdSetPowerMode_Lcom_thingmagic_SerialReader_PowerMode_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdSetPowerMode_Lcom_thingmagic_SerialReader_PowerMode_);
			return cb_cmdSetPowerMode_Lcom_thingmagic_SerialReader_PowerMode_;
		}
	
		[Obsolete]
		static void n_CmdSetPowerMode_Lcom_thingmagic_SerialReader_PowerMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mode)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the borrowed handle as the Java-backed PowerMode type before calling the
			// override.
			global::Com.Thingmagic.SerialReader.PowerMode mode = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.PowerMode> (native_mode, JniHandleOwnership.DoNotTransfer)!;
			__this.CmdSetPowerMode (mode);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetPowerMode", "(Lcom/thingmagic/SerialReader$PowerMode;)V", "GetCmdSetPowerMode_Lcom_thingmagic_SerialReader_PowerMode_Handler")]
		public unsafe virtual void CmdSetPowerMode (global::Com.Thingmagic.SerialReader.PowerMode mode)
		{
			// No temporary reference is created here; the try/finally exists only so KeepAlive
			// runs after the call.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null mode is sent as a Java null; otherwise the wrapper's own handle is
				// passed.
				__args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetPowerMode.(Lcom/thingmagic/SerialReader$PowerMode;)V", this, __args);
			} finally {
				GC.KeepAlive (mode);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetProtocol, taking one TagProtocol handle.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetProtocol_Lcom_thingmagic_TagProtocol_Handler ()
		{
			if (cb_cmdSetProtocol_Lcom_thingmagic_TagProtocol_ is null)
				cb_cmdSetProtocol_Lcom_thingmagic_TagProtocol_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdSetProtocol_Lcom_thingmagic_TagProtocol_);
			return cb_cmdSetProtocol_Lcom_thingmagic_TagProtocol_;
		}
	
		[Obsolete]
		static void n_CmdSetProtocol_Lcom_thingmagic_TagProtocol_ (IntPtr jnienv, IntPtr native__this, IntPtr native_protocol)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The protocol is wrapped from a borrowed handle, so the callback releases nothing.
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer)!;
			__this.CmdSetProtocol (protocol);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetProtocol", "(Lcom/thingmagic/TagProtocol;)V", "GetCmdSetProtocol_Lcom_thingmagic_TagProtocol_Handler")]
		public unsafe virtual void CmdSetProtocol (global::Com.Thingmagic.TagProtocol protocol)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null maps to IntPtr.Zero; a non-null protocol passes its existing handle.
				__args [0] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetProtocol.(Lcom/thingmagic/TagProtocol;)V", this, __args);
			} finally {
				GC.KeepAlive (protocol);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetProtocolConfiguration; the delegate takes three object handles
		/// after the environment and this pointer.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Ljava_lang_Object_Handler ()
		{
			if (cb_cmdSetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Ljava_lang_Object_ is null)
				cb_cmdSetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_CmdSetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Ljava_lang_Object_);
			return cb_cmdSetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Ljava_lang_Object_;
		}
	
		[Obsolete]
		static void n_CmdSetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_protocol, IntPtr native_key, IntPtr native_value)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer)!;
			// The key is wrapped as the IProtocolConfiguration interface type over the borrowed
			// handle.
			global::Com.Thingmagic.SerialReader.IProtocolConfiguration key = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.IProtocolConfiguration> (native_key, JniHandleOwnership.DoNotTransfer)!;
			// The value is wrapped as a plain Java object; its actual type is left for the
			// override to interpret.
			global::Java.Lang.Object value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer)!;
			__this.CmdSetProtocolConfiguration (protocol, key, value);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetProtocolConfiguration", "(Lcom/thingmagic/TagProtocol;Lcom/thingmagic/SerialReader$ProtocolConfiguration;Ljava/lang/Object;)V", "GetCmdSetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Ljava_lang_Object_Handler")]
		public unsafe virtual void CmdSetProtocolConfiguration (global::Com.Thingmagic.TagProtocol protocol, global::Com.Thingmagic.SerialReader.IProtocolConfiguration key, global::Java.Lang.Object value)
		{
			// Three object arguments, none needing release, so finally only keeps them alive.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				__args [1] = new JniArgumentValue ((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object) key).Handle);
				// Each of the three arguments maps null to a Java null independently, so any
				// combination of nulls reaches Java as given.
				__args [2] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetProtocolConfiguration.(Lcom/thingmagic/TagProtocol;Lcom/thingmagic/SerialReader$ProtocolConfiguration;Ljava/lang/Object;)V", this, __args);
			} finally {
				GC.KeepAlive (protocol);
				GC.KeepAlive (key);
				GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetProtocolLicenseKey; unlike the others here, its delegate
		/// returns an object handle, and it carries no Obsolete marker.
		/// </summary>
		static Delegate GetCmdSetProtocolLicenseKey_arrayBHandler ()
		{
			if (cb_cmdSetProtocolLicenseKey_arrayB is null)
				cb_cmdSetProtocolLicenseKey_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CmdSetProtocolLicenseKey_arrayB);
			return cb_cmdSetProtocolLicenseKey_arrayB;
		}
	
		/// <summary>
		/// This callback must hand a result back to Java, so it returns a native handle instead of
		/// void.
		/// </summary>
		static IntPtr n_CmdSetProtocolLicenseKey_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[] key = (byte[]) Android.Runtime.JNIEnv.GetArray (native_key, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The override runs inside this expression; its IList result is turned into a Java
			// List local reference that becomes the return value to Java.
			IntPtr __ret = Android.Runtime.JavaList.ToLocalJniHandle ( __this.CmdSetProtocolLicenseKey (key));
			// The key array is copied back after the override has run, so Java sees any bytes the
			// override changed.
			if (key != null)
				Android.Runtime.JNIEnv.CopyArray (key, native_key);
			return __ret;
		}

		/// <summary>
		/// Register maps this method to Java cmdSetProtocolLicenseKey taking byte[] and returning
		/// java.util.List; the list comes back as a non-generic IList.
		/// </summary>
		[Register ("cmdSetProtocolLicenseKey", "([B)Ljava/util/List;", "GetCmdSetProtocolLicenseKey_arrayBHandler")]
		public unsafe virtual global::System.Collections.IList CmdSetProtocolLicenseKey (byte[] key)
		{
			// Copies the key bytes into a new Java byte[] for the call.
			IntPtr native_key = Android.Runtime.JNIEnv.NewArray (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("cmdSetProtocolLicenseKey.([B)Ljava/util/List;", this, __args);
				// Wraps the returned Java List, taking ownership of its local reference through
				// TransferLocalRef.
				return global::Android.Runtime.JavaList.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The key is copied back from Java before its temporary array is freed, so any
				// change Java made to the bytes reaches the caller.
				if (key != null) {
					Android.Runtime.JNIEnv.CopyArray (native_key, key);
					Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				}
				GC.KeepAlive (key);
			}
		}

		/// <summary>
		/// Handler getter for cmdSetReadTxPower, taking one int.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetReadTxPower_IHandler ()
		{
			if (cb_cmdSetReadTxPower_I is null)
				cb_cmdSetReadTxPower_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_CmdSetReadTxPower_I);
			return cb_cmdSetReadTxPower_I;
		}
	
		[Obsolete]
		static void n_CmdSetReadTxPower_I (IntPtr jnienv, IntPtr native__this, int centidbm)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// centidbm is forwarded unchanged to the override.
			__this.CmdSetReadTxPower (centidbm);
		}

		[System.ObsoleteAttribute("deprecated")]
		[Register ("cmdSetReadTxPower", "(I)V", "GetCmdSetReadTxPower_IHandler")]
		public unsafe virtual void CmdSetReadTxPower (int centidbm)
		{
			// The value is passed to Java as given, without any scaling or range check in this
			// method.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (centidbm);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetReadTxPower.(I)V", this, __args);
		}

		/// <summary>
		/// Handler getter for cmdSetReaderConfiguration; its delegate takes two object handles, the
		/// key and the value.
		/// </summary>
		[Obsolete]
		static Delegate GetCmdSetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Ljava_lang_Object_Handler ()
		{
			if (cb_cmdSetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Ljava_lang_Object_ is null)
				cb_cmdSetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_CmdSetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Ljava_lang_Object_);
			return cb_cmdSetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Ljava_lang_Object_;
		}
	
		/// <summary>
		/// Forwards a Java cmdSetReaderConfiguration call to the managed virtual method after
		/// wrapping both borrowed handles.
		/// </summary>
		[Obsolete]
		static void n_CmdSetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_value)
		{
			global::Com.Thingmagic.SerialReader  __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader > (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.SerialReader.Configuration key = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (native_key, JniHandleOwnership.DoNotTransfer)!;
			// The value is a plain Java object, so the override must interpret it according to the
			// key.
			global::Java.Lang.Object value = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_value, JniHandleOwnership.DoNotTransfer)!;
			__this.CmdSetReaderConfiguration (key, value);
		}
	}
}
