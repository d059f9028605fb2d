/*
 * RfidServiceInterfaceStubInvoker puts a Java object of class IRfidServiceInterface$Stub behind
 * the abstract managed RfidServiceInterfaceStub. Every overridden property and method forwards its
 * call to that Java instance through JNI. Each member builds a constant __id from a method name
 * and its JNI signature, packs its arguments into a stack-allocated JniArgumentValue buffer, and
 * calls the matching InvokeAbstract*Method on the static _members, which resolves the method and
 * dispatches it virtually. Results come back as primitives, as .NET strings converted from Java
 * strings, or as local references that GetObject wraps in managed peers. Byte arrays are copied
 * into fresh Java arrays for the call and copied back afterwards, every local reference created
 * here is deleted in a finally block, and GC.KeepAlive keeps managed peer arguments reachable
 * until the call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Talvavel.Rfidbaseclass {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']"
	[global::Android.Runtime.Register ("com/talvavel/rfidbaseclass/IRfidServiceInterface$Stub", DoNotGenerateAcw=true)]
	internal class RfidServiceInterfaceStubInvoker : global::Com.Talvavel.Rfidbaseclass.RfidServiceInterfaceStub {

		/// <summary>
		/// Wraps an existing JNI reference to a Java instance. transfer tells the base constructor
		/// whether to take over and later release the caller's reference or to make its own copy.
		/// The class adds no fields, so this constructor is the whole of an instance's setup.
		/// </summary>
		public RfidServiceInterfaceStubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Holds one static peer-members object for all instances, bound to the JNI class name
		/// shown and to this managed type. It resolves the method named in each __id string on
		/// first use and caches the result, so later calls to the same member skip the lookup.
		/// Every member below goes through it, so the class name here must match the Java class
		/// that actually declares those methods.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/talvavel/rfidbaseclass/IRfidServiceInterface$Stub", typeof (RfidServiceInterfaceStubInvoker));

		/// <summary>
		/// Returns the shared _members instead of anything per instance. The two attributes only
		/// hide the property from debugger variable views and editor completion lists; they do not
		/// change how calls are made.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the managed peer type recorded in _members, which is
		/// typeof(RfidServiceInterfaceStubInvoker) as passed on the _members line. Type checks made
		/// against ThresholdType therefore see this invoker rather than the abstract base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getConnectionStatus' and count(parameter)=0]"
		public override unsafe bool ConnectionStatus {
			// In the signature "()Z", the empty parentheses mean no arguments and Z means a Java
			// boolean result. InvokeAbstractBooleanMethod turns that result into a bool. It
			// dispatches virtually on the Java object, so whichever Java subclass implements the
			// method runs. null is passed as the argument pointer because there are no arguments
			// to marshal.
			[Register ("GetConnectionStatus", "()Z", "GetGetConnectionStatusHandler")]
			get {
				const string __id = "GetConnectionStatus.()Z";
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getDeviceInfo' and count(parameter)=0]"
		public override unsafe global::Com.Talvavel.Rfid.DeviceInfo DeviceInfo {
			// "()Lcom/talvavel/rfid/DeviceInfo;" returns an object, so the call yields a JNI local
			// reference. GetObject wraps it in a DeviceInfo peer. TransferLocalRef hands that
			// local reference to GetObject to release, which is why no DeleteLocalRef appears
			// here. If Java returns null, the handle is zero and GetObject returns null instead of
			// throwing.
			[Register ("GetDeviceInfo", "()Lcom/talvavel/rfid/DeviceInfo;", "GetGetDeviceInfoHandler")]
			get {
				const string __id = "GetDeviceInfo.()Lcom/talvavel/rfid/DeviceInfo;";
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceInfo> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getDevicePowerSavingState' and count(parameter)=0]"
		public override unsafe int DevicePowerSavingState {
			// "()I" returns a Java int, which comes back unchanged as a C# int. This layer
			// attaches no meaning to the number and does no range checking, so every
			// interpretation belongs to the caller.
			[Register ("GetDevicePowerSavingState", "()I", "GetGetDevicePowerSavingStateHandler")]
			get {
				const string __id = "GetDevicePowerSavingState.()I";
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getLastError' and count(parameter)=0]"
		public override unsafe string LastError {
			// JNIEnv.GetString converts the returned java.lang.String into a .NET string. With
			// TransferLocalRef, it also releases the local reference once the characters are
			// copied. A Java null comes back as a C# null, not as an empty string, so callers
			// should check for null before using the text.
			[Register ("GetLastError", "()Ljava/lang/String;", "GetGetLastErrorHandler")]
			get {
				const string __id = "GetLastError.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getPowerMode' and count(parameter)=0]"
		public override unsafe global::Com.Talvavel.Rfid.PowerMode PowerMode {
			// Takes the same path as DeviceInfo: the object result is wrapped by GetObject, which
			// takes over the local reference. Nothing is cached in this class, so every read goes
			// to the Java side again. Two reads can therefore return different objects if the
			// service changed state in between.
			[Register ("GetPowerMode", "()Lcom/talvavel/rfid/PowerMode;", "GetGetPowerModeHandler")]
			get {
				const string __id = "GetPowerMode.()Lcom/talvavel/rfid/PowerMode;";
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.PowerMode> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getQValue' and count(parameter)=0]"
		public override unsafe global::Com.Talvavel.Rfid.QValue QValue {
			// Works like the other object getters. GetObject reuses a managed peer already
			// registered for the same Java object if there is one, and otherwise creates a new
			// QValue wrapper around the returned reference.
			[Register ("GetQValue", "()Lcom/talvavel/rfid/QValue;", "GetGetQValueHandler")]
			get {
				const string __id = "GetQValue.()Lcom/talvavel/rfid/QValue;";
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.QValue> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getRFIDMode' and count(parameter)=0]"
		public override unsafe global::Com.Talvavel.Rfid.RFIDMode RFIDMode {
			// Wraps the Java RFIDMode result with GetObject, and a null result becomes null.
			// SetRFIDMode further down sends a value the other way; the only link between the two
			// is the Java object, not any field here.
			[Register ("GetRFIDMode", "()Lcom/talvavel/rfid/RFIDMode;", "GetGetRFIDModeHandler")]
			get {
				const string __id = "GetRFIDMode.()Lcom/talvavel/rfid/RFIDMode;";
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.RFIDMode> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getRFIDSwitchStatus' and count(parameter)=0]"
		public override unsafe int RFIDSwitchStatus {
			// Returns the raw int from the Java method. The signature "()I" declares no
			// parameters, so no argument buffer is allocated.
			[Register ("GetRFIDSwitchStatus", "()I", "GetGetRFIDSwitchStatusHandler")]
			get {
				const string __id = "GetRFIDSwitchStatus.()I";
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getRFIDSwitchStatus_EX' and count(parameter)=0]"
		public override unsafe int RFIDSwitchStatus_EX {
			// This is a different Java method from RFIDSwitchStatus. Its __id differs by the _EX
			// suffix, so _members resolves and caches a separate method ID for it. Like the plain
			// variant, it returns the Java int unchanged.
			[Register ("GetRFIDSwitchStatus_EX", "()I", "GetGetRFIDSwitchStatus_EXHandler")]
			get {
				const string __id = "GetRFIDSwitchStatus_EX.()I";
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getRFLink' and count(parameter)=0]"
		public override unsafe global::Com.Talvavel.Rfid.RFLink RFLink {
			// The object result is wrapped as an RFLink peer that owns the returned local
			// reference. A null Java result gives null.
			[Register ("GetRFLink", "()Lcom/talvavel/rfid/RFLink;", "GetGetRFLinkHandler")]
			get {
				const string __id = "GetRFLink.()Lcom/talvavel/rfid/RFLink;";
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.RFLink> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getScanMode' and count(parameter)=0]"
		public override unsafe global::Com.Talvavel.Rfid.ScanMode ScanMode {
			// Returns the current ScanMode by calling Java each time, with GetObject handling both
			// the wrapping and the release of the local reference.
			[Register ("GetScanMode", "()Lcom/talvavel/rfid/ScanMode;", "GetGetScanModeHandler")]
			get {
				const string __id = "GetScanMode.()Lcom/talvavel/rfid/ScanMode;";
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.ScanMode> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getSelectedMemoryBank' and count(parameter)=0]"
		public override unsafe global::Com.Talvavel.Rfid.RFIDMemoryBank SelectedMemoryBank {
			// Reads the memory bank back from the Java object as an RFIDMemoryBank peer.
			// SelectMemoryBank sends one the other way; this class keeps no copy between the two
			// calls.
			[Register ("GetSelectedMemoryBank", "()Lcom/talvavel/rfid/RFIDMemoryBank;", "GetGetSelectedMemoryBankHandler")]
			get {
				const string __id = "GetSelectedMemoryBank.()Lcom/talvavel/rfid/RFIDMemoryBank;";
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.RFIDMemoryBank> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getServiceVersion' and count(parameter)=0]"
		public override unsafe string ServiceVersion {
			// Converted by JNIEnv.GetString exactly like LastError. The Java string's local
			// reference is released after conversion, and null stays null.
			[Register ("GetServiceVersion", "()Ljava/lang/String;", "GetGetServiceVersionHandler")]
			get {
				const string __id = "GetServiceVersion.()Ljava/lang/String;";
				return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getTxPower' and count(parameter)=0]"
		public override unsafe int TxPower {
			// Returns the Java int as is. SetTxPower passes an int the other way, and no
			// conversion or clamping happens in either direction on this side.
			[Register ("GetTxPower", "()I", "GetGetTxPowerHandler")]
			get {
				const string __id = "GetTxPower.()I";
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getWorkMode' and count(parameter)=0]"
		public override unsafe global::Com.Talvavel.Rfid.WorkMode WorkMode {
			// Wraps the WorkMode result with GetObject, which takes ownership of the local
			// reference, and yields null when Java returns null.
			[Register ("GetWorkMode", "()Lcom/talvavel/rfid/WorkMode;", "GetGetWorkModeHandler")]
			get {
				const string __id = "GetWorkMode.()Lcom/talvavel/rfid/WorkMode;";
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.WorkMode> (_members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='detectRfidReady' and count(parameter)=0]"
		[Register ("DetectRfidReady", "()Z", "GetDetectRfidReadyHandler")]
		public override unsafe bool DetectRfidReady ()
		{
			// A method rather than a property, but the call path matches ConnectionStatus: no
			// arguments, a Java boolean result, and virtual dispatch on the Java instance.
			const string __id = "DetectRfidReady.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='deviceTriggerStatus' and count(parameter)=0]"
		[Register ("DeviceTriggerStatus", "()I", "GetDeviceTriggerStatusHandler")]
		public override unsafe int DeviceTriggerStatus ()
		{
			// Takes no arguments and returns the Java int result directly. No try/finally is
			// needed because nothing is allocated that would have to be released.
			const string __id = "DeviceTriggerStatus.()I";
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='enableDeviceTrigger' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("EnableDeviceTrigger", "(Z)I", "GetEnableDeviceTrigger_ZHandler")]
		public override unsafe int EnableDeviceTrigger (bool p0)
		{
			// The one-slot buffer is stack-allocated and only has to live until the Java call
			// returns, which happens before this frame exits. JniArgumentValue(bool) stores the
			// value as a JNI boolean, matching the Z in "(Z)I". A value type needs neither a
			// KeepAlive nor a cleanup step.
			const string __id = "EnableDeviceTrigger.(Z)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='firmwareUpdate' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("FirmwareUpdate", "(Ljava/lang/String;)I", "GetFirmwareUpdate_Ljava_lang_String_Handler")]
		public override unsafe int FirmwareUpdate (string p0)
		{
			// JNIEnv.NewString makes a Java string local reference from p0; a null p0 gives a zero
			// handle, which Java receives as null. The try/finally deletes that reference even if
			// the Java call throws, so repeated calls do not pile up local references. No
			// KeepAlive is used because p0 is a plain .NET string, not a peer whose collection
			// could free a Java handle.
			const string __id = "FirmwareUpdate.(Ljava/lang/String;)I";
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getAllGen2' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.AllGen2Settings']]"
		[Register ("GetAllGen2", "(Lcom/talvavel/rfid/AllGen2Settings;)I", "GetGetAllGen2_Lcom_talvavel_rfid_AllGen2Settings_Handler")]
		public override unsafe int GetAllGen2 (global::Com.Talvavel.Rfid.AllGen2Settings p0)
		{
			// p0 is a Java peer passed straight to the JniArgumentValue overload that takes a
			// peer, which stores its current JNI reference; a null p0 becomes a Java null. The
			// Java method receives the same object, not a copy. Any fields it fills in are
			// therefore visible through p0 after the call, with no copy-back step, and the int
			// result is returned unchanged.
			const string __id = "GetAllGen2.(Lcom/talvavel/rfid/AllGen2Settings;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				// The argument buffer holds only a raw handle, not the managed object. Without
				// this call, p0 could be collected and its Java reference released while the Java
				// method is still using it. Putting it in finally keeps p0 reachable on both the
				// normal and the exception path.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getAllQValue' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.AllQValue']]"
		[Register ("GetAllQValue", "(Lcom/talvavel/rfid/AllQValue;)I", "GetGetAllQValue_Lcom_talvavel_rfid_AllQValue_Handler")]
		public override unsafe int GetAllQValue (global::Com.Talvavel.Rfid.AllQValue p0)
		{
			// Same pattern as GetAllGen2: the AllQValue peer is passed by reference, so results
			// written into it on the Java side show up on the caller's object. The int return
			// comes back unchanged.
			const string __id = "GetAllQValue.(Lcom/talvavel/rfid/AllQValue;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getAllRFLink' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.AllRFLink']]"
		[Register ("GetAllRFLink", "(Lcom/talvavel/rfid/AllRFLink;)I", "GetGetAllRFLink_Lcom_talvavel_rfid_AllRFLink_Handler")]
		public override unsafe int GetAllRFLink (global::Com.Talvavel.Rfid.AllRFLink p0)
		{
			// Passes the AllRFLink peer's own reference to Java and returns the int result.
			// KeepAlive in finally holds the peer until the call completes.
			const string __id = "GetAllRFLink.(Lcom/talvavel/rfid/AllRFLink;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getBatteryLifePercent' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.DeviceVoltageInfo']]"
		[Register ("GetBatteryLifePercent", "(Lcom/talvavel/rfid/DeviceVoltageInfo;)I", "GetGetBatteryLifePercent_Lcom_talvavel_rfid_DeviceVoltageInfo_Handler")]
		public override unsafe int GetBatteryLifePercent (global::Com.Talvavel.Rfid.DeviceVoltageInfo p0)
		{
			// The DeviceVoltageInfo argument travels as a reference to the caller's Java object.
			// Whatever the Java method stores in it stays on that object; only the int travels
			// back as the return value.
			const string __id = "GetBatteryLifePercent.(Lcom/talvavel/rfid/DeviceVoltageInfo;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getContinuousInventoryTime' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.ContinuousInventoryTime']]"
		[Register ("GetContinuousInventoryTime", "(Lcom/talvavel/rfid/ContinuousInventoryTime;)I", "GetGetContinuousInventoryTime_Lcom_talvavel_rfid_ContinuousInventoryTime_Handler")]
		public override unsafe int GetContinuousInventoryTime (global::Com.Talvavel.Rfid.ContinuousInventoryTime p0)
		{
			// Same single-peer pattern: the ContinuousInventoryTime object is passed by reference,
			// the int result is returned directly, and KeepAlive protects the argument for the
			// length of the call.
			const string __id = "GetContinuousInventoryTime.(Lcom/talvavel/rfid/ContinuousInventoryTime;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getDataOutputSettings' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RfidOutputConfiguration']]"
		[Register ("GetDataOutputSettings", "(Lcom/talvavel/rfid/RfidOutputConfiguration;)I", "GetGetDataOutputSettings_Lcom_talvavel_rfid_RfidOutputConfiguration_Handler")]
		public override unsafe int GetDataOutputSettings (global::Com.Talvavel.Rfid.RfidOutputConfiguration p0)
		{
			// Passes the RfidOutputConfiguration peer through the peer overload of
			// JniArgumentValue, so a null argument arrives in Java as null rather than failing on
			// the C# side.
			const string __id = "GetDataOutputSettings.(Lcom/talvavel/rfid/RfidOutputConfiguration;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getExcludedEPCFilter' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RfidEpcFilter']]"
		[Register ("GetExcludedEPCFilter", "(Lcom/talvavel/rfid/RfidEpcFilter;)I", "GetGetExcludedEPCFilter_Lcom_talvavel_rfid_RfidEpcFilter_Handler")]
		public override unsafe int GetExcludedEPCFilter (global::Com.Talvavel.Rfid.RfidEpcFilter p0)
		{
			// Uses the same argument type as GetIncludedEPCFilter, but the __id names a different
			// method, so _members caches the two method IDs separately.
			const string __id = "GetExcludedEPCFilter.(Lcom/talvavel/rfid/RfidEpcFilter;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getGen2' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.Gen2Settings']]"
		[Register ("GetGen2", "(Lcom/talvavel/rfid/Gen2Settings;)I", "GetGetGen2_Lcom_talvavel_rfid_Gen2Settings_Handler")]
		public override unsafe int GetGen2 (global::Com.Talvavel.Rfid.Gen2Settings p0)
		{
			// Passes the Gen2Settings peer by reference and returns the int unchanged. The finally
			// block runs KeepAlive even when the Java method throws.
			const string __id = "GetGen2.(Lcom/talvavel/rfid/Gen2Settings;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getIncludedEPCFilter' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RfidEpcFilter']]"
		[Register ("GetIncludedEPCFilter", "(Lcom/talvavel/rfid/RfidEpcFilter;)I", "GetGetIncludedEPCFilter_Lcom_talvavel_rfid_RfidEpcFilter_Handler")]
		public override unsafe int GetIncludedEPCFilter (global::Com.Talvavel.Rfid.RfidEpcFilter p0)
		{
			// Same signature shape as GetExcludedEPCFilter. Only the method name in __id differs,
			// so mixing up the two strings would silently call the other Java method.
			const string __id = "GetIncludedEPCFilter.(Lcom/talvavel/rfid/RfidEpcFilter;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getJapanChannel' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.JapanChannel']]"
		[Register ("GetJapanChannel", "(Lcom/talvavel/rfid/JapanChannel;)I", "GetGetJapanChannel_Lcom_talvavel_rfid_JapanChannel_Handler")]
		public override unsafe int GetJapanChannel (global::Com.Talvavel.Rfid.JapanChannel p0)
		{
			// Single-peer call: the JapanChannel object's reference goes into slot 0, and the int
			// result comes back directly.
			const string __id = "GetJapanChannel.(Lcom/talvavel/rfid/JapanChannel;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getModuleTemperature' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.ModuleTemperature']]"
		[Register ("GetModuleTemperature", "(Lcom/talvavel/rfid/ModuleTemperature;)I", "GetGetModuleTemperature_Lcom_talvavel_rfid_ModuleTemperature_Handler")]
		public override unsafe int GetModuleTemperature (global::Com.Talvavel.Rfid.ModuleTemperature p0)
		{
			// Passes the ModuleTemperature peer to Java, which receives the caller's object
			// itself. The int return value is not interpreted here.
			const string __id = "GetModuleTemperature.(Lcom/talvavel/rfid/ModuleTemperature;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getNotification' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.NotificationParams']]"
		[Register ("GetNotification", "(Lcom/talvavel/rfid/NotificationParams;)I", "GetGetNotification_Lcom_talvavel_rfid_NotificationParams_Handler")]
		public override unsafe int GetNotification (global::Com.Talvavel.Rfid.NotificationParams p0)
		{
			// Same pattern as the other Get* methods that take a single object argument. The
			// NotificationParams peer is kept reachable until the Java call has returned.
			const string __id = "GetNotification.(Lcom/talvavel/rfid/NotificationParams;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='getRecognizedEPCEncoding' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.EPCEncodingScheme']]"
		[Register ("GetRecognizedEPCEncoding", "(Lcom/talvavel/rfid/EPCEncodingScheme;)I", "GetGetRecognizedEPCEncoding_Lcom_talvavel_rfid_EPCEncodingScheme_Handler")]
		public override unsafe int GetRecognizedEPCEncoding (global::Com.Talvavel.Rfid.EPCEncodingScheme p0)
		{
			// Passes the EPCEncodingScheme peer by reference and returns the Java int result
			// without any mapping.
			const string __id = "GetRecognizedEPCEncoding.(Lcom/talvavel/rfid/EPCEncodingScheme;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='keepDeviceAlive' and count(parameter)=0]"
		[Register ("KeepDeviceAlive", "()V", "GetKeepDeviceAliveHandler")]
		public override unsafe void KeepDeviceAlive ()
		{
			// "()V" has no result, so InvokeAbstractVoidMethod returns nothing. A failure on the
			// Java side can only reach the caller as an exception thrown out of this call.
			const string __id = "KeepDeviceAlive.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='loadFactoryDefaultSettings' and count(parameter)=0]"
		[Register ("LoadFactoryDefaultSettings", "()I", "GetLoadFactoryDefaultSettingsHandler")]
		public override unsafe int LoadFactoryDefaultSettings ()
		{
			// Takes no arguments and returns the int reported by the Java method. Nothing is
			// allocated, so there is nothing to release afterwards.
			const string __id = "LoadFactoryDefaultSettings.()I";
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='loadUserSettings' and count(parameter)=0]"
		[Register ("LoadUserSettings", "()I", "GetLoadUserSettingsHandler")]
		public override unsafe int LoadUserSettings ()
		{
			// Same no-argument int call as LoadFactoryDefaultSettings, resolved through its own
			// cached method ID.
			const string __id = "LoadUserSettings.()I";
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectAuthenticateTag' and count(parameter)=8 and parameter[1][@type='byte[]'] and parameter[2][@type='com.talvavel.rfid.RFIDMemoryBank'] and parameter[3][@type='int'] and parameter[4][@type='byte[]'] and parameter[5][@type='com.talvavel.rfid.AuthenticateSenRep'] and parameter[6][@type='com.talvavel.rfid.AuthenticateIncRepLen'] and parameter[7][@type='byte[]'] and parameter[8][@type='int']]"
		[Register ("RFIDDirectAuthenticateTag", "([BLcom/talvavel/rfid/RFIDMemoryBank;I[BLcom/talvavel/rfid/AuthenticateSenRep;Lcom/talvavel/rfid/AuthenticateIncRepLen;[BI)Lcom/talvavel/rfid/DeviceResponse;", "GetRFIDDirectAuthenticateTag_arrayBLcom_talvavel_rfid_RFIDMemoryBank_IarrayBLcom_talvavel_rfid_AuthenticateSenRep_Lcom_talvavel_rfid_AuthenticateIncRepLen_arrayBIHandler")]
		public override unsafe global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectAuthenticateTag (byte[] p0, global::Com.Talvavel.Rfid.RFIDMemoryBank p1, int p2, byte[] p3, global::Com.Talvavel.Rfid.AuthenticateSenRep p4, global::Com.Talvavel.Rfid.AuthenticateIncRepLen p5, byte[] p6, int p7)
		{
			const string __id = "RFIDDirectAuthenticateTag.([BLcom/talvavel/rfid/RFIDMemoryBank;I[BLcom/talvavel/rfid/AuthenticateSenRep;Lcom/talvavel/rfid/AuthenticateIncRepLen;[BI)Lcom/talvavel/rfid/DeviceResponse;";
			// JNIEnv.NewArray copies each managed byte[] into a new Java byte array and returns a
			// local reference; a null array gives a zero handle, which Java sees as null. For
			// example, a 4-byte p3 becomes a Java byte[4] holding the same four values.
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p3 = JNIEnv.NewArray (p3);
			var native_p6 = JNIEnv.NewArray (p6);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				__args [0] = new JniArgumentValue (native_p0);
				// Object parameters are sent as the peer's Handle, read after a cast to
				// Java.Lang.Object. A null parameter becomes IntPtr.Zero, which JNI passes as a
				// Java null.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JniArgumentValue ((p5 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
				__args [6] = new JniArgumentValue (native_p6);
				__args [7] = new JniArgumentValue (p7);
				// __rm is the local reference to the returned DeviceResponse. Passing its Handle
				// to GetObject with TransferLocalRef hands over its release, and a null response
				// gives a null result.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// CopyArray overwrites the managed array with the Java array's current contents,
				// so bytes the Java method changed reach the caller. DeleteLocalRef then frees the
				// Java array. The copy has to come first because the handle is invalid once
				// deleted. The null check skips arrays for which no Java array was created.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				if (p6 != null) {
					JNIEnv.CopyArray (native_p6, p6);
					JNIEnv.DeleteLocalRef (native_p6);
				}
				// Keeps the arrays and the object arguments reachable until this point. p2 and p7
				// are ints and need no such protection.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p3);
				global::System.GC.KeepAlive (p4);
				global::System.GC.KeepAlive (p5);
				global::System.GC.KeepAlive (p6);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectCancelInventoryRound' and count(parameter)=0]"
		[Register ("RFIDDirectCancelInventoryRound", "()I", "GetRFIDDirectCancelInventoryRoundHandler")]
		public override unsafe int RFIDDirectCancelInventoryRound ()
		{
			// No arguments; returns the Java int result directly.
			const string __id = "RFIDDirectCancelInventoryRound.()I";
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectKillTag' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("RFIDDirectKillTag", "([B[B)Lcom/talvavel/rfid/DeviceResponse;", "GetRFIDDirectKillTag_arrayBarrayBHandler")]
		public override unsafe global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectKillTag (byte[] p0, byte[] p1)
		{
			// "([B[B)" takes two byte arrays and returns a DeviceResponse object. Both arrays are
			// copied into new Java arrays before the call and copied back afterwards. An array the
			// Java side only reads therefore comes back with the same bytes it went in with.
			const string __id = "RFIDDirectKillTag.([B[B)Lcom/talvavel/rfid/DeviceResponse;";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies each non-null array back and frees its Java copy in that order, on both
				// the normal and the exception path.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectLockTag' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.talvavel.rfid.LockTarget']]"
		[Register ("RFIDDirectLockTag", "([B[BLcom/talvavel/rfid/LockTarget;)Lcom/talvavel/rfid/DeviceResponse;", "GetRFIDDirectLockTag_arrayBarrayBLcom_talvavel_rfid_LockTarget_Handler")]
		public override unsafe global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectLockTag (byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.LockTarget p2)
		{
			// Two byte arrays plus a LockTarget object, which travels as its handle or as zero
			// when null. The DeviceResponse result is wrapped by GetObject, which takes over its
			// local reference.
			const string __id = "RFIDDirectLockTag.([B[BLcom/talvavel/rfid/LockTarget;)Lcom/talvavel/rfid/DeviceResponse;";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Same copy-back-then-delete sequence as the other array methods. KeepAlive then
				// covers both arrays and the LockTarget peer.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectPermanentLockTag' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.talvavel.rfid.LockTarget']]"
		[Register ("RFIDDirectPermanentLockTag", "([B[BLcom/talvavel/rfid/LockTarget;)Lcom/talvavel/rfid/DeviceResponse;", "GetRFIDDirectPermanentLockTag_arrayBarrayBLcom_talvavel_rfid_LockTarget_Handler")]
		public override unsafe global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectPermanentLockTag (byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.LockTarget p2)
		{
			// Identical signature and marshalling to RFIDDirectLockTag. Only the method name in
			// __id differs, so the two resolve to separate Java methods and separate cached IDs.
			const string __id = "RFIDDirectPermanentLockTag.([B[BLcom/talvavel/rfid/LockTarget;)Lcom/talvavel/rfid/DeviceResponse;";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies both arrays back and frees the Java copies. After the call the caller's
				// arrays hold whatever the Java method left in them.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectReadTagByEPC' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.talvavel.rfid.RFIDMemoryBank'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int']]"
		[Register ("RFIDDirectReadTagByEPC", "([B[BLcom/talvavel/rfid/RFIDMemoryBank;III)I", "GetRFIDDirectReadTagByEPC_arrayBarrayBLcom_talvavel_rfid_RFIDMemoryBank_IIIHandler")]
		public override unsafe int RFIDDirectReadTagByEPC (byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.RFIDMemoryBank p2, int p3, int p4, int p5)
		{
			// Returns an int, not a response object. Any data the Java method writes into p0 or p1
			// reaches the caller only through the copy-back in finally. For example, if Java fills
			// an 8-byte p1, those 8 bytes are copied into the same managed array before this
			// method returns.
			const string __id = "RFIDDirectReadTagByEPC.([B[BLcom/talvavel/rfid/RFIDMemoryBank;III)I";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				// The copy-back happens even when the Java call throws, so the caller's arrays
				// reflect whatever the Java side wrote before failing.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectReadTagByTID' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.talvavel.rfid.RFIDMemoryBank'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int']]"
		[Register ("RFIDDirectReadTagByTID", "([B[BLcom/talvavel/rfid/RFIDMemoryBank;III)I", "GetRFIDDirectReadTagByTID_arrayBarrayBLcom_talvavel_rfid_RFIDMemoryBank_IIIHandler")]
		public override unsafe int RFIDDirectReadTagByTID (byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.RFIDMemoryBank p2, int p3, int p4, int p5)
		{
			// Same shape as RFIDDirectReadTagByEPC: two byte arrays, an RFIDMemoryBank handle and
			// three ints, with an int result. Only the __id name differs.
			const string __id = "RFIDDirectReadTagByTID.([B[BLcom/talvavel/rfid/RFIDMemoryBank;III)I";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				// Copies both Java arrays back into p0 and p1, then deletes them.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectStartInventoryRound' and count(parameter)=2 and parameter[1][@type='com.talvavel.rfid.InventoryType'] and parameter[2][@type='int']]"
		[Register ("RFIDDirectStartInventoryRound", "(Lcom/talvavel/rfid/InventoryType;I)I", "GetRFIDDirectStartInventoryRound_Lcom_talvavel_rfid_InventoryType_IHandler")]
		public override unsafe int RFIDDirectStartInventoryRound (global::Com.Talvavel.Rfid.InventoryType p0, int p1)
		{
			// No arrays are involved, so the only cleanup is KeepAlive on the InventoryType peer.
			// p1 goes across as a plain Java int.
			const string __id = "RFIDDirectStartInventoryRound.(Lcom/talvavel/rfid/InventoryType;I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectUnlockTag' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.talvavel.rfid.LockTarget']]"
		[Register ("RFIDDirectUnlockTag", "([B[BLcom/talvavel/rfid/LockTarget;)Lcom/talvavel/rfid/DeviceResponse;", "GetRFIDDirectUnlockTag_arrayBarrayBLcom_talvavel_rfid_LockTarget_Handler")]
		public override unsafe global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectUnlockTag (byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.LockTarget p2)
		{
			// Same marshalling as the lock methods: two arrays that are copied in and back, a
			// LockTarget handle, and a wrapped DeviceResponse result.
			const string __id = "RFIDDirectUnlockTag.([B[BLcom/talvavel/rfid/LockTarget;)Lcom/talvavel/rfid/DeviceResponse;";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies back and frees both arrays, then keeps p0, p1 and p2 reachable until the
				// end of the finally block.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectUntraceableTag' and count(parameter)=10 and parameter[1][@type='byte[]'] and parameter[2][@type='com.talvavel.rfid.RFIDMemoryBank'] and parameter[3][@type='int'] and parameter[4][@type='byte[]'] and parameter[5][@type='com.talvavel.rfid.UntraceableU'] and parameter[6][@type='int'] and parameter[7][@type='com.talvavel.rfid.UntraceableTID'] and parameter[8][@type='com.talvavel.rfid.UntraceableUser'] and parameter[9][@type='com.talvavel.rfid.UntraceableRange'] and parameter[10][@type='int']]"
		[Register ("RFIDDirectUntraceableTag", "([BLcom/talvavel/rfid/RFIDMemoryBank;I[BLcom/talvavel/rfid/UntraceableU;ILcom/talvavel/rfid/UntraceableTID;Lcom/talvavel/rfid/UntraceableUser;Lcom/talvavel/rfid/UntraceableRange;I)Lcom/talvavel/rfid/DeviceResponse;", "GetRFIDDirectUntraceableTag_arrayBLcom_talvavel_rfid_RFIDMemoryBank_IarrayBLcom_talvavel_rfid_UntraceableU_ILcom_talvavel_rfid_UntraceableTID_Lcom_talvavel_rfid_UntraceableUser_Lcom_talvavel_rfid_UntraceableRange_IHandler")]
		public override unsafe global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectUntraceableTag (byte[] p0, global::Com.Talvavel.Rfid.RFIDMemoryBank p1, int p2, byte[] p3, global::Com.Talvavel.Rfid.UntraceableU p4, int p5, global::Com.Talvavel.Rfid.UntraceableTID p6, global::Com.Talvavel.Rfid.UntraceableUser p7, global::Com.Talvavel.Rfid.UntraceableRange p8, int p9)
		{
			// Ten parameters: arrays at positions 0 and 3, the RFIDMemoryBank and four
			// Untraceable* objects as handles at 1, 4, 6, 7 and 8, and ints at 2, 5 and 9. Only p0
			// and p3 need Java array copies and copy-back.
			const string __id = "RFIDDirectUntraceableTag.([BLcom/talvavel/rfid/RFIDMemoryBank;I[BLcom/talvavel/rfid/UntraceableU;ILcom/talvavel/rfid/UntraceableTID;Lcom/talvavel/rfid/UntraceableUser;Lcom/talvavel/rfid/UntraceableRange;I)Lcom/talvavel/rfid/DeviceResponse;";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p3 = JNIEnv.NewArray (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [10];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue ((p6 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p6).Handle);
				__args [7] = new JniArgumentValue ((p7 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p7).Handle);
				__args [8] = new JniArgumentValue ((p8 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p8).Handle);
				__args [9] = new JniArgumentValue (p9);
				// Wraps the DeviceResponse local reference returned by the Java method; a null
				// result yields null.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies back only the two arrays created above. The object parameters need only
				// KeepAlive, and the ints p2, p5 and p9 need neither.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p3);
				global::System.GC.KeepAlive (p4);
				global::System.GC.KeepAlive (p6);
				global::System.GC.KeepAlive (p7);
				global::System.GC.KeepAlive (p8);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectWriteTagByEPC' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.talvavel.rfid.RFIDMemoryBank'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='byte[]']]"
		[Register ("RFIDDirectWriteTagByEPC", "([B[BLcom/talvavel/rfid/RFIDMemoryBank;II[B)Lcom/talvavel/rfid/DeviceResponse;", "GetRFIDDirectWriteTagByEPC_arrayBarrayBLcom_talvavel_rfid_RFIDMemoryBank_IIarrayBHandler")]
		public override unsafe global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectWriteTagByEPC (byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.RFIDMemoryBank p2, int p3, int p4, byte[] p5)
		{
			// Three byte arrays (p0, p1, p5) are created before the try block. p5 sits last in the
			// signature, after the two ints. All three are copied back afterwards, including p5,
			// even if Java only reads it.
			const string __id = "RFIDDirectWriteTagByEPC.([B[BLcom/talvavel/rfid/RFIDMemoryBank;II[B)Lcom/talvavel/rfid/DeviceResponse;";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p1 = JNIEnv.NewArray (p1);
			var native_p5 = JNIEnv.NewArray (p5);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (native_p5);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs the copy-back and deletion for each non-null array in turn, then keeps all
				// array and peer arguments alive to this point.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				if (p5 != null) {
					JNIEnv.CopyArray (native_p5, p5);
					JNIEnv.DeleteLocalRef (native_p5);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
				global::System.GC.KeepAlive (p5);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDDirectWriteTagByTID' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='com.talvavel.rfid.RFIDMemoryBank'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='byte[]']]"
		[Register ("RFIDDirectWriteTagByTID", "([B[BLcom/talvavel/rfid/RFIDMemoryBank;II[B)Lcom/talvavel/rfid/DeviceResponse;", "GetRFIDDirectWriteTagByTID_arrayBarrayBLcom_talvavel_rfid_RFIDMemoryBank_IIarrayBHandler")]
		public override unsafe global::Com.Talvavel.Rfid.DeviceResponse RFIDDirectWriteTagByTID (byte[] p0, byte[] p1, global::Com.Talvavel.Rfid.RFIDMemoryBank p2, int p3, int p4, byte[] p5)
		{
			// Same signature and marshalling as RFIDDirectWriteTagByEPC. Only the __id name
			// selects the other Java method.
			const string __id = "RFIDDirectWriteTagByTID.([B[BLcom/talvavel/rfid/RFIDMemoryBank;II[B)Lcom/talvavel/rfid/DeviceResponse;";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p1 = JNIEnv.NewArray (p1);
			var native_p5 = JNIEnv.NewArray (p5);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (native_p5);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Talvavel.Rfid.DeviceResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copies p0, p1 and p5 back from their Java copies, then deletes those local
				// references.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				if (p5 != null) {
					JNIEnv.CopyArray (native_p5, p5);
					JNIEnv.DeleteLocalRef (native_p5);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
				global::System.GC.KeepAlive (p5);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDReadTagMassive' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='com.talvavel.rfid.RFIDMemoryBank'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("RFIDReadTagMassive", "([BLcom/talvavel/rfid/RFIDMemoryBank;II)I", "GetRFIDReadTagMassive_arrayBLcom_talvavel_rfid_RFIDMemoryBank_IIHandler")]
		public override unsafe int RFIDReadTagMassive (byte[] p0, global::Com.Talvavel.Rfid.RFIDMemoryBank p1, int p2, int p3)
		{
			const string __id = "RFIDReadTagMassive.([BLcom/talvavel/rfid/RFIDMemoryBank;II)I";
			// One byte[] and the memory bank. "([BLcom/talvavel/rfid/RFIDMemoryBank;II)I" ends with
			// two int parameters and an int result.
			var native_p0 = JNIEnv.NewArray (p0);
			// Only p0 needs a Java array. p1 goes across as the peer's handle, or zero when null,
			// and p2 and p3 as plain ints.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				// Copies any bytes the Java method wrote into its array back into p0 before
				// freeing the Java copy.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='RFIDWriteTagMassive' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='com.talvavel.rfid.RFIDMemoryBank'] and parameter[3][@type='byte[]'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("RFIDWriteTagMassive", "([BLcom/talvavel/rfid/RFIDMemoryBank;[BII)I", "GetRFIDWriteTagMassive_arrayBLcom_talvavel_rfid_RFIDMemoryBank_arrayBIIHandler")]
		public override unsafe int RFIDWriteTagMassive (byte[] p0, global::Com.Talvavel.Rfid.RFIDMemoryBank p1, byte[] p2, int p3, int p4)
		{
			// Two arrays, with p2 placed between the memory bank and the two trailing ints, as
			// "[BLcom/talvavel/rfid/RFIDMemoryBank;[BII" requires. The int result is returned
			// without interpretation.
			const string __id = "RFIDWriteTagMassive.([BLcom/talvavel/rfid/RFIDMemoryBank;[BII)I";
			var native_p0 = JNIEnv.NewArray (p0);
			var native_p2 = JNIEnv.NewArray (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				// Both arrays are copied back and freed. A null p0 or p2 was passed to Java as
				// null and is simply skipped here.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='resetToDefault' and count(parameter)=0]"
		[Register ("ResetToDefault", "()I", "GetResetToDefaultHandler")]
		public override unsafe int ResetToDefault ()
		{
			// No arguments; returns the Java int unchanged.
			const string __id = "ResetToDefault.()I";
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='saveUserSettings' and count(parameter)=0]"
		[Register ("SaveUserSettings", "()I", "GetSaveUserSettingsHandler")]
		public override unsafe int SaveUserSettings ()
		{
			// No arguments; the int result comes straight from the Java method.
			const string __id = "SaveUserSettings.()I";
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='selectMemoryBank' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RFIDMemoryBank']]"
		[Register ("SelectMemoryBank", "(Lcom/talvavel/rfid/RFIDMemoryBank;)I", "GetSelectMemoryBank_Lcom_talvavel_rfid_RFIDMemoryBank_Handler")]
		public override unsafe int SelectMemoryBank (global::Com.Talvavel.Rfid.RFIDMemoryBank p0)
		{
			// Uses the explicit handle form for the RFIDMemoryBank argument rather than the peer
			// overload. Both forms send a Java null when p0 is null.
			const string __id = "SelectMemoryBank.(Lcom/talvavel/rfid/RFIDMemoryBank;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setAllGen2' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.AllGen2Settings']]"
		[Register ("SetAllGen2", "(Lcom/talvavel/rfid/AllGen2Settings;)I", "GetSetAllGen2_Lcom_talvavel_rfid_AllGen2Settings_Handler")]
		public override unsafe int SetAllGen2 (global::Com.Talvavel.Rfid.AllGen2Settings p0)
		{
			// Passes the AllGen2Settings peer by reference and returns the int result. The Java
			// method reads the caller's own object, not a snapshot.
			const string __id = "SetAllGen2.(Lcom/talvavel/rfid/AllGen2Settings;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setAllQValue' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.AllQValue']]"
		[Register ("SetAllQValue", "(Lcom/talvavel/rfid/AllQValue;)I", "GetSetAllQValue_Lcom_talvavel_rfid_AllQValue_Handler")]
		public override unsafe int SetAllQValue (global::Com.Talvavel.Rfid.AllQValue p0)
		{
			// Single-peer setter: the AllQValue object's reference goes into slot 0, and KeepAlive
			// holds it until the call ends.
			const string __id = "SetAllQValue.(Lcom/talvavel/rfid/AllQValue;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setAllRFLink' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.AllRFLink']]"
		[Register ("SetAllRFLink", "(Lcom/talvavel/rfid/AllRFLink;)I", "GetSetAllRFLink_Lcom_talvavel_rfid_AllRFLink_Handler")]
		public override unsafe int SetAllRFLink (global::Com.Talvavel.Rfid.AllRFLink p0)
		{
			// Same single-peer call as SetAllQValue, but for AllRFLink, with its own cached method
			// ID.
			const string __id = "SetAllRFLink.(Lcom/talvavel/rfid/AllRFLink;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setContinuousInventoryTime' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.ContinuousInventoryTime']]"
		[Register ("SetContinuousInventoryTime", "(Lcom/talvavel/rfid/ContinuousInventoryTime;)I", "GetSetContinuousInventoryTime_Lcom_talvavel_rfid_ContinuousInventoryTime_Handler")]
		public override unsafe int SetContinuousInventoryTime (global::Com.Talvavel.Rfid.ContinuousInventoryTime p0)
		{
			// Passes the ContinuousInventoryTime peer through the peer overload; a null argument
			// arrives in Java as null.
			const string __id = "SetContinuousInventoryTime.(Lcom/talvavel/rfid/ContinuousInventoryTime;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setDataOutputSettings' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RfidOutputConfiguration']]"
		[Register ("SetDataOutputSettings", "(Lcom/talvavel/rfid/RfidOutputConfiguration;)I", "GetSetDataOutputSettings_Lcom_talvavel_rfid_RfidOutputConfiguration_Handler")]
		public override unsafe int SetDataOutputSettings (global::Com.Talvavel.Rfid.RfidOutputConfiguration p0)
		{
			// Sends the RfidOutputConfiguration peer's reference and returns the Java int result
			// directly.
			const string __id = "SetDataOutputSettings.(Lcom/talvavel/rfid/RfidOutputConfiguration;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setDevicePowerSavingState' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("SetDevicePowerSavingState", "(I)I", "GetSetDevicePowerSavingState_IHandler")]
		public override unsafe int SetDevicePowerSavingState (int p0)
		{
			// Has no try/finally because an int argument leaves nothing to release or keep alive.
			// The stack buffer is discarded when the method returns.
			const string __id = "SetDevicePowerSavingState.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setExcludedEPCFilter' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RfidEpcFilter']]"
		[Register ("SetExcludedEPCFilter", "(Lcom/talvavel/rfid/RfidEpcFilter;)I", "GetSetExcludedEPCFilter_Lcom_talvavel_rfid_RfidEpcFilter_Handler")]
		public override unsafe int SetExcludedEPCFilter (global::Com.Talvavel.Rfid.RfidEpcFilter p0)
		{
			// Pairs with GetExcludedEPCFilter by argument type only. Each method is resolved
			// independently from its own __id.
			const string __id = "SetExcludedEPCFilter.(Lcom/talvavel/rfid/RfidEpcFilter;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setGen2' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.Gen2Settings']]"
		[Register ("SetGen2", "(Lcom/talvavel/rfid/Gen2Settings;)I", "GetSetGen2_Lcom_talvavel_rfid_Gen2Settings_Handler")]
		public override unsafe int SetGen2 (global::Com.Talvavel.Rfid.Gen2Settings p0)
		{
			// Passes the Gen2Settings peer by reference and keeps it reachable for the length of
			// the call.
			const string __id = "SetGen2.(Lcom/talvavel/rfid/Gen2Settings;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setIncludedEPCFilter' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RfidEpcFilter']]"
		[Register ("SetIncludedEPCFilter", "(Lcom/talvavel/rfid/RfidEpcFilter;)I", "GetSetIncludedEPCFilter_Lcom_talvavel_rfid_RfidEpcFilter_Handler")]
		public override unsafe int SetIncludedEPCFilter (global::Com.Talvavel.Rfid.RfidEpcFilter p0)
		{
			// Same signature as SetExcludedEPCFilter, so the method name in __id is the only thing
			// that picks between the two.
			const string __id = "SetIncludedEPCFilter.(Lcom/talvavel/rfid/RfidEpcFilter;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setJapanChannel' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.JapanChannel']]"
		[Register ("SetJapanChannel", "(Lcom/talvavel/rfid/JapanChannel;)I", "GetSetJapanChannel_Lcom_talvavel_rfid_JapanChannel_Handler")]
		public override unsafe int SetJapanChannel (global::Com.Talvavel.Rfid.JapanChannel p0)
		{
			// Single-peer call with the JapanChannel object. The int result is returned unchanged.
			const string __id = "SetJapanChannel.(Lcom/talvavel/rfid/JapanChannel;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setNotification' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.NotificationParams']]"
		[Register ("SetNotification", "(Lcom/talvavel/rfid/NotificationParams;)I", "GetSetNotification_Lcom_talvavel_rfid_NotificationParams_Handler")]
		public override unsafe int SetNotification (global::Com.Talvavel.Rfid.NotificationParams p0)
		{
			// Passes the NotificationParams peer's reference to Java and returns its int result.
			const string __id = "SetNotification.(Lcom/talvavel/rfid/NotificationParams;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setPowerMode' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.PowerMode']]"
		[Register ("SetPowerMode", "(Lcom/talvavel/rfid/PowerMode;)I", "GetSetPowerMode_Lcom_talvavel_rfid_PowerMode_Handler")]
		public override unsafe int SetPowerMode (global::Com.Talvavel.Rfid.PowerMode p0)
		{
			// Sends the PowerMode argument as an explicit handle, or zero when null. The PowerMode
			// getter above reads the value back through a separate Java call.
			const string __id = "SetPowerMode.(Lcom/talvavel/rfid/PowerMode;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setQValue' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.QValue']]"
		[Register ("SetQValue", "(Lcom/talvavel/rfid/QValue;)I", "GetSetQValue_Lcom_talvavel_rfid_QValue_Handler")]
		public override unsafe int SetQValue (global::Com.Talvavel.Rfid.QValue p0)
		{
			// Uses the peer overload for the QValue argument. Its behavior on null matches the
			// explicit handle form used by SetPowerMode.
			const string __id = "SetQValue.(Lcom/talvavel/rfid/QValue;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setRFIDMode' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RFIDMode']]"
		[Register ("SetRFIDMode", "(Lcom/talvavel/rfid/RFIDMode;)I", "GetSetRFIDMode_Lcom_talvavel_rfid_RFIDMode_Handler")]
		public override unsafe int SetRFIDMode (global::Com.Talvavel.Rfid.RFIDMode p0)
		{
			// Sends the RFIDMode handle, or a Java null, and returns the int the Java method
			// reports.
			const string __id = "SetRFIDMode.(Lcom/talvavel/rfid/RFIDMode;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setRFIDSwitchStatus' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("SetRFIDSwitchStatus", "(Z)I", "GetSetRFIDSwitchStatus_ZHandler")]
		public override unsafe int SetRFIDSwitchStatus (bool p0)
		{
			// The bool travels as a JNI boolean in the single stack slot; no cleanup is needed.
			const string __id = "SetRFIDSwitchStatus.(Z)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setRFIDSwitchStatus_EX' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("SetRFIDSwitchStatus_EX", "(I)I", "GetSetRFIDSwitchStatus_EX_IHandler")]
		public override unsafe int SetRFIDSwitchStatus_EX (int p0)
		{
			// Takes an int, unlike SetRFIDSwitchStatus, which takes a bool. The "(I)I" signature
			// and the _EX suffix in __id select this variant.
			const string __id = "SetRFIDSwitchStatus_EX.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setRFLink' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.RFLink']]"
		[Register ("SetRFLink", "(Lcom/talvavel/rfid/RFLink;)I", "GetSetRFLink_Lcom_talvavel_rfid_RFLink_Handler")]
		public override unsafe int SetRFLink (global::Com.Talvavel.Rfid.RFLink p0)
		{
			// Passes the RFLink argument as an explicit handle, or zero when null, and keeps the
			// peer alive until the call returns.
			const string __id = "SetRFLink.(Lcom/talvavel/rfid/RFLink;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setRecognizedEPCEncoding' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.EPCEncodingScheme']]"
		[Register ("SetRecognizedEPCEncoding", "(Lcom/talvavel/rfid/EPCEncodingScheme;)I", "GetSetRecognizedEPCEncoding_Lcom_talvavel_rfid_EPCEncodingScheme_Handler")]
		public override unsafe int SetRecognizedEPCEncoding (global::Com.Talvavel.Rfid.EPCEncodingScheme p0)
		{
			// Single-peer setter with an EPCEncodingScheme argument; the int result is not
			// interpreted here.
			const string __id = "SetRecognizedEPCEncoding.(Lcom/talvavel/rfid/EPCEncodingScheme;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setScanMode' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.ScanMode']]"
		[Register ("SetScanMode", "(Lcom/talvavel/rfid/ScanMode;)I", "GetSetScanMode_Lcom_talvavel_rfid_ScanMode_Handler")]
		public override unsafe int SetScanMode (global::Com.Talvavel.Rfid.ScanMode p0)
		{
			// Sends the ScanMode handle, or a Java null, and returns the Java int result.
			const string __id = "SetScanMode.(Lcom/talvavel/rfid/ScanMode;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setTxPower' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("SetTxPower", "(I)I", "GetSetTxPower_IHandler")]
		public override unsafe int SetTxPower (int p0)
		{
			// Passes the int straight through; this layer does no range check, so any limits are
			// applied on the Java side, if at all.
			const string __id = "SetTxPower.(I)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='setWorkMode' and count(parameter)=1 and parameter[1][@type='com.talvavel.rfid.WorkMode']]"
		[Register ("SetWorkMode", "(Lcom/talvavel/rfid/WorkMode;)I", "GetSetWorkMode_Lcom_talvavel_rfid_WorkMode_Handler")]
		public override unsafe int SetWorkMode (global::Com.Talvavel.Rfid.WorkMode p0)
		{
			// Sends the WorkMode argument as an explicit handle and returns the Java int result.
			const string __id = "SetWorkMode.(Lcom/talvavel/rfid/WorkMode;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='shutdownDevice' and count(parameter)=0]"
		[Register ("ShutdownDevice", "()I", "GetShutdownDeviceHandler")]
		public override unsafe int ShutdownDevice ()
		{
			// No arguments; returns the int result from the Java method directly.
			const string __id = "ShutdownDevice.()I";
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.talvavel.rfidbaseclass']/class[@name='IRfidServiceInterface.Stub']/method[@name='softScanTrigger' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("SoftScanTrigger", "(Z)I", "GetSoftScanTrigger_ZHandler")]
		public override unsafe int SoftScanTrigger (bool p0)
		{
			// Passes the bool in a single stack slot as a JNI boolean and returns the Java int
			// without interpretation.
			const string __id = "SoftScanTrigger.(Z)I";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, __args);
		}
	}
}
