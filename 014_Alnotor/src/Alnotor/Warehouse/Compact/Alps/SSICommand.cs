/*
 * One-byte opcode constants for the SSI command set, gathered in one place so that the code
 * sending commands and the code parsing replies share the same values. Because they are const
 * bytes, they can be used directly as case labels when switching on a received opcode, and each
 * fits in a single byte of a buffer.
 */
using Java.Lang;
using Newtonsoft.Json.Serialization;

namespace Alnotor.Warehouse.Compact.Alps
{
    static class SSICommand
    {
        public const byte AimOff = 0xC4;
        public const byte AimOn = 0xC5;
        public const byte Beep = 0xE6;
        public const byte CmdAck = 0xD0;
        public const byte CmdNak = 0xD1;
        public const byte DecodeData = 0xF3;
        public const byte Event = 0xF6;
        public const byte LedOff = 0xE8;
        public const byte LedOn = 0xE7;
        public const byte ParamDefaults = 0xC8;
        public const byte ParamRequest = 0xC7;
        public const byte ParamSend = 0xC6;
        public const byte ReplyRevision = 0xA4;
        public const byte RequestRevision = 0xA3;
        public const byte ScanDisable = 0xEA;
        public const byte ScanEnable = 0xE9;
        public const byte Sleep = 0xEB;
        public const byte StartDecode = 0xE4;
        public const byte StopDecode = 0xE5;
        public const byte WakeUp = 0xFF;
        public const byte ManufactureInfoRequest = 0xb7;
    }
}
