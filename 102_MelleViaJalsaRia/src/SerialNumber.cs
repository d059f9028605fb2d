/*
 * Reads and writes the serial number stored in a CP210x device through native functions from
 * CP210xManufacturing.dll. Each public method opens the device by index through OpenAndValidate,
 * makes one native call with the returned handle and then closes it. A missing library or a device
 * count of zero surfaces as an exception from OpenAndValidate before any handle is opened.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MelleVia.JalsaRia
{
    public static class SerialNumber
    {
            private const string CP210xManu = "CP210xManufacturing.dll";

            [DllImport(CP210xManu, EntryPoint = "CP210x_GetNumDevices")]
            private static extern int getNumberOfDevices([In, Out]ref uint deviceNumb);

            [DllImport(CP210xManu, EntryPoint = "CP210x_Open")]
            private static extern int open([In]uint deviceNumb, [In, Out]ref IntPtr deviceHandle);

            [DllImport(CP210xManu, EntryPoint = "CP210x_Close")]
            private static extern int close([In]IntPtr deviceHandle);

            [DllImport(CP210xManu, EntryPoint = "CP210x_GetDeviceSerialNumber", CharSet = CharSet.Ansi)]
            private static extern int getDeviceSerialNumber([In, Out]IntPtr deviceHandle, [In, Out]StringBuilder Product, [In, Out]ref byte Length, [In, Out]bool ConvertToASCII);

            [DllImport(CP210xManu, EntryPoint = "CP210x_SetSerialNumber", CharSet = CharSet.Ansi)]
            private static extern int setSerialNumber([In, Out]IntPtr deviceHandle, [In, Out]StringBuilder Product, [In, Out]byte Length, [In, Out]bool bConvertToUnicode);

            [DllImport(CP210xManu, EntryPoint = "CP210x_GetDeviceVid")]
            private static extern int getDeviceVid([In, Out]ref IntPtr deviceHandle, [In, Out]ref ushort Vid);

            [DllImport(CP210xManu, EntryPoint = "CP210x_GetDevicePid")]
            private static extern int getDevicePid([In, Out]IntPtr deviceHandle, [In, Out]ref ushort Pid);

            public static string GetSN(uint deviceNumber = 0)
            {
                var deviceHandle = OpenAndValidate(deviceNumber);

                var sb = new StringBuilder(255);
                // Passed by ref as the buffer capacity, 255, matching the StringBuilder's size.
                byte strlen = 255;
                getDeviceSerialNumber(deviceHandle, sb, ref strlen, true);
                close(deviceHandle);

                return sb.ToString();
            }

            public static void SetSN(string serial, uint deviceNumber = 0)
            {
                var deviceHandle = OpenAndValidate(deviceNumber);

                var sb = new StringBuilder(serial);
                // The length is the character count cast to a byte, so a serial longer than 255
                // characters wraps.
                byte strlen = (byte)sb.Length;
                setSerialNumber(deviceHandle, sb, strlen, true);
                close(deviceHandle);
            }

            /// <returns>адрес устройства</returns>
            private static IntPtr OpenAndValidate(uint deviceNumber)
            {
                uint numDevs = 0;
                try
                {
                    // Only this first native call is wrapped, since it is the first to load the
                    // library; once it succeeds, later calls find the library already loaded.
                    getNumberOfDevices(ref numDevs);
                }
                catch (DllNotFoundException ex)
                {
                    throw new DllNotFoundException("Не найдена библиотека считывателя - CP210xManufacturing.dll, проверьте наличие библиотеки в папке с программой", ex); 
                }

                // With zero attached devices this stops here, before any open is tried.
                if (numDevs < 1)
                {
                    throw new InvalidOperationException("Не найден ни один подключённый считыватель");
                }

                IntPtr deviceHandle = IntPtr.Zero;
                // open fills deviceHandle by ref; the calling method owns the handle and passes it
                // to close.
                open(deviceNumber, ref deviceHandle);
                return deviceHandle;
            }
        }

}
