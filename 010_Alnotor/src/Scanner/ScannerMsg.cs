/*
 * Wraps the native SSI2 scanner driver for Windows CE and turns its window-message notifications
 * into a .NET event. A ScannerMsg is a hidden MessageWindow whose handle a caller registers with
 * SSI_Register, along with the message number WM_READMSG. When the driver posts that message with
 * SM_DATAREADY in WParam, WndProc raises OnScannerReader. The subscriber then calls SSI_GetData,
 * and optionally SSI_ReadOK, SSI_GetBarcodeName and SSI_ResetData, to fetch the read and
 * acknowledge it. The nested enums and structs mirror native values and layouts that the driver
 * calls pass across the interop boundary.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Text;
using System.Runtime.InteropServices;
using Alnotor.Barcoding;

namespace Scanner
{
    /// <summary>
    /// The handle comes from MessageWindow and is valid once the base constructor has run. That is
    /// why subclasses can call SSI_Register from their own constructors.
    /// </summary>
    public class ScannerMsg : MessageWindow
    {
        /// <summary>
        /// This is the start of the Windows WM_USER range for application-defined messages. The
        /// same number must be given to SSI_Register and matched in WndProc.
        /// </summary>
        public const int WM_READMSG = 0x0400;

        /// <summary>
        /// Values the driver places in WParam of WM_READMSG. Only SM_DATAREADY is acted on.
        /// </summary>
        public enum ScannerMessage
        {
            SM_DATAREADY = 0x0002
        }

        /// <summary>
        /// Argument values for SSI_ReadOK. BothRemind equals SoundRemind | QuiverRemind (0x01 |
        /// 0x02 = 0x03).
        /// </summary>
        public enum ScannerOK
        {
            SoundRemind = 0x01,
            QuiverRemind = 0x02,
            BothRemind = 0x03
        }

        /// <summary>
        /// Values of BARCODE.type. Callers compare that uint field against these after a cast, as
        /// the AutoID7 scanner does for BCT_EAN_128.
        /// </summary>
        public enum BarcodeType
        {
            BCT_CODE_39 = 0x00,
            BCT_CODABAR = 0x01,
            BCT_CODE_128 = 0x02,
            BCT_DISCRETE_2OF5 = 0x03,
            BCT_INTERLEAVED_2OF5 = 0x04,
            BCT_CODE_93 = 0x05,

            BCT_UPC_A = 0x06,
            BCT_UPC_A_2SUPPS = 0x07,
            BCT_UPC_A_5SUPPS = 0x08,
            BCT_UPC_E0 = 0x09,
            BCT_UPC_E0_2SUPPS = 0x0A,
            BCT_UPC_E0_5SUPPS = 0x0B,
            BCT_EAN_8 = 0x0C,
            BCT_EAN_13 = 0x0D,
            BCT_EAN_13_2SUPPS = 0x0E,
            BCT_EAN_13_5SUPPS = 0x0F,
            BCT_MSI_PLESSEY = 0x10,
            BCT_EAN_128 = 0x11,
            BCT_UPC_E1 = 0x12,
            BCT_UPC_E1_2SUPPS = 0x13,
            BCT_UPC_E1_5SUPPS = 0x14,
            BCT_TRIOPTIC_CODE_39 = 0x15,
            BCT_BOOKLAND_EAN = 0x16,
            BCT_COUPON_CODE = 0x17,
            BCT_RSS_14 = 0x18,
            BCT_RSS_LIMITED = 0x19,
            BCT_RSS_EXPANDED = 0x1A,
            BCT_CODE_11 = 0x1B,
            BCT_CODE_32 = 0x1C,
            BCT_CODE_39_FULLASCII = 0x1D,
            BCT_ISBT_128 = 0x1E,
            BCT_UNIDENTIFY = 0x1F
        }

        /// <summary>
        /// Filled by SSI_GetData through a ref parameter. The field order and types must match the
        /// native structure, or type, len and code will be read from the wrong offsets.
        /// </summary>
        public struct BARCODE
        {
            public uint type;
            public uint len;
            /// <summary>
            /// Marshalled as a fixed 64-character buffer inside the struct rather than as a
            /// pointer. This constant is part of the struct's size, and the string ends at the
            /// first NUL.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string code;
        };


        /// <summary>
        /// Текстовая заглушка сканера
        /// </summary>
        public delegate void ScannerReader(object sender, EventArgs e);

        /// <summary>
        /// The form is only stored; MessageWindow creates the window itself.
        /// </summary>
        public ScannerMsg(Form msgform)
        {
            this.msgform = msgform;
        }

        /// <summary>
        /// Returns false when the driver refuses the handle. In that case no WM_READMSG
        /// notifications will arrive.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_Register(IntPtr hWnd, uint msgID);

        [DllImport("SSI2.dll")]
        public static extern void SSI_Unregister(IntPtr hWnd, uint msgID);

        /// <summary>
        /// Callers treat a false result as there being no more reads, which ends the drain loop in
        /// the AutoID7 scanner.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetData(ref BARCODE BarCode);

        /// <summary>
        /// The StringBuilder is marshalled as a writable buffer. Its length must already be set,
        /// and len should pass that capacity so the driver knows how much it may write.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetBarcodeName(StringBuilder buffer, int len);

        [DllImport("SSI2.dll")]
        public static extern void SSI_ResetData();

        [DllImport("SSI2.dll")]
        public static extern bool SSI_IsDataReady();

        /// <summary>
        /// Takes one of the ScannerOK values cast to uint.
        /// </summary>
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
        /// Sends raw command bytes. len gives how many bytes of the array to use.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_SendCommandString(byte[] command, int len);

        /// <summary>
        /// SSI_GetParams, SSI_SetParams and SSI_GetFactoryDefault all exchange the whole
        /// SCANNER_PARAMS block by reference.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetParams(ref SCANNER_PARAMS Params);

        [DllImport("SSI2.dll")]
        public static extern bool SSI_SetParams(ref SCANNER_PARAMS Params);

        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetFactoryDefault(ref SCANNER_PARAMS Params);


        /// <summary>
        /// Every setting is one byte, and the struct's sequential layout is what the driver reads
        /// and writes. Adding, removing or reordering fields shifts every later setting and breaks
        /// all three parameter calls.
        /// </summary>
        public struct SCANNER_PARAMS
        {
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
        /// Dispatches on the message number first and then on WParam. Unrelated messages fall
        /// straight through to the base handler.
        /// </summary>
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            switch (msg.Msg)
            {
                case ScannerMsg.WM_READMSG:
                    {
                        // WParam holds the driver's sub-code, such as SM_DATAREADY.
                        switch (msg.WParam.ToInt32())
                        {
                            case (int)ScannerMessage.SM_DATAREADY:
                                {
                                    // Raised only when a subscriber is attached.
                                    ScannerReader handler = OnScannerReader;
                                    if (handler != null)
                                        handler(this, new EventArgs());
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }

            // Every message, including handled ones, still reaches MessageWindow's default
            // processing.
            base.WndProc(ref msg);
        }


        /// <summary>
        /// Raised synchronously inside WndProc on the window's thread. A slow handler delays
        /// processing of later messages.
        /// </summary>
        public event ScannerReader OnScannerReader;

        /// <summary>
        /// Set from the constructor argument, which the AutoID7 scanner passes as null.
        /// </summary>
        private System.Windows.Forms.Form msgform;
    }

}
