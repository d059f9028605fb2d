/*
 * Wraps the scanner's native SSI2.dll for a message-only window and tells subscribers when a scan
 * is waiting. The window's handle is registered through SSI_Register with WM_READMSG. When the
 * native side posts that message with SM_DATAREADY in WParam, WndProc raises OnScannerReader. The
 * subscriber then pulls each result into a BARCODE with SSI_GetData and clears it with
 * SSI_ResetData. SCANNER_PARAMS and its three imports read, write or reset the scanner's settings
 * as one block.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;


namespace Scanner
{
    public class ScannerMsg : MessageWindow
    {
        #region Structure Barcode (for SSI_GetData)

        /// <summary>
        /// Members count up from 0 in declaration order, so BCT_CODABAR is 1 and BCT_EAN_128 is 17.
        /// Callers compare BARCODE.type against these numbers after an int cast, so inserting or
        /// reordering members changes which native code each name matches.
        /// </summary>
        public enum BarcodeType
        {
            BCT_CODE_39 = 0,
            BCT_CODABAR,
            BCT_CODE_128,
            BCT_DISCRETE_2OF5,
            BCT_INTERLEAVED_2OF5,
            BCT_CODE_93,
            BCT_UPC_A,
            BCT_UPC_A_2SUPPS,
            BCT_UPC_A_5SUPPS,
            BCT_UPC_E0,
            BCT_UPC_E0_2SUPPS,
            BCT_UPC_E0_5SUPPS,
            BCT_EAN_8,
            BCT_EAN_13,
            BCT_EAN_13_2SUPPS,
            BCT_EAN_13_5SUPPS,
            BCT_MSI_PLESSEY,
            BCT_EAN_128,
            BCT_UPC_E1,
            BCT_UPC_E1_2SUPPS,
            BCT_UPC_E1_5SUPPS,
            BCT_TRIOPTIC_CODE_39,
            BCT_BOOKLAND_EAN,
            BCT_COUPON_CODE,
            BCT_RSS_14,
            BCT_RSS_LIMITED,
            BCT_RSS_EXPANDED,
            BCT_CODE_11,
            BCT_CODE_32,
            BCT_CODE_39_FULLASCII,
            BCT_ISBT_128,
            BCT_UNIDENTIFY
        }

        /// <summary>
        /// Filled in place by SSI_GetData. The fields are marshalled in declaration order, and code
        /// arrives through a fixed 64-character inline buffer rather than a pointer.
        /// </summary>
        public struct BARCODE
        {
            public uint type;
            public uint len;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string code;
        }

        #endregion


        /// <summary>
        /// 0x0400 is WM_USER, the first value of the application-defined message range. The same
        /// constant must be given to SSI_Register and matched in WndProc, or ready notifications
        /// are never recognised.
        /// </summary>
        public const int WM_READMSG = 0x0400;

        private Form msgform;

        public delegate void ScannerReader(object sender, EventArgs e);
        /// <summary>
        /// Carries empty EventArgs, so a handler gets no barcode from the event itself and must
        /// fetch it with SSI_GetData. It runs on the thread that pumps this window's messages.
        /// </summary>
        public event ScannerReader OnScannerReader;


        /// <summary>
        /// Only this WParam value raises the event; WM_READMSG messages carrying any other WParam
        /// are ignored.
        /// </summary>
        public enum ScannerMessage
        {
            SM_DATAREADY = 2,
        };

        /// <summary>
        /// The values behave as flags: BothRemind 3 equals SoundRemind 1 plus QuiverRemind 2.
        /// </summary>
        public enum ScannerOK
        {
            SoundRemind = 1,
            QuiverRemind = 2,
            BothRemind = 3,
        }


        /// <summary>
        /// The MessageWindow base supplies Hwnd; the form is only stored here and may be null.
        /// </summary>
        public ScannerMsg(Form msgform)
        {
            this.msgform = msgform;
        }

        /// <summary>
        /// Every message, WM_READMSG included, is still passed to the base afterwards so default
        /// handling is kept.
        /// </summary>
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            switch (msg.Msg)
            {
                case WM_READMSG:
                    // OnScannerReader is raised only when a subscriber is attached.
                    ScannerReader handler = OnScannerReader;
                    // The handler was copied to a local first, so a subscriber removed between the
                    // null check and the call cannot cause a null invocation.
                    if ((int)msg.WParam == (int)ScannerMessage.SM_DATAREADY && handler != null)
                        handler(this, new EventArgs());
                    break;
            }

            base.WndProc(ref msg);
        }

        /// <summary>
        /// Its result reports whether notifications will arrive; a caller that subscribes only on
        /// true gets no events after a failed registration.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_Register(IntPtr hWnd, uint msgID);

        [DllImport("SSI2.dll")]
        public static extern void SSI_Unregister(IntPtr hWnd, uint msgID);

        /// <summary>
        /// Returns true while a result was copied into BarCode, so callers can loop until it
        /// returns false, calling SSI_ReadOK and SSI_ResetData after each item.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetData(ref BARCODE BarCode);

        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetBarcodeName(StringBuilder buffer, int len);

        [DllImport("SSI2.dll")]
        public static extern void SSI_ResetData();

        [DllImport("SSI2.dll")]
        public static extern bool SSI_IsDataReady();

        [DllImport("SSI2.dll")]
        public static extern void SSI_ReadOK(uint type);

        [DllImport("SSI2.dll")]
        public static extern bool SSI_EnableScan();

        [DllImport("SSI2.dll")]
        public static extern bool SSI_DisableScan();


        [DllImport("SSI2.dll")]
        public static extern bool SSI_StartScan();

        [DllImport("SSI2.dll")]
        public static extern bool SSI_StopScan();

        /// <summary>
        /// The length is passed separately from the array, so only the first len bytes of command
        /// are meant to be sent.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_SendCommandString(byte[] command, int len);

        #region Parameter Definition

        //For read and write parameter
        public struct SCANNER_PARAMS
        {
            /// <summary>
            /// All 95 fields are single bytes with no padding, and native code reads and writes
            /// them as one block. Their order and count therefore decide which setting each byte
            /// lands in.
            /// </summary>
            public byte BeeperVolume;
            public byte BeeperTone;
            public byte BeeperFrequencyAdjustment;
            public byte LaserOnTime;
            public byte AimDuration;
            public byte ScanAngle;
            public byte PowerMode;
            public byte TriggerMode;
            public byte TimeoutBetweenSameSymbol;
            public byte BeepAfterGoodDecode;
            public byte TransmitNoReadMessage;
            public byte ParameterScanning;
            public byte LinearCodeTypeSecurityLevels;
            public byte BidirectionalRedundancy;
            public byte UPC_A;
            public byte UPC_E;
            public byte UPC_E1;
            public byte EAN_8;
            public byte EAN_13;
            public byte Bookland_EAN;
            public byte Decode_UPC_EAN_Supplementals;
            public byte Decode_UPC_EAN_SupplementalRedundancy;
            public byte Transmit_UPC_A_CheckDigit;
            public byte Transmit_UPC_E_CheckDigit;
            public byte Transmit_UPC_E1_CheckDigit;
            public byte UPC_A_Preamble;
            public byte UPC_E_Preamble;
            public byte UPC_E1_Preamble;
            public byte Convert_UPC_E_to_A;
            public byte Convert_UPC_E1_to_A;
            public byte EAN_8_ZeroExtend;
            public byte Convert_EAN_8_to_EAN_13_Type;
            public byte UPC_EAN_SecurityLevel;
            public byte UCC_CouponExtendCode;
            public byte Code128;
            public byte UCC_EAN_128;
            public byte ISBT_128;
            public byte Code39;
            public byte TriopticCode39;
            public byte Covert_Code39_to_Code32;
            public byte Code32Prefix;
            public byte SetLengthForCode39;
            public byte SetLengthForCode39_2;
            public byte Code39CheckDigitVerification;
            public byte TransmitCode39CheckDigit;
            public byte Code39FullAsciiConversion;
            public byte Code93;
            public byte SetLengthForCode93;
            public byte SetLengthForCode93_2;
            public byte Code11;
            public byte SetLengthForCode11;
            public byte SetLengthForCode11_2;
            public byte Code11CheckDigitVerification;
            public byte TransmitCode11CheckDigit;
            public byte Interleaved_2_5;
            public byte SetLengthFor_I2_5;
            public byte SetLengthFor_I2_5_2;
            public byte I2_5_CheckDigitVerification;
            public byte Transmit_I2_5_CheckDigit;
            public byte Convert_I2_5_to_EAN_13;
            public byte Descrete_2_5;
            public byte SetLengthFor_D2_5;
            public byte SetLengthFor_D2_5_2;
            public byte Chinese_2_5;
            public byte Codabar;
            public byte SetLengthsForCodabar;
            public byte SetLengthsForCodabar_2;
            public byte CISI_Editing;
            public byte NOTIS_Editing;
            public byte MSI;
            public byte SetLengthsForMSI;
            public byte SetLengthsForMSI_2;
            public byte MSICheckDigits;
            public byte TransmitMSICheckDigit;
            public byte MSICheckDigitAlgorithm;
            public byte RSS_14;
            public byte RSS_Limited;
            public byte RSS_Expanded;
            public byte Covert_RSS_to_UPC_EAN;
            public byte TransmitCodeIDCharacter;
            public byte Prefix;
            public byte Suffix1;
            public byte Suffix2;
            public byte ScanDataTransmissionFormat;
            public byte BaudRate;
            public byte Parity;
            public byte SoftwareHandshaking;
            public byte DecodeDataPacketFormat;
            public byte HostSerialResponseTimeout;
            public byte StopBitSelect;
            public byte InterCharacterDelay;
            public byte HostCharacterTimeout;
            public byte DecodeEvent;
            public byte BootupEvent;
            public byte ParameterEvent;
        }

        /// <summary>
        /// Filling the struct here, changing some fields, then passing it to SSI_SetParams keeps
        /// every other setting at its current value instead of overwriting it with zeros.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetParams(ref SCANNER_PARAMS Params);


        [DllImport("SSI2.dll")]
        public static extern bool SSI_SetParams(ref SCANNER_PARAMS Params);


        /// <summary>
        /// Fills the same struct with the scanner's default values, which can then be written back
        /// with SSI_SetParams.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetFactoryDefault(ref SCANNER_PARAMS Params);

        #endregion
    }
}
