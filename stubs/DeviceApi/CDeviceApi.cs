// Stand-in for Point Mobile's DeviceApi (CDeviceApi, the terminal's device functions): only the member 105's PM260
// driver calls, the serial number. No terminal is attached to these machines, so the stand-in plays one whose serial
// number a test sets.
using System;
using System.Runtime.InteropServices;

namespace DeviceApi
{
    public class CDeviceApi
    {
        public static string SerialNumber = "PM26012345";

        /// <summary>Writes the serial number as a zero-terminated ASCII string into buffer.</summary>
        public bool aDeviceGetSerialNumber(IntPtr buffer, uint size)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(SerialNumber + "\0");
            if (SerialNumber == null || bytes.Length > size)
                return false;
            Marshal.Copy(bytes, 0, buffer, bytes.Length);
            return true;
        }
    }
}
