// Stand-in for the Zebra.PrintingName library (UsbPrinterResolver), which opens a USB-attached printer's device for
// direct reading and writing. Here the printer's direct USB path is opened as a file (e.g. /dev/usb/lp0).
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace Zebra.PrintingName
{
    public static class UsbPrinterResolver
    {
        public static SafeFileHandle OpenUSBPrinter(string printerName, string directPrinterUSBPath, bool forReading, bool overlapped)
        {
            var stream = new FileStream(directPrinterUSBPath, FileMode.Open, forReading ? FileAccess.Read : FileAccess.ReadWrite, FileShare.ReadWrite);
            return stream.SafeFileHandle;
        }
    }
}
