/*
 * Wraps the native SSI2.dll scanner interface: static P/Invoke entry points, the enums and structs
 * they exchange, and a MessageWindow that turns driver notifications into a managed event. A
 * caller registers the window handle with SSI_Register, using WM_READMSG as the message ID. The
 * driver then posts that message with SM_DATAREADY in wParam, and WndProc raises OnScannerReader.
 * The handler pulls each read with SSI_GetData, acknowledges it with SSI_ReadOK and clears it with
 * SSI_ResetData. Struct layouts must match the native side field for field.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;


namespace Scanner
{

    public class ScannerMsg : MessageWindow
    {
        private System.Windows.Forms.Form msgform;



        /// <summary>
        /// Every import binds to SSI2.dll by name, so a call fails when first made on a device
        /// without it. msgID is the message the driver posts, and must equal WM_READMSG for WndProc
        /// to react.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_Register(IntPtr hWnd, uint msgID);
        [DllImport("SSI2.dll")]
        public static extern void SSI_Unregister(IntPtr hWnd, uint msgID);
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetData(ref BARCODE BarCode);
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetBarcodeName(System.Text.StringBuilder buffer, int len);
        [DllImport("SSI2.dll")]
        public static extern void SSI_ResetData();
        [DllImport("SSI2.dll")]
        public static extern bool SSI_IsDataReady();
        /// <summary>
        /// type takes ScannerOK values; the scanner windows pass 1, SoundRemind.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern void SSI_ReadOK(uint type);
        [DllImport("SSI2.dll")]
        public static extern bool SSI_StartScan();
        [DllImport("SSI2.dll")]
        public static extern bool SSI_StopScan();
        [DllImport("SSI2.dll")]
        public static extern bool SSI_SendCommandString(byte[] command, int len);

        /// <summary>
        /// SSI_GetParams, SSI_SetParams and SSI_GetFactoryDefault exchange the whole SCANNER_PARAMS
        /// block by reference.
        /// </summary>
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetParams(ref SCANNER_PARAMS Params);
        [DllImport("SSI2.dll")]
        public static extern bool SSI_EnableScan();
        [DllImport("SSI2.dll")]
        public static extern bool SSI_DisableScan();
        [DllImport("SSI2.dll")]
        public static extern bool SSI_SetParams(ref SCANNER_PARAMS Params);
        [DllImport("SSI2.dll")]
        public static extern bool SSI_GetFactoryDefault(ref SCANNER_PARAMS Params);


        /// <summary>
        /// Values 0 to 5 are explicit and the rest count on implicitly, so BCT_UPC_A is 6 and
        /// BCT_ISBT_128 is 30. Inserting or reordering members shifts those values, while
        /// BCT_UNIDENTIFY stays pinned at 31.
        /// </summary>
        public enum BarcodeType
        {
            BCT_CODE_39 = 0,
            BCT_CODABAR = 1,
            BCT_CODE_128 = 2,
            BCT_DISCRETE_2OF5 = 3,
            BCT_INTERLEAVED_2OF5 = 4,
            BCT_CODE_93 = 5,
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

            BCT_UNIDENTIFY = 31
        }
        /// <summary>
        /// Bit flags: BothRemind 0x03 is SoundRemind 0x01 combined with QuiverRemind 0x02.
        /// </summary>
        public enum ScannerOK
        {
            SoundRemind = 0x01,
            QuiverRemind = 0x02,
            BothRemind = 0x03
        }
        public enum ScannerMessage
        {
            SM_DATAREADY = 0x02
        }
        /// <summary>
        /// 0x400 is 1024, the same ID the scanner windows pass to SSI_Register; the two must stay
        /// equal.
        /// </summary>
        public const int WM_READMSG = 0x400;
        /// <summary>
        /// Laid out sequentially: a 32-bit type, a 32-bit length, then an inline string.
        /// </summary>
        public struct BARCODE
        {
            public UInt32 type;  //条码类型
            public uint len;
            /// <summary>
            /// ByValTStr with SizeConst 64 reserves 64 characters inline, so code holds at most 63
            /// characters plus its terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string code;
        };

        public delegate void ScannerReader(object sender, EventArgs e); //定义委托类型
        /// <summary>
        /// Raised from WndProc, so handlers run on the thread that owns the message window.
        /// </summary>
        public event ScannerReader OnScannerReader; //定义事件 

        /// <summary>
        /// Every field is one byte laid out in declared order, so adding, removing or reordering a
        /// field shifts every value after it against the native block.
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
            public byte Decode_UPC_EAN_Supplementals;// 最多5位
            public byte Decode_UPC_EAN_SupplementalRedundancy;// 最多重复扫描次数
            public byte Transmit_UPC_A_CheckDigit;//输出检查位
            public byte Transmit_UPC_E_CheckDigit;
            public byte Transmit_UPC_E1_CheckDigit;
            public byte UPC_A_Preamble;
            public byte UPC_E_Preamble;
            public byte UPC_E1_Preamble;
            public byte Convert_UPC_E_to_A;
            public byte Convert_UPC_E1_to_A;
            public byte EAN_8_ZeroExtend;
            public byte Convert_EAN_8_to_EAN_13_Type;
            /// <summary>
            /// The code only notes the range 0 to 3 for this level.
            /// </summary>
            public byte UPC_EAN_SecurityLevel;//0~3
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
        };
        /// <summary>
        /// The scanner windows in AutoIDMobileComputer pass null here.
        /// </summary>
        public ScannerMsg(System.Windows.Forms.Form msgform)
        {
            this.msgform = msgform;
        }

        protected override void WndProc(ref Message msg)
        {
            int message = msg.Msg;
            // Any other message, and WM_READMSG with any other wParam, gets base handling only.
            if (message == WM_READMSG)
            {
                if (msg.WParam == (IntPtr)ScannerMessage.SM_DATAREADY)
                {
                    // Raised only when a handler is attached, which it is not when SSI_Register
                    // fails but messages still arrive.
                    ScannerReader handler = OnScannerReader;
                    if (handler != null)
                        handler(this, new EventArgs());
                }
            }
            // Every message, including handled scanner notifications, continues to the base
            // MessageWindow handler.
            base.WndProc(ref msg);

        }




    }
}
