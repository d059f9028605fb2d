using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {
	/// <summary>
	/// <para> the product interface to ThingMagic rfid readers via serial port </para>
	/// </summary>
	/// <java-name>
	/// com/thingmagic/SerialReader
	/// </java-name>
	public partial class SerialReader : global::Com.Thingmagic.Reader {
		/// <summary>
		/// <para> Gets the current frequency hop time. </para>
		/// </summary>
		/// <java-name>
		/// cmdGetFrequencyHopTime
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetFrequencyHopTime", "()I", "GetCmdGetFrequencyHopTimeHandler")]
		public virtual unsafe int CmdGetFrequencyHopTime ()
		{
			// The identifier must match the Java method name and signature exactly; the method
			// lookup fails at runtime if they differ.
			const string __id = "cmdGetFrequencyHopTime.()I";
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetGPIOHandler ()
		{
			// The delegate is created on first request and cached in a static field, so the native
			// callback keeps pointing at the same object and that object is not collected while
			// Java can still call it.
			if (cb_cmdGetGPIO == null)
				cb_cmdGetGPIO = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetGPIO);
			return cb_cmdGetGPIO;
		}

		[Obsolete]
		static IntPtr n_CmdGetGPIO (IntPtr jnienv, IntPtr native__this)
		{
			// Java still owns this reference, so the lookup must not take ownership; taking it
			// would release a handle that Java still holds.
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed array is copied into a new Java array and its local handle is returned
			// to Java, which then takes ownership of it.
			return JNIEnv.NewArray (__this.CmdGetGPIO ());
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Gets the current GPIO values. </para>
		/// </summary>
		/// <returns>
		/// <para> Output value of all the general purpose readers on the Reader, false is low and true is high. </para>
		/// </returns>
		/// <java-name>
		/// cmdGetGPIO
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetGPIO", "()[Z", "GetCmdGetGPIOHandler")]
		public virtual unsafe bool[] CmdGetGPIO ()
		{
			const string __id = "cmdGetGPIO.()[Z";
			try {
				// The argument buffer has no slots, and null is passed instead of it, because a
				// method with no arguments needs no argument buffer.
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned array is a local reference owned by this call, so ownership is
				// transferred and the reference is released after its contents are copied into a
				// new managed bool array. Later changes to the managed array do not reach the Java
				// array.
				return (bool[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (bool));
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetGPIODirection_IHandler ()
		{
			// The same one-time lazy creation applies here; if two threads race, at worst two
			// identical delegates are created, and only one is kept.
			if (cb_cmdGetGPIODirection_I == null)
				cb_cmdGetGPIODirection_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_Z) n_CmdGetGPIODirection_I);
			return cb_cmdGetGPIODirection_I;
		}

		[Obsolete]
		static bool n_CmdGetGPIODirection_I (IntPtr jnienv, IntPtr native__this, int pin)
		{
			// Ownership of the incoming handle stays with Java. Only the managed wrapper for this
			// reader is looked up or created here.
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CmdGetGPIODirection (pin);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Gets the GPIO pin settings. </para>
		/// </summary>
		/// <returns>
		/// <para> A boolean value, true for output false for input </para>
		/// </returns>
		/// <java-name>
		/// cmdGetGPIODirection
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetGPIODirection", "(I)Z", "GetCmdGetGPIODirection_IHandler")]
		public virtual unsafe bool CmdGetGPIODirection (int pin)
		{
			const string __id = "cmdGetGPIODirection.(I)Z";
			try {
				// The argument buffer is allocated on the stack and is valid only inside this
				// method, which is enough because the call is synchronous.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The pin number is passed as a Java int. Whether it is in range is checked on the
				// Java side, not here.
				__args [0] = new JniArgumentValue (pin);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetHardwareVersion_IIHandler ()
		{
			if (cb_cmdGetHardwareVersion_II == null)
				cb_cmdGetHardwareVersion_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_CmdGetHardwareVersion_II);
			return cb_cmdGetHardwareVersion_II;
		}

		[Obsolete]
		static IntPtr n_CmdGetHardwareVersion_II (IntPtr jnienv, IntPtr native__this, int option, int flags)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is copied into a new Java byte array before it is returned, so
			// Java never sees the managed buffer.
			return JNIEnv.NewArray (__this.CmdGetHardwareVersion (option, flags));
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> to return the Hardware model number, Hardware revision and Hardware node of the specified antenna </para>
		/// </summary>
		/// <returns>
		/// <para> byte array containing Hardware version </para>
		/// </returns>
		/// <java-name>
		/// cmdGetHardwareVersion
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetHardwareVersion", "(II)[B", "GetCmdGetHardwareVersion_IIHandler")]
		public virtual unsafe byte[] CmdGetHardwareVersion (int option, int flags)
		{
			const string __id = "cmdGetHardwareVersion.(II)[B";
			try {
				// Argument order must follow the Java signature: the option first, then the flags.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (option);
				__args [1] = new JniArgumentValue (flags);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the Java byte array into a managed array and frees the local reference.
				// If the call returns null, the result is expected to be null rather than an empty
				// array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetPowerModeHandler ()
		{
			if (cb_cmdGetPowerMode == null)
				cb_cmdGetPowerMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetPowerMode);
			return cb_cmdGetPowerMode;
		}

		[Obsolete]
		static IntPtr n_CmdGetPowerMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference to the Java peer of the result. A null result becomes
			// a zero handle, which Java reads as null.
			return JNIEnv.ToLocalJniHandle (__this.CmdGetPowerMode ());
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Gets the reader's power mode. </para>
		/// </summary>
		/// <returns>
		/// <para> PowerMode to which reader has been set. </para>
		/// </returns>
		/// <java-name>
		/// cmdGetPowerMode
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetPowerMode", "()Lcom/thingmagic/SerialReader$PowerMode;", "GetCmdGetPowerModeHandler")]
		public virtual unsafe global::Com.Thingmagic.SerialReader.PowerMode CmdGetPowerMode ()
		{
			const string __id = "cmdGetPowerMode.()Lcom/thingmagic/SerialReader$PowerMode;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Takes ownership of the returned local reference. An existing managed wrapper for
				// the same Java object may be reused, so callers should not assume a new instance
				// each time.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.PowerMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetProtocolHandler ()
		{
			if (cb_cmdGetProtocol == null)
				cb_cmdGetProtocol = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetProtocol);
			return cb_cmdGetProtocol;
		}

		[Obsolete]
		static IntPtr n_CmdGetProtocol (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CmdGetProtocol ());
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Gets the protocol of the tags the reader is currently searching for. See #cmdSetProtocol(TagProtocol). </para>
		/// </summary>
		/// <returns>
		/// <para> the protocol being searched for, null if not searching 
		 ///         </para>
		/// </returns>
		/// <java-name>
		/// cmdGetProtocol
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetProtocol", "()Lcom/thingmagic/TagProtocol;", "GetCmdGetProtocolHandler")]
		public virtual unsafe global::Com.Thingmagic.TagProtocol CmdGetProtocol ()
		{
			const string __id = "cmdGetProtocol.()Lcom/thingmagic/TagProtocol;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A null result means the reader is not searching, and it comes back as a null
				// wrapper. Callers must check for null before using the protocol.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Handler ()
		{
			// The delegate is cached once per type. Its signature must match the two object
			// arguments and the object return declared in the registered Java signature.
			if (cb_cmdGetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_ == null)
				cb_cmdGetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_CmdGetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_);
			return cb_cmdGetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_;
		}

		[Obsolete]
		static IntPtr n_CmdGetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_protocol, IntPtr native_key)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Arguments from Java are wrapped without taking ownership, because the caller's local
			// references stay valid only until this callback returns.
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer);
			// The key is looked up through the interface type, so any Java implementation of the
			// configuration interface can be passed in.
			global::Com.Thingmagic.SerialReader.IProtocolConfiguration key = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.IProtocolConfiguration> (native_key, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CmdGetProtocolConfiguration (protocol, key));
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Get the current value of the specified protocol parameter. </para>
		/// </summary>
		/// <returns>
		/// <para> the current value of the specified protocol parameter.
		 /// A parameter that has not been set is indicated by null or 0, depending on
		 /// the data type. See #ProtocolConfiguration for further
		 ///  information.</para>
		/// </returns>
		/// <java-name>
		/// cmdGetProtocolConfiguration
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetProtocolConfiguration", "(Lcom/thingmagic/TagProtocol;Lcom/thingmagic/SerialReader$ProtocolConfiguration;)Ljava/lang/Object;", "GetCmdGetProtocolConfiguration_Lcom_thingmagic_TagProtocol_Lcom_thingmagic_SerialReader_ProtocolConfiguration_Handler")]
		public virtual unsafe global::Java.Lang.Object CmdGetProtocolConfiguration (global::Com.Thingmagic.TagProtocol protocol, global::Com.Thingmagic.SerialReader.IProtocolConfiguration key)
		{
			const string __id = "cmdGetProtocolConfiguration.(Lcom/thingmagic/TagProtocol;Lcom/thingmagic/SerialReader$ProtocolConfiguration;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null protocol is sent as a zero handle, which Java receives as null; the cast
				// selects the handle of the Java peer.
				__args [0] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				__args [1] = new JniArgumentValue ((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object) key).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result is typed only as a Java object. Its actual type depends on the key,
				// and an unset parameter comes back as null or zero depending on that type.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the wrapper objects reachable until the call returns. Without this, the
				// collector could finalize them once their handles have been read, and Java could
				// receive references that have already been released.
				global::System.GC.KeepAlive (protocol);
				global::System.GC.KeepAlive (key);
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetReadTxPowerHandler ()
		{
			if (cb_cmdGetReadTxPower == null)
				cb_cmdGetReadTxPower = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_CmdGetReadTxPower);
			return cb_cmdGetReadTxPower;
		}

		[Obsolete]
		static int n_CmdGetReadTxPower (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CmdGetReadTxPower ();
		}
#pragma warning restore 0169

		/// <summary>
		/// <para>Gets the current read RF power level. </para>
		/// </summary>
		/// <returns>
		/// <para> Power level of the antenna port. </para>
		/// </returns>
		/// <java-name>
		/// cmdGetReadTxPower
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetReadTxPower", "()I", "GetCmdGetReadTxPowerHandler")]
		public virtual unsafe int CmdGetReadTxPower ()
		{
			const string __id = "cmdGetReadTxPower.()I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetReadTxPowerWithLimitsHandler ()
		{
			if (cb_cmdGetReadTxPowerWithLimits == null)
				cb_cmdGetReadTxPowerWithLimits = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetReadTxPowerWithLimits);
			return cb_cmdGetReadTxPowerWithLimits;
		}

		[Obsolete]
		static IntPtr n_CmdGetReadTxPowerWithLimits (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CmdGetReadTxPowerWithLimits ());
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Gets the current read TX power and max power and min power for the module. All values are expressed in
		/// dBm * 10.
		/// </para>
		/// 
		/// <para></para>
		/// </summary>
		/// <returns>
		/// <para>
		/// the current read TX power as the first element in the array. The max power as the second element in the
		///        array and min power as the third element in the array
		///  </para>
		/// </returns>
		/// <java-name>
		/// cmdGetReadTxPowerWithLimits
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetReadTxPowerWithLimits", "()[I", "GetCmdGetReadTxPowerWithLimitsHandler")]
		public virtual unsafe int[] CmdGetReadTxPowerWithLimits ()
		{
			const string __id = "cmdGetReadTxPowerWithLimits.()[I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Array layout is fixed by the Java method: the first element is the current read
				// power, the second is the maximum and the third is the minimum, all in tenths of
				// a dBm. For example, 3000 means 30.0 dBm.
				return (int[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Handler ()
		{
			if (cb_cmdGetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_ == null)
				cb_cmdGetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CmdGetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_);
			return cb_cmdGetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_;
		}

		[Obsolete]
		static IntPtr n_CmdGetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SerialReader.Configuration key = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (native_key, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CmdGetReaderConfiguration (key));
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Retrieves a reader configuration value. </para>
		/// </summary>
		/// <returns>
		/// <para> A #Boolean for KEY::POWERMODE KEY::GPIODIRECTION, Integer for
		 /// KEY::FREQUENCYHOPTIME, PowerMode for KEY::CURPOWERMODE, boolean[] for KEY::GPIOVALUE }.
		 /// Other keys have deprecated behavior.</para>
		/// </returns>
		/// <java-name>
		/// cmdGetReaderConfiguration
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetReaderConfiguration", "(Lcom/thingmagic/SerialReader$Configuration;)Ljava/lang/Object;", "GetCmdGetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Handler")]
		public virtual unsafe global::Java.Lang.Object CmdGetReaderConfiguration (global::Com.Thingmagic.SerialReader.Configuration key)
		{
			const string __id = "cmdGetReaderConfiguration.(Lcom/thingmagic/SerialReader$Configuration;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object) key).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The caller must cast the result to the type the key implies: Boolean, Integer,
				// PowerMode or a boolean array. Any other key has deprecated behavior.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The key is kept reachable until Java has finished with its handle; a null key
				// was sent as a zero handle and needs no protection.
				global::System.GC.KeepAlive (key);
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetReaderStatistics_Ljava_util_Set_Handler ()
		{
			if (cb_cmdGetReaderStatistics_Ljava_util_Set_ == null)
				cb_cmdGetReaderStatistics_Ljava_util_Set_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CmdGetReaderStatistics_Ljava_util_Set_);
			return cb_cmdGetReaderStatistics_Ljava_util_Set_;
		}

		[Obsolete]
		static IntPtr n_CmdGetReaderStatistics_Ljava_util_Set_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stats)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming set is wrapped as a managed collection view without copying or taking
			// ownership, so the view is only valid for the duration of this callback.
			global::System.Collections.Generic.ICollection<global::Com.Thingmagic.SerialReader.ReaderStatisticsFlag> stats = global::Android.Runtime.JavaSet<global::Com.Thingmagic.SerialReader.ReaderStatisticsFlag>.FromJniHandle (native_stats, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CmdGetReaderStatistics (stats));
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Retrieves the statistics from reader. </para>
		/// </summary>
		/// <returns>
		/// <para> Whether or not the #Reader::STATISTICS_PROTOCOL, #Reader::STATISTICS_TEMPERATURE,
		 ///         #Reader::STATISTICS_RFONTIME, or #Reader::STATISTICS_NOISEFLOOR contain values. Some values may
		 ///         be deprecated by the reader being accessed.
		 /// </para>
		/// </returns>
		/// <java-name>
		/// cmdGetReaderStatistics
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetReaderStatistics", "(Ljava/util/Set;)Lcom/thingmagic/SerialReader$ReaderStatistics;", "GetCmdGetReaderStatistics_Ljava_util_Set_Handler")]
		public virtual unsafe global::Com.Thingmagic.SerialReader.ReaderStatistics CmdGetReaderStatistics (global::System.Collections.Generic.ICollection<global::Com.Thingmagic.SerialReader.ReaderStatisticsFlag> stats)
		{
			const string __id = "cmdGetReaderStatistics.(Ljava/util/Set;)Lcom/thingmagic/SerialReader$ReaderStatistics;";
			// The managed collection is converted to a Java set before the try block, so the
			// finally block always has a handle to release. A null collection gives a zero handle,
			// which is passed to Java as null.
			var native_stats = global::Android.Runtime.JavaSet<global::Com.Thingmagic.SerialReader.ReaderStatisticsFlag>.ToLocalJniHandle (stats);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The handle created above is passed as the only argument; the collection itself
				// is not read again during the call.
				__args [0] = new JniArgumentValue (native_stats);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.ReaderStatistics> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The set handle built before the call is a local reference this method created
				// itself, so it is deleted here whether the call returns or throws; otherwise each
				// call would leave one more local reference in the JNI local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_stats);
				// Keeps the managed collection reachable until the Java call has returned, so it
				// cannot be collected while the set built from it is still in use.
				global::System.GC.KeepAlive (stats);
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetRegionHandler ()
		{
			if (cb_cmdGetRegion == null)
				cb_cmdGetRegion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdGetRegion);
			return cb_cmdGetRegion;
		}

		[Obsolete]
		static IntPtr n_CmdGetRegion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CmdGetRegion ());
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Gets the reader's geographic regional settings. </para>
		/// </summary>
		/// <returns>
		/// <para> The #Reader::Region to which the reader has been set. </para>
		/// </returns>
		/// <java-name>
		/// cmdGetRegion
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetRegion", "()Lcom/thingmagic/Reader$Region;", "GetCmdGetRegionHandler")]
		public virtual unsafe global::Com.Thingmagic.Reader.Region CmdGetRegion ()
		{
			const string __id = "cmdGetRegion.()Lcom/thingmagic/Reader$Region;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Reader.Region> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetRegionConfiguration_Lcom_thingmagic_SerialReader_RegionConfiguration_Handler ()
		{
			if (cb_cmdGetRegionConfiguration_Lcom_thingmagic_SerialReader_RegionConfiguration_ == null)
				cb_cmdGetRegionConfiguration_Lcom_thingmagic_SerialReader_RegionConfiguration_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CmdGetRegionConfiguration_Lcom_thingmagic_SerialReader_RegionConfiguration_);
			return cb_cmdGetRegionConfiguration_Lcom_thingmagic_SerialReader_RegionConfiguration_;
		}

		[Obsolete]
		static IntPtr n_CmdGetRegionConfiguration_Lcom_thingmagic_SerialReader_RegionConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.SerialReader.RegionConfiguration key = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.RegionConfiguration> (native_key, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CmdGetRegionConfiguration (key));
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Retrieves a Region configuration value. </para>
		/// </summary>
		/// <returns>
		/// <para> A String for KEY::REGIONHOPTABLE,
		 /// KEY::REGIONLBT or Integer for KEY::REGIONUPPERLIMIT, KEY::REGIONLOWERLIMIT, KEY::REGIONLBTMODE ;
		 /// boolean for KEY::REGIONONOFFMODE, Integer for KEY::REQUIREDREGION.
		 /// Other keys have unspecified behavior.
		 /// </para>
		/// </returns>
		/// <java-name>
		/// cmdGetRegionConfiguration
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetRegionConfiguration", "(Lcom/thingmagic/SerialReader$RegionConfiguration;)Ljava/lang/Object;", "GetCmdGetRegionConfiguration_Lcom_thingmagic_SerialReader_RegionConfiguration_Handler")]
		public virtual unsafe global::Java.Lang.Object CmdGetRegionConfiguration (global::Com.Thingmagic.SerialReader.RegionConfiguration key)
		{
			const string __id = "cmdGetRegionConfiguration.(Lcom/thingmagic/SerialReader$RegionConfiguration;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object) key).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The result type depends on the key: a String for the hop table and
				// listen-before-talk keys, an Integer for the limit and mode keys, and a Boolean
				// for the on/off mode key.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The key is held alive across the call for the same reason as the other
				// configuration getters: only its raw handle was passed to Java.
				global::System.GC.KeepAlive (key);
			}
		}

#pragma warning disable 0169

		/// <summary>
		/// The sector-size method is not marked obsolete, unlike most members here, so its handler
		/// and callback have no obsolete attribute either.
		/// </summary>
		static Delegate GetCmdGetSectorSize_IHandler ()
		{
			if (cb_cmdGetSectorSize_I == null)
				cb_cmdGetSectorSize_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_CmdGetSectorSize_I);
			return cb_cmdGetSectorSize_I;
		}

		static int n_CmdGetSectorSize_I (IntPtr jnienv, IntPtr native__this, int sector)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CmdGetSectorSize (sector);
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Gets number of tag memory addresses in the sector. </para>
		/// </summary>
		/// <returns>
		/// <para>Number of tag memory addresses in the sector. </para>
		/// </returns>
		/// <java-name>
		/// cmdGetSectorSize
		/// </java-name>
		[global::Android.Runtime.Register ("cmdGetSectorSize", "(I)I", "GetCmdGetSectorSize_IHandler")]
		public virtual unsafe int CmdGetSectorSize (int sector)
		{
			const string __id = "cmdGetSectorSize.(I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Sector numbers are passed through unchecked. The result is the number of tag
				// memory addresses in that sector.
				__args [0] = new JniArgumentValue (sector);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
			}
		}

#pragma warning disable 0169

		/// <summary>
		/// The serial number getter is not marked obsolete either, so its handler has no obsolete
		/// attribute. It uses the same lazy caching as the other handlers.
		/// </summary>
		static Delegate GetCmdGetSerialNumber_IIHandler ()
		{
			if (cb_cmdGetSerialNumber_II == null)
				cb_cmdGetSerialNumber_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_CmdGetSerialNumber_II);
			return cb_cmdGetSerialNumber_II;
		}

		static IntPtr n_CmdGetSerialNumber_II (IntPtr jnienv, IntPtr native__this, int option, int flags)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A new Java string is created from the managed result; a null result gives a null
			// handle.
			return JNIEnv.NewString (__this.CmdGetSerialNumber (option, flags));
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> to return a serial number of the reader. Modules return the 8-byte IC unique ID. </para>
		/// </summary>
		/// <returns>
		/// <para>serial number of the reader as a printable string.</para>
		/// </returns>
		/// <java-name>
		/// cmdGetSerialNumber
		/// </java-name>
		[global::Android.Runtime.Register ("cmdGetSerialNumber", "(II)Ljava/lang/String;", "GetCmdGetSerialNumber_IIHandler")]
		public virtual unsafe string CmdGetSerialNumber (int option, int flags)
		{
			const string __id = "cmdGetSerialNumber.(II)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (option);
				__args [1] = new JniArgumentValue (flags);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Converts the Java string and releases the local reference; a null Java string is
				// expected to come back as a null managed string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetTagBuffer_IZLcom_thingmagic_TagProtocol_Handler ()
		{
			if (cb_cmdGetTagBuffer_IZLcom_thingmagic_TagProtocol_ == null)
				cb_cmdGetTagBuffer_IZLcom_thingmagic_TagProtocol_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIZL_L) n_CmdGetTagBuffer_IZLcom_thingmagic_TagProtocol_);
			return cb_cmdGetTagBuffer_IZLcom_thingmagic_TagProtocol_;
		}

		[Obsolete]
		static IntPtr n_CmdGetTagBuffer_IZLcom_thingmagic_TagProtocol_ (IntPtr jnienv, IntPtr native__this, int count, bool epc496, IntPtr native_protocol)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer);
			// Each TagData element is copied into a new Java object array of the matching type,
			// which is returned to the Java caller.
			return JNIEnv.NewArray<global::Com.Thingmagic.TagData> (__this.CmdGetTagBuffer (count, epc496, protocol));
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Retrieves tags from the tag buffer starting at the first location. The Tag buffer will be cleared if it is read. </para>
		/// </summary>
		/// <returns>
		/// <para> Tag Read without metadata flags like TIME, RSSI, etc. </para>
		/// </returns>
		/// <java-name>
		/// cmdGetTagBuffer
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetTagBuffer", "(IZLcom/thingmagic/TagProtocol;)[Lcom/thingmagic/TagData;", "GetCmdGetTagBuffer_IZLcom_thingmagic_TagProtocol_Handler")]
		public virtual unsafe global::Com.Thingmagic.TagData[] CmdGetTagBuffer (int count, bool epc496, global::Com.Thingmagic.TagProtocol protocol)
		{
			const string __id = "cmdGetTagBuffer.(IZLcom/thingmagic/TagProtocol;)[Lcom/thingmagic/TagData;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The count is sent as is; the epc496 flag follows it as a Java boolean, and the
				// protocol comes last.
				__args [0] = new JniArgumentValue (count);
				__args [1] = new JniArgumentValue (epc496);
				__args [2] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Each element of the copied array is wrapped as TagData. The reader's tag buffer
				// is cleared once it has been read, so the data cannot be fetched a second time.
				return (global::Com.Thingmagic.TagData[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.TagData));
			} finally {
				// The protocol wrapper must outlive the call, because Java sees only the handle
				// taken from it. A null protocol is sent as a zero handle, which Java treats as
				// null.
				global::System.GC.KeepAlive (protocol);
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetTagBuffer_IIZLcom_thingmagic_TagProtocol_Handler ()
		{
			if (cb_cmdGetTagBuffer_IIZLcom_thingmagic_TagProtocol_ == null)
				cb_cmdGetTagBuffer_IIZLcom_thingmagic_TagProtocol_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIZL_L) n_CmdGetTagBuffer_IIZLcom_thingmagic_TagProtocol_);
			return cb_cmdGetTagBuffer_IIZLcom_thingmagic_TagProtocol_;
		}

		[Obsolete]
		static IntPtr n_CmdGetTagBuffer_IIZLcom_thingmagic_TagProtocol_ (IntPtr jnienv, IntPtr native__this, int start, int end, bool epc496, IntPtr native_protocol)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagProtocol protocol = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (native_protocol, JniHandleOwnership.DoNotTransfer);
			// Both range bounds and the protocol are forwarded unchanged; the Java caller's
			// protocol reference stays owned by the caller.
			return JNIEnv.NewArray<global::Com.Thingmagic.TagData> (__this.CmdGetTagBuffer (start, end, epc496, protocol));
		}
#pragma warning restore 0169

		/// <summary>
		/// <para> Retrieves tags from a region of the buffer starting at the first location, and ending after
		 /// the first location of an empty tag or when the end index is reached.
		 /// </para>
		/// 
		/// </summary>
		/// <returns>
		/// <para> ag Read without metadata flags like TIME, RSSI, etc.  </para>
		/// </returns>
		/// <java-name>
		/// cmdGetTagBuffer
		/// </java-name>
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("cmdGetTagBuffer", "(IIZLcom/thingmagic/TagProtocol;)[Lcom/thingmagic/TagData;", "GetCmdGetTagBuffer_IIZLcom_thingmagic_TagProtocol_Handler")]
		public virtual unsafe global::Com.Thingmagic.TagData[] CmdGetTagBuffer (int start, int end, bool epc496, global::Com.Thingmagic.TagProtocol protocol)
		{
			const string __id = "cmdGetTagBuffer.(IIZLcom/thingmagic/TagProtocol;)[Lcom/thingmagic/TagData;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (start);
				__args [1] = new JniArgumentValue (end);
				__args [2] = new JniArgumentValue (epc496);
				__args [3] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Reading stops at the first empty tag slot or when the end index is reached,
				// whichever comes first, so the array can be shorter than end minus start.
				return (global::Com.Thingmagic.TagData[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.TagData));
			} finally {
				// The protocol wrapper is held alive until the range read returns, as in the
				// count-based overload.
				global::System.GC.KeepAlive (protocol);
			}
		}

#pragma warning disable 0169

		[Obsolete]
		static Delegate GetCmdGetTagBuffer_Ljava_util_Set_ZLcom_thingmagic_TagProtocol_Handler ()
		{
			// The cached delegate for the set-based overload must match one object argument, one
			// boolean argument and one more object argument, and must return an object.
			if (cb_cmdGetTagBuffer_Ljava_util_Set_ZLcom_thingmagic_TagProtocol_ == null)
				cb_cmdGetTagBuffer_Ljava_util_Set_ZLcom_thingmagic_TagProtocol_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZL_L) n_CmdGetTagBuffer_Ljava_util_Set_ZLcom_thingmagic_TagProtocol_);
			return cb_cmdGetTagBuffer_Ljava_util_Set_ZLcom_thingmagic_TagProtocol_;
		}
#pragma warning restore 0169
	}
}
