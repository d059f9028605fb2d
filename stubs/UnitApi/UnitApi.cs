// Stand-in for the Honeywell Dolphin UnitApi SDK (the terminal's unit functions: model name, manufacturing serial
// number, scanner engine type, buzzer): only the members 117's Honeywell 5100 driver calls. No terminal is attached
// to these machines, so the stand-in plays one: a test sets ModelName, SerialNumber and ScannerType; the buzzer is
// silent.
using System;
using System.Runtime.InteropServices;

namespace UnitApi
{
    public static class Functions
    {
        public static string ModelName = "", SerialNumber = "";

        /// <summary>The engine type number the driver reads (8: IT5100 imager, 20: SE955 laser).</summary>
        public static int ScannerType = 8;

        public static bool GetModelName(IntPtr buffer, int size)
        {
            return WriteString(buffer, size, ModelName);
        }

        public static bool GetMFGSerialNum(IntPtr buffer, int size)
        {
            return WriteString(buffer, size, SerialNumber);
        }

        public static bool GetScannerType(IntPtr buffer)
        {
            Marshal.WriteInt32(buffer, ScannerType);
            return true;
        }

        public static bool PlayBuzzer(UnitClasses._BUZZER_VOLUME volume, UnitClasses._BUZZER_SCALE scale, int duration)
        {
            return true;
        }

        private static bool WriteString(IntPtr buffer, int size, string value)
        {
            if (value == null || (value.Length + 1) * 2 > size)
                return false;
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value + "\0");
            Marshal.Copy(bytes, 0, buffer, bytes.Length);
            return true;
        }
    }
}

public static class UnitClasses
{
    public enum _BUZZER_VOLUME { BUZZER_VOLUME_OFF, BUZZER_VOLUME_QUIET, BUZZER_VOLUME_NORMAL, BUZZER_VOLUME_LOUD }

    public enum _BUZZER_SCALE { BUZZER_SCALE_C4, BUZZER_SCALE_A4, BUZZER_SCALE_B4, BUZZER_SCALE_C5, BUZZER_SCALE_A5 }
}
