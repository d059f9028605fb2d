namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Opcode bytes for the scanner's serial command protocol; each value must match what the scan
    /// engine expects, so never renumber them.
    /// </summary>
    static class SSICommand
    {
        /// <summary>
        /// Fields are static but not readonly, so any caller can overwrite a code for the whole
        /// process.
        /// </summary>
        public static byte StartDecode = (byte)228;
        public static byte Beep = (byte)230;
        public static byte StopDecode = (byte)229;
        public static byte DecodeData = (byte)243;	// DECODE DATA
        /// <summary>
        /// 255 is the highest value a byte can hold; the double cast changes nothing.
        /// </summary>
        public static byte WakeUp = (byte)(byte)255;	// WAKE UP
        public static byte Sleep = (byte)235;	// SLEEP
        /// <summary>
        /// Ack and Nak are reply codes read from the engine, not commands sent to it.
        /// </summary>
        public static byte CmdAck = (byte)208;	// COMMAND ACKNOWLEDGEMENT
        public static byte CmdNak = (byte)209;	// COMMAND NEGATIVE ACKNOWLEDGEMENT
        public static byte Event = (byte)246;	// EVENT
        public static byte RequestRevision = (byte)163;	// REQUEST REVISION
        public static byte ReplyRevision = (byte)164;	// REPLY REVISION
        public static byte ParamSend = (byte)198;	// PARAMETER SEND
        public static byte ParamRequest = (byte)199;	// PARAMETER REQUEST
        public static byte ParamDefaults = (byte)200;	// SET FACTORY DEFAULTS
        public static byte AimOn = (byte)197;	// AIM ON
        public static byte AimOff = (byte)196;	// AIM OFF
        public static byte LedOn = (byte)231;	// LED ON
        public static byte LedOff = (byte)232;	// LED OFF
        public static byte ScanDisable = (byte)234;	// SCAN DISABLE DRIVER
        public static byte ScanEnable = (byte)233;	// SCAN ENABLE DRIVER
       
    }
}
