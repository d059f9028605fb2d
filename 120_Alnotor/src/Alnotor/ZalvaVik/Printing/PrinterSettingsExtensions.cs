/*
 * Copies a printer's DEVMODE configuration out of a PrinterSettings object as a byte array, and
 * writes such an array back, so a printer setup can be stored and restored. GetDevModeData takes a
 * global handle from GetHdevmode and locks it. It reads the DEVMODE header only to learn the full
 * block length, copies that many bytes and releases the handle. SetDevModeData copies bytes into a
 * new unmanaged block and hands it to SetHdevmode. DEVMODE and NativeMethods supply the interop
 * layout and the kernel32 lock calls this needs.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Alnotor.ZalvaVik.Printing
{
    public static class PrinterSettingsExtensions
    {
        public static byte[] GetDevModeData(this PrinterSettings settings)
        {
            byte[] res;
            IntPtr hDevMode;
            IntPtr pDevMode;

            // The work sits in the finally of an empty try after PrepareConstrainedRegions, so a
            // thread abort cannot interrupt it between getting the handle and reaching the nested
            // cleanup.
            RuntimeHelpers.PrepareConstrainedRegions();

            try
            {
            }
            finally
            {
                hDevMode = settings.GetHdevmode();
                try
                {
                    pDevMode = NativeMethods.GlobalLock(hDevMode);
                    try
                    {
                        DEVMODE devMode = (DEVMODE)Marshal.PtrToStructure(pDevMode, typeof(DEVMODE));
                        // The block holds the public DEVMODE fields plus the driver-private bytes
                        // after them. For example, dmSize 220 and dmDriverExtra 100 give a
                        // 320-byte copy.
                        int size = devMode.dmSize + devMode.dmDriverExtra;

                        res = new byte[size];
                        Marshal.Copy(pDevMode, res, 0, size);
                    }
                    finally
                    {
                        // Unlock runs even if the copy throws, which balances the GlobalLock.
                        NativeMethods.GlobalUnlock(hDevMode);
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(hDevMode);
                }
            }
            return res;
        }

        public static void SetDevModeData(this PrinterSettings settings, byte[] data)
        {
            IntPtr hglb;

            RuntimeHelpers.PrepareConstrainedRegions();

            try
            {
            }
            finally
            {
                // Expects bytes produced by GetDevModeData; a null array throws before anything is
                // allocated.
                hglb = Marshal.AllocHGlobal(data.Length);
                try
                {
                    Marshal.Copy(data, 0, hglb, data.Length);
                    settings.SetHdevmode(hglb);
                }
                finally
                {
                    // SetHdevmode copies the block into the settings, so the temporary buffer can
                    // be freed right after.
                    Marshal.FreeHGlobal(hglb);
                }
            }
        }
    }

    /// <summary>
    /// Sequential layout with Auto charset follows the Win32 DEVMODE field order; this code reads
    /// only dmSize and dmDriverExtra from it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct DEVMODE
    {
        /// <summary>
        /// Fixed lengths, in characters, of the inline device and form name buffers.
        /// </summary>
        private const int CCHDEVICENAME = 0x20;
        private const int CCHFORMNAME = 0x20;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHDEVICENAME)]
        public string dmDeviceName;
        public short dmSpecVersion;
        public short dmDriverVersion;
        public short dmSize;
        public short dmDriverExtra;
        public int dmFields;
        public int dmPositionX;
        public int dmPositionY;
        public ScreenOrientation dmDisplayOrientation;
        public int dmDisplayFixedOutput;
        public short dmColor;
        public short dmDuplex;
        public short dmYResolution;
        public short dmTTOption;
        public short dmCollate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCHFORMNAME)]
        public string dmFormName;
        public short dmLogPixels;
        public int dmBitsPerPel;
        public int dmPelsWidth;
        public int dmPelsHeight;
        public int dmDisplayFlags;
        public int dmDisplayFrequency;
        public int dmICMMethod;
        public int dmICMIntent;
        public int dmMediaType;
        public int dmDitherType;
        public int dmReserved1;
        public int dmReserved2;
        public int dmPanningWidth;
        public int dmPanningHeight;
    }

    public static class NativeMethods
    {
        private const String Kernel32 = "kernel32.dll";

        [DllImport(Kernel32, CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
        public static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport(Kernel32, CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true)]
        public static extern Boolean GlobalUnlock(IntPtr handle);

        [DllImport(Kernel32)]
        public static extern Boolean GlobalFree(IntPtr hMem);
    }

    public enum ScreenOrientation
    {
        Angle0 = 0,
        Angle90 = 1,
        Angle180 = 2,
        Angle270 = 3
    }
}
