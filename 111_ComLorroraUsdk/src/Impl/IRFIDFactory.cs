using System;
using Android.Runtime;

namespace Com.Lorrora.Usdk.Impl
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']"
	[global::Android.Runtime.Register ("com/lorrora/usdk/impl/RFIDFactory", "", "Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker")]
	public interface IRFIDFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable {

		/// <summary>
		/// Each member is bound through its Register attribute. The first argument must match the
		/// Java method name exactly. The second is the JNI signature. The third names a handler
		/// getter on IRFIDFactoryInvoker in the BelviRia assembly. If the invoker type, the handler
		/// name or the assembly name is renamed, this file still compiles, but the call cannot be
		/// dispatched at run time.
		/// </summary>
		global::Com.Lorrora.Usdk.Bean.CustomRegionBean CustomRegion {
			// CustomRegion is get-only. Changes go through SetCustomRegion, and its int result is
			// the only status the caller gets back. A null Java reference arrives here as null.
			[Register ("getCustomRegion", "()Lcom/lorrora/usdk/bean/CustomRegionBean;", "GetGetCustomRegionHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// "()Ljava/lang/String;" maps a Java String to a C# string, and a null Java string comes
		/// back as null. Check for null before using DeviceId.
		/// </summary>
		string DeviceId {
			[Register ("getDeviceId", "()Ljava/lang/String;", "GetGetDeviceIdHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// DwellTime, Focus, Range, ScanInterval and OutputPower are get-only because their Java
		/// setters return int, as in "(I)I" and "(B)I". A bound property setter must return void,
		/// so those setters are kept as separate Set... methods. That way their int status is not
		/// dropped.
		/// </summary>
		int DwellTime {
			// "()I" is a 32-bit Java int, so it maps to C# int with no narrowing.
			[Register ("getDwellTime", "()I", "GetGetDwellTimeHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// The version is passed through as text and nothing here parses it. Compare it as a string
		/// and allow for null.
		/// </summary>
		string FirmwareVersion {
			[Register ("getFirmwareVersion", "()Ljava/lang/String;", "GetGetFirmwareVersionHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		int Focus {
			[Register ("getFocus", "()I", "GetGetFocusHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// The region is read back as an RfidDate object, but SetFrequencyRegion takes three sbyte
		/// values. A value read here cannot be passed straight back to the setter.
		/// </summary>
		global::Com.Lorrora.Usdk.Rfid.Aidl.RfidDate FrequencyRegion {
			[Register ("getFrequencyRegion", "()Lcom/lorrora/usdk/rfid/aidl/RfidDate;", "GetGetFrequencyRegionHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// InventoryParameter is the only object-valued property here with a setter. That is
		/// possible because setInventoryParameter has the signature
		/// "(Lcom/lorrora/usdk/bean/RfidParameter;)V" and returns void. The getter and setter are
		/// separate Java calls, each with its own Register entry and handler on the invoker.
		/// </summary>
		global::Com.Lorrora.Usdk.Bean.RfidParameter InventoryParameter {
			[Register ("getInventoryParameter", "()Lcom/lorrora/usdk/bean/RfidParameter;", "GetGetInventoryParameterHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
			// This setter returns no status code. To know what the reader actually holds
			// afterwards, read the getter again.
			[Register ("setInventoryParameter", "(Lcom/lorrora/usdk/bean/RfidParameter;)V", "GetSetInventoryParameter_Lcom_lorrora_usdk_bean_RfidParameter_Handler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] set;
		}

		/// <summary>
		/// Java boolean getters ("()Z") map to C# bool. The Register name keeps the Java "is"
		/// prefix, so isConnected must stay spelled that way even though the C# property carries
		/// the same prefix.
		/// </summary>
		bool IsConnected {
			[Register ("isConnected", "()Z", "GetIsConnectedHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// IsLive is a separate Java call from IsConnected, and nothing here links the two values.
		/// Read each one on its own.
		/// </summary>
		bool IsLive {
			[Register ("isLive", "()Z", "GetIsLiveHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// IsReaderInit is a separate call from IsConnected. A true result from one says nothing
		/// about the other.
		/// </summary>
		bool IsReaderInit {
			[Register ("isReaderInit", "()Z", "GetIsReaderInitHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		string Module {
			[Register ("getModule", "()Ljava/lang/String;", "GetGetModuleHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// OutputPower is read as an int, but SetOutputPower takes an sbyte, a Java byte in the
		/// range -128 to 127. A value above 127 does not round-trip. For example, 200 cast to sbyte
		/// becomes -56 (200 - 256).
		/// </summary>
		int OutputPower {
			[Register ("getOutputPower", "()I", "GetGetOutputPowerHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// QueryMode is bound as a read-write property because setQueryMode has the signature
		/// "(I)V" and returns void. Unlike the Set... methods, assigning it returns no status code,
		/// so only a later read shows what the reader kept.
		/// </summary>
		int QueryMode {
			[Register ("getQueryMode", "()I", "GetGetQueryModeHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
			[Register ("setQueryMode", "(I)V", "GetSetQueryMode_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] set;
		}

		/// <summary>
		/// Range is read as an int and set through SetRange(int), which returns an int status. Both
		/// use the full 32-bit range, so nothing is narrowed between them.
		/// </summary>
		int Range {
			[Register ("getRange", "()I", "GetGetRangeHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// ReaderTemperature comes back as a string, not a number. Callers must parse it and handle
		/// null or non-numeric text themselves.
		/// </summary>
		string ReaderTemperature {
			[Register ("getReaderTemperature", "()Ljava/lang/String;", "GetGetReaderTemperatureHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// The Java getter really is named "GetReaderType" with an upper-case G, unlike every other
		/// getter in this interface. JNI method lookup is case-sensitive. Changing the name to
		/// "getReaderType" would stop the call from resolving at run time.
		/// </summary>
		int ReaderType {
			[Register ("GetReaderType", "()I", "GetGetReaderTypeHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		/// <summary>
		/// ScanInterval is get-only. It is set through SetScanInterval(int), which returns an int
		/// status that the caller should check.
		/// </summary>
		int ScanInterval {
			[Register ("getScanInterval", "()I", "GetGetScanIntervalHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")] get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='addMask' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String']]"
		[Register ("addMask", "(IIILjava/lang/String;)I", "GetAddMask_IIILjava_lang_String_Handler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int AddMask (int p0, int p1, int p2, string p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='cancelTag6BCallback' and count(parameter)=1 and parameter[1][@type='com.lorrora.usdk.rfid.aidl.ITag6BCallback']]"
		[Register ("cancelTag6BCallback", "(Lcom/lorrora/usdk/rfid/aidl/ITag6BCallback;)V", "GetCancelTag6BCallback_Lcom_lorrora_usdk_rfid_aidl_ITag6BCallback_Handler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		void CancelTag6BCallback (global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='clearMask' and count(parameter)=0]"
		[Register ("clearMask", "()I", "GetClearMaskHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int ClearMask ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='connectCom' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("connectCom", "(Ljava/lang/String;I)Z", "GetConnectCom_Ljava_lang_String_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		bool ConnectCom (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='connectSerialPort' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
		[Register ("connectSerialPort", "(Ljava/lang/String;I)Z", "GetConnectSerialPort_Ljava_lang_String_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		bool ConnectSerialPort (string p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='disConnect' and count(parameter)=0]"
		[Register ("disConnect", "()Z", "GetDisConnectHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		bool DisConnect ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='enableLog' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("enableLog", "(Z)V", "GetEnableLog_ZHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		void EnableLog (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='getProfile' and count(parameter)=0]"
		[Register ("getProfile", "()[B", "GetGetProfileHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		byte[] GetProfile ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='inventoryOnce' and count(parameter)=6 and parameter[1][@type='byte'] and parameter[2][@type='byte'] and parameter[3][@type='byte'] and parameter[4][@type='byte'] and parameter[5][@type='byte'] and parameter[6][@type='byte']]"
		[Register ("inventoryOnce", "(BBBBBB)I", "GetInventoryOnce_BBBBBBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int InventoryOnce (sbyte p0, sbyte p1, sbyte p2, sbyte p3, sbyte p4, sbyte p5);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='inventoryOnceMix' and count(parameter)=8 and parameter[1][@type='byte'] and parameter[2][@type='byte'] and parameter[3][@type='byte'] and parameter[4][@type='byte'] and parameter[5][@type='byte'] and parameter[6][@type='byte[]'] and parameter[7][@type='byte'] and parameter[8][@type='byte[]']]"
		[Register ("inventoryOnceMix", "(BBBBB[BB[B)I", "GetInventoryOnceMix_BBBBBarrayBBarrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int InventoryOnceMix (sbyte p0, sbyte p1, sbyte p2, sbyte p3, sbyte p4, byte[] p5, sbyte p6, byte[] p7);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='inventorySingle' and count(parameter)=0]"
		[Register ("inventorySingle", "()I", "GetInventorySingleHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int InventorySingle ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='iso180006BInventory' and count(parameter)=0]"
		[Register ("iso180006BInventory", "()I", "GetIso180006BInventoryHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int Iso180006BInventory ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='iso180006BLockTag' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte']]"
		[Register ("iso180006BLockTag", "([BB)I", "GetIso180006BLockTag_arrayBBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int Iso180006BLockTag (byte[] p0, sbyte p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='iso180006BQueryLockTag' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte']]"
		[Register ("iso180006BQueryLockTag", "([BB)I", "GetIso180006BQueryLockTag_arrayBBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int Iso180006BQueryLockTag (byte[] p0, sbyte p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='iso180006BReadTag' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='byte'] and parameter[3][@type='byte']]"
		[Register ("iso180006BReadTag", "([BBB)I", "GetIso180006BReadTag_arrayBBBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int Iso180006BReadTag (byte[] p0, sbyte p1, sbyte p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='iso180006BWriteTag' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte'] and parameter[3][@type='byte'] and parameter[4][@type='byte[]']]"
		[Register ("iso180006BWriteTag", "([BBB[B)I", "GetIso180006BWriteTag_arrayBBBarrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int Iso180006BWriteTag (byte[] p0, sbyte p1, sbyte p2, byte[] p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='killTag' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[Register ("killTag", "(Ljava/lang/String;[B)I", "GetKillTag_Ljava_lang_String_arrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int KillTag (string p0, byte[] p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='killTagByTid' and count(parameter)=3 and parameter[1][@type='byte'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("killTagByTid", "(B[B[B)I", "GetKillTagByTid_BarrayBarrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int KillTagByTid (sbyte p0, byte[] p1, byte[] p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='lockTag' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte'] and parameter[4][@type='byte']]"
		[Register ("lockTag", "(Ljava/lang/String;[BBB)I", "GetLockTag_Ljava_lang_String_arrayBBBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int LockTag (string p0, byte[] p1, sbyte p2, sbyte p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='lockbyTID' and count(parameter)=5 and parameter[1][@type='byte'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte'] and parameter[4][@type='byte'] and parameter[5][@type='byte[]']]"
		[Register ("lockbyTID", "(B[BBB[B)I", "GetLockbyTID_BarrayBBBarrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int LockbyTID (sbyte p0, byte[] p1, sbyte p2, sbyte p3, byte[] p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='readDataByTid' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte'] and parameter[3][@type='byte'] and parameter[4][@type='byte'] and parameter[5][@type='byte[]']]"
		[Register ("readDataByTid", "(Ljava/lang/String;BBB[B)Ljava/lang/String;", "GetReadDataByTid_Ljava_lang_String_BBBarrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		string ReadDataByTid (string p0, sbyte p1, sbyte p2, sbyte p3, byte[] p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='readTag' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte'] and parameter[3][@type='byte'] and parameter[4][@type='byte'] and parameter[5][@type='byte[]']]"
		[Register ("readTag", "(Ljava/lang/String;BBB[B)Ljava/lang/String;", "GetReadTag_Ljava_lang_String_BBBarrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		string ReadTag (string p0, sbyte p1, sbyte p2, sbyte p3, byte[] p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='registerCallback' and count(parameter)=2 and parameter[1][@type='com.lorrora.usdk.rfid.aidl.IRfidCallback'] and parameter[2][@type='int']]"
		[Register ("registerCallback", "(Lcom/lorrora/usdk/rfid/aidl/IRfidCallback;I)V", "GetRegisterCallback_Lcom_lorrora_usdk_rfid_aidl_IRfidCallback_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		void RegisterCallback (global::Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallback p0, int p1);

		/// <summary>
		/// scanRfid has the signature "()V" and returns nothing. Unlike StartInventory, StartRead
		/// or InventorySingle, it gives the caller no int status to check after the call.
		/// </summary>
		[Register ("scanRfid", "()V", "GetScanRfidHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		void ScanRfid ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='sendCommand' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("sendCommand", "([B)I", "GetSendCommand_arrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SendCommand (byte[] p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setCustomRegion' and count(parameter)=5 and parameter[1][@type='byte'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int']]"
		[Register ("setCustomRegion", "(BIIII)I", "GetSetCustomRegion_BIIIIHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SetCustomRegion (sbyte p0, int p1, int p2, int p3, int p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setDwellTime' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setDwellTime", "(I)I", "GetSetDwellTime_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SetDwellTime (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setFocus' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setFocus", "(I)I", "GetSetFocus_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SetFocus (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setFrequencyRegion' and count(parameter)=3 and parameter[1][@type='byte'] and parameter[2][@type='byte'] and parameter[3][@type='byte']]"
		[Register ("setFrequencyRegion", "(BBB)I", "GetSetFrequencyRegion_BBBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SetFrequencyRegion (sbyte p0, sbyte p1, sbyte p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setOtgEnable' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setOtgEnable", "(Z)Z", "GetSetOtgEnable_ZHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		bool SetOtgEnable (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setOutputPower' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("setOutputPower", "(B)I", "GetSetOutputPower_BHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SetOutputPower (sbyte p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setProfile' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("setProfile", "(B)I", "GetSetProfile_BHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SetProfile (sbyte p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setRange' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setRange", "(I)I", "GetSetRange_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SetRange (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='setScanInterval' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setScanInterval", "(I)I", "GetSetScanInterval_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int SetScanInterval (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='startInventory' and count(parameter)=1 and parameter[1][@type='byte']]"
		[Register ("startInventory", "(B)I", "GetStartInventory_BHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int StartInventory (sbyte p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='startInventoryLed' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;']]"
		[Register ("startInventoryLed", "(ILjava/util/List;)I", "GetStartInventoryLed_ILjava_util_List_Handler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int StartInventoryLed (int p0, global::System.Collections.Generic.IList<string> p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='startRead' and count(parameter)=0]"
		[Register ("startRead", "()I", "GetStartReadHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int StartRead ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='stopInventory' and count(parameter)=0]"
		[Register ("stopInventory", "()I", "GetStopInventoryHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int StopInventory ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='stopInventoryLed' and count(parameter)=0]"
		[Register ("stopInventoryLed", "()V", "GetStopInventoryLedHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		void StopInventoryLed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='tag6BCallback' and count(parameter)=1 and parameter[1][@type='com.lorrora.usdk.rfid.aidl.ITag6BCallback']]"
		[Register ("tag6BCallback", "(Lcom/lorrora/usdk/rfid/aidl/ITag6BCallback;)V", "GetTag6BCallback_Lcom_lorrora_usdk_rfid_aidl_ITag6BCallback_Handler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		void Tag6BCallback (global::Com.Lorrora.Usdk.Rfid.Aidl.ITag6BCallback p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='unregisterCallback' and count(parameter)=2 and parameter[1][@type='com.lorrora.usdk.rfid.aidl.IRfidCallback'] and parameter[2][@type='int']]"
		[Register ("unregisterCallback", "(Lcom/lorrora/usdk/rfid/aidl/IRfidCallback;I)V", "GetUnregisterCallback_Lcom_lorrora_usdk_rfid_aidl_IRfidCallback_IHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		void UnregisterCallback (global::Com.Lorrora.Usdk.Rfid.Aidl.IRfidCallback p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='writeEpc' and count(parameter)=3 and parameter[1][@type='byte'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("writeEpc", "(B[B[B)I", "GetWriteEpc_BarrayBarrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int WriteEpc (sbyte p0, byte[] p1, byte[] p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='writeEpcString' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("writeEpcString", "(Ljava/lang/String;Ljava/lang/String;)I", "GetWriteEpcString_Ljava_lang_String_Ljava_lang_String_Handler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int WriteEpcString (string p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='writeTag' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte'] and parameter[4][@type='byte'] and parameter[5][@type='byte'] and parameter[6][@type='byte[]']]"
		[Register ("writeTag", "(Ljava/lang/String;[BBBB[B)I", "GetWriteTag_Ljava_lang_String_arrayBBBBarrayBHandler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int WriteTag (string p0, byte[] p1, sbyte p2, sbyte p3, sbyte p4, byte[] p5);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.impl']/interface[@name='RFIDFactory']/method[@name='writeTagByTid' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte'] and parameter[3][@type='byte'] and parameter[4][@type='byte[]'] and parameter[5][@type='java.lang.String']]"
		[Register ("writeTagByTid", "(Ljava/lang/String;BB[BLjava/lang/String;)I", "GetWriteTagByTid_Ljava_lang_String_BBarrayBLjava_lang_String_Handler:Com.Lorrora.Usdk.Impl.IRFIDFactoryInvoker, BelviRia")]
		int WriteTagByTid (string p0, sbyte p1, sbyte p2, byte[] p3, string p4);
	}
}
