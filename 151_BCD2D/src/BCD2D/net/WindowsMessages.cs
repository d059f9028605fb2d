/*
 * Collects the integer codes used around the scanner: window key message IDs, wakeup bits, barcode
 * symbology numbers and read result codes. The symbology and result codes appear twice, as the
 * CODETYPE and ERRORCODE enums and as int constants with equal values. A raw int from elsewhere
 * can therefore be compared with a constant directly or cast to an enum.
 */
namespace BCD2D.net
{
    internal class WindowsMessages
    {       
         

        /// <summary>
        /// Values run contiguously from 0 to 20, matching the int constants below, with 0xFF
        /// reserved for an unrecognised type.
        /// </summary>
        public enum CODETYPE
        {
            EAN_13__UPC_A = 0,
            EAN_8__JAN_8 = 1,
            UPC_E = 2,
            CODE39 = 3,
            CODABAR__NW7 = 4,
            MATRIX2OF5 = 5,
            INDURSTRIAL2OF5 = 6,
            INTERLEAVED2OF5 = 7,
            CODE128__UCC_EAN_128 = 8,
            CODE93 = 9,
            CODE11 = 10,
            MSI__PLESSEY = 11,
            CHINA_POSTAGE__DATALOGIC25 = 12,
            KOREA_CODE35 = 13,
            CODE4 = 14,
            CODE32__ITALIAN_PHARMACY = 15,
            ISBN = 16, 
            EAN_8_CONVERTToEAN_13 = 17,
            UPC_E_CONVERTToUPC_A = 18,
            UPC_EAN_ADD_ON2__5 = 19,
            IATA_25 = 20,
            UNKNOW_TYPE = 0xFF
        }

        public enum ERRORCODE
        {
            //SCAN ERRODCODE
            SUCCESSED_TO_READ = 0x00,
            /// <summary>
            /// DECODE_FAILED's value 0x40 equals LRSCAN_WAKEUP below, and FAILED_TO_READ equals
            /// ISBN, so a bare number only has meaning within its own group.
            /// </summary>
            FAILED_TO_READ = 0x10,
            WRONG_TYPE_TO_READ = 0x20,
            UNKNOW_TO_READ = 0x30,
            DECODE_FAILED = 0x40,   
        } 

        /// <summary>
        /// These are the standard Windows key message identifiers.
        /// </summary>
        public const int WM_KEYDOWN = 0x0100;

        public const int WM_KEYUP = 0x0101;

        public const int WM_CHAR = 0x0102;

        public const int WM_SYSKEYDOWN = 0x0104;

        public const int WM_SYSKEYUP = 0x0105;

        public const int WM_SYSCHAR = 0x0106;



        public const int UNKNOW_TYPE = 0xFF;

        //Data and wakeup messages
        public const int F1KEY_WAKEUP = 0x04;
        /// <summary>
        /// Each wakeup value is a separate bit from 0x04 to 0x40, so several can be combined with |
        /// and tested with &amp;.
        /// </summary>
        public const int F2KEY_WAKEUP = 0x08;
        public const int F3KEY_WAKEUP = 0x10;
        public const int F4KEY_WAKEUP = 0x20;
        public const int LRSCAN_WAKEUP = 0x40;

        public const int EAN_13__UPC_A = 0x00;
        public const int EAN_8__JAN_8 = 0x01;
        public const int UPC_E = 0x02;
        public const int CODE39 = 0x03;
        public const int CODABAR__NW7 = 0x04;
        public const int MATRIX2OF5 = 0x05;
        public const int INDURSTRIAL2OF5 = 0x06;
        public const int INTERLEAVED2OF5 = 0x07;
        public const int CODE128__UCC_EAN_128 = 0x08;
        public const int CODE93 = 0x09;
        public const int CODE11 = 0x0A;
        public const int MSI__PLESSEY = 0x0B;
        public const int CHINA_POSTAGE__Datalogic25 = 0x0C;
        public const int KOREA_CODE35 = 0x0D;
        public const int CODE4 = 0x0E;
        public const int CODE32__Italian_Pharmacy = 0x0F;
        public const int ISBN = 0x10; 
        public const int EAN_8_ConvertToEAN_13 = 0x11;
        public const int UPC_E_ConvertToUPC_A = 0x12;
        public const int UPC_EAN_Add_ON2__5 = 0x13;
        public const int IATA_25 = 0x14;  


        //Message Code
        public const int SUCCESSED_TO_READ = 0x00;
        public const int FAILED_TO_READ = 0x10;
        public const int WRONG_TYPE_TO_READ = 0x20;
        public const int UNKNOW_TO_READ = 0x30;

        public const int DECODE_FAILED = 0x40;  
    }
}
