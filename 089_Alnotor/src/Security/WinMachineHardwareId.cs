using System;
using Alnotor.Compact.Common;

namespace Alnotor
{
    /// <summary>
    /// Id of this Windows machine, sent as the device id by ClientAuthenticate.
    /// </summary>
    public static class WinMachineHardwareId
    {
        public static string Value()
        {
            return CRC32.GetCRC(Environment.MachineName.ToUpperInvariant()).ToString("X8");
        }

        public static string WinPrefixValue()
        {
            return "WIN-" + Value();
        }
    }
}
