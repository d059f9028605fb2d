/*
 * Declares P/Invoke entry points into DS_CommonAPI.dll for device functions such as vibration, RF,
 * WLAN and LED power, model and reader queries, key remapping and reboot, along with the enums
 * they take and return. The class has no access modifier, so it is internal to its assembly.
 */
using System.Runtime.InteropServices;

namespace DSCommonAPI
{
    class DS_CommonAPI
    {
        public enum DS_READER_TYPE
        {
            /// <summary>
            /// Values run from UNKNOWN at -1 and SCANNER at 0 up to MAX_READER at 6, which equals
            /// the number of real reader types.
            /// </summary>
            UNKNOWN = -1,
            SCANNER,
            IMAGER,
            IMAGER_GEN6,
            IMAGER_SE4500,
            SCANNER_N4313,
            IMAGER_SE4750,
            MAX_READER
        } ;
        public enum DS_MODELTYPE
        {
            DS_TYPE_ERROR = -1,
            /// <summary>
            /// DS_3 is fixed at 1, so DS_7, DS_31 and DS_5 take 2, 3 and 4.
            /// </summary>
            DS_3 = 1,   // Ds3310
            DS_7,       // DS7200/6200
            DS_31,
            DS_5,
        }
        public enum DS_KEY_MODE
        {
            /// <summary>
            /// Modes are numbered 1, 2 and 3.
            /// </summary>
            VKEY_MODE = 1,
            FKEY_MODE,
            AKEY_MODE
        };
        /// <summary>
        /// Bool returns use the default 4-byte Win32 BOOL marshalling, and the explicit
        /// MarshalAs(UnmanagedType.Bool) on some parameters matches that default.
        /// </summary>
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPISetVibrator(int nTime);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPISetRFPower(bool bPwrOn);
        /// <summary>
        /// The ref bool parameters receive the current power state from the native side.
        /// </summary>
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIGetRFPower(ref bool pbPwrState);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPISetCameraFlashOnOff([MarshalAs(UnmanagedType.Bool)] bool bOn);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPISetWLANPower([MarshalAs(UnmanagedType.Bool)] bool bPwrOn);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIGetWLANPower(ref bool pbPwrState);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPISetFrontLEDOnOff([MarshalAs(UnmanagedType.Bool)] bool bOn);
        [DllImport("DS_CommonAPI.dll")]
        public static extern DS_MODELTYPE DSAPIGetModel();
        [DllImport("DS_CommonAPI.dll")]
        public static extern DS_READER_TYPE DSAPIGetBarcodeType();
        
        // Key mapping flags
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIKeyMapping_RegisterKey(int nVKey, int nVKeyNew);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIKeyMapping_UnregisterKey(int nVKey);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIKeyMapping_RegisterKeyA(DS_KEY_MODE enKeyMode, int nIndex, byte btKeyCode);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIKeyMapping_UnregisterKeyA(DS_KEY_MODE enKeyMode, int nIndex);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIBarcodeTraySCANKeyEnable(int nVKey, bool bEnable);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIKeyMapping_Flush(DS_KEY_MODE enKeyMode);
        [DllImport("DS_CommonAPI.dll")]
        public static extern bool DSAPIKeyMapping_Query(DS_KEY_MODE enKeyMode);

        //Device restart
        [DllImport("DS_CommonAPI.dll")]
        public static extern void DSAPIReboot();
    }
}
