/*
 * Declares the value types used with the Bluetooth explorer layer: result codes from connecting to
 * a stored connection, codes for Bluetooth profiles and SDP data elements, and structs describing
 * device addresses, UUIDs, service queries and connection records. None of these types holds
 * logic. The enums carry explicit numeric codes and the structs keep their fields in declaration
 * order, so any marshalled counterpart must match both.
 */
using System;

namespace Alnotor.Warehouse.Compact
{
    #region Constant

    /// <summary>
    /// Two code sets share this type: negative BTE_ERROR values for connection failures, and a run
    /// starting at Success for launch failures. BTE_ERROR_OK and Success are both 0, so either name
    /// matches a zero result. ErrorNameRegister through ErrorFindWindowClientService take the
    /// values 1 to 6 and never collide with the negative codes.
    /// </summary>
    public enum ConnectBTEResult
    {
        BTE_ERROR_OK = 0,
        BTE_ERROR_UNABLE_INIT_BTExplorer_API = -1,		// Can't inicialized library API
        BTE_ERROR_UNABLE_LOAD_CUSTOMER_DLL = -2,		// Can't loaded customer DLL
        BTE_ERROR_UNABLE_LOAD_ALL_PROCEDURES = -3,		// Can't loaded all procedure in DLL
        BTE_ERROR_CONNECTION_NOT_FOUND = -4,			// Can't found connection with name GET_CONNECTION
        BTE_ERROR_NOT_CONNECTED = -5,					// Connection not established
        BTE_ERROR_DISCONNECT = -6,						// Not a correct disconnect for connection

        /// <summary>
        /// Values are positional from zero and map one-to-one to the native ConnectBTE return codes; do
        /// not reorder or insert members. (Joined here from BTExplorer.cs, which declared them under the same
        /// enum name: ConnectBTE's codes for launching BTExplorer; Success is BTE_ERROR_OK.)
        /// </summary>
        Success = 0,
        ErrorNameRegister,
        ErrorLaunchBTExplorer,
        ErrorOpenProcess,
        ErrorGetSystemDirectory,
        ErrorCreateProcess,
        ErrorFindWindowClientService
    };


    /// <summary>
    /// BTP_PROFILE_UNKNOWN is -1, outside the 0 to 8 run of known profiles, so it cannot be used as
    /// a position in that range.
    /// </summary>
    public enum BTP_Profile_Type : int
    {
        BTP_PROFILE_SPP = 0,
        BTP_PROFILE_DUN = 1,
        BTP_PROFILE_FAX = 2,
        BTP_PROFILE_LAN = 3,
        BTP_PROFILE_FILE_TRANSFER = 4,
        BTP_PROFILE_HEADSET = 5,
        BTP_PROFILE_HEADSET_AUDIO_GATEWAY = 6,
        BTP_PROFILE_HANDS_FREE = 7,
        BTP_PROFILE_HANDS_FREE_AUDIO_GATEWAY = 8,
        BTP_PROFILE_UNKNOWN = -1,
    }

    public enum SDP_Data_Element_Type : int
    {
        deNIL = 0,
        deNULL = 1,
        deUnsignedInteger1Byte = 2,
        deUnsignedInteger2Bytes = 3,
        deUnsignedInteger4Bytes = 4,
        deUnsignedInteger8Bytes = 5,
        deUnsignedInteger16Bytes = 6,
        deSignedInteger1Byte = 7,
        deSignedInteger2Bytes = 8,
        deSignedInteger4Bytes = 9,
        deSignedInteger8Bytes = 10,
        deSignedInteger16Bytes = 11,
        deTextString = 12,
        deBoolean = 13,
        deURL = 14,
        deUUID_16 = 15,
        deUUID_32 = 16,
        deUUID_128 = 17,
        deSequence = 18,
        deAlternative = 19,
    }

    #endregion

    #region Structure type

    /// <summary>
    /// Sixteen fields hold the UUID bytes in a fixed order; under the default sequential layout for
    /// structs, declaration order is also memory order.
    /// </summary>
    public struct UUID_128
    {
        public Char UUID_Byte0;
        public Char UUID_Byte1;
        public Char UUID_Byte2;
        public Char UUID_Byte3;
        public Char UUID_Byte4;
        public Char UUID_Byte5;
        public Char UUID_Byte6;
        public Char UUID_Byte7;
        public Char UUID_Byte8;
        public Char UUID_Byte9;
        public Char UUID_Byte10;
        public Char UUID_Byte11;
        public Char UUID_Byte12;
        public Char UUID_Byte13;
        public Char UUID_Byte14;
        public Char UUID_Byte15;
    }

    public struct SDP_UUID_Entry
    {
        public SDP_Data_Element_Type SDP_Data_Element_Type;
        public UUID_128 UUID_Value;
    }

    /// <summary>
    /// Service is a raw pointer paired with the NumberServiceUUID count. The struct owns nothing it
    /// points at, so that memory must stay valid for as long as the query is used.
    /// </summary>
    public struct BTP_Service_Query
    {
        public BD_ADDR BD_ADDR;
        public UInt16 NumberServiceUUID;
        public IntPtr Service;
    }

    public struct BTP_Service_Info
    {
        public BTP_Profile_Type ProfileType;
        public Char MajorVersion;
        public Char MinorVersion;
        public IntPtr ServiceName;
        public UInt32 RFCOMMPort;
    }


    public struct BTP_Connection_Info
    {
        public UInt32 ConnectionID;
        public BD_ADDR BD_ADDR;
        public UInt32 RFCOMMPort;
        public Int32 LocalCOMPort;
        public Char MajorVersion;
        public Char MinorVersion;
        public UInt16 ConnectionAttributes;
        public BTP_Profile_Type ProfileType;
    }


    public struct BTP_Connection_Query
    {
        public UInt16 ConnectionAttributes;
    }

    /// <summary>
    /// The six address fields stay in declaration order, which sequential layout preserves.
    /// </summary>
    public struct BD_ADDR
    {
        public Char BD_ADDR0;
        public Char BD_ADDR1;
        public Char BD_ADDR2;
        public Char BD_ADDR3;
        public Char BD_ADDR4;
        public Char BD_ADDR5;
    }

    #endregion
}
