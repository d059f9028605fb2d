using System;

namespace Alnotor.Barcoding
{
    /// <summary>
    /// A barcode read by the device scanner or typed fast enough to count as a scan (keyboard wedge).
    /// Written from its callers: the forms raise it from keyboard input, the scanners from their readers;
    /// a handler that consumes the code sets Handled.
    /// </summary>
    public class ScanEventArgs : EventArgs
    {
        public ScanEventArgs(string barcode, bool hardware)
            : this(barcode, (BarcodeType)(-1), hardware)
        {
        }

        public ScanEventArgs(string barcode, BarcodeType barcodeType, bool hardware)
        {
            BarcodeData = new BarcodeData(barcode, barcodeType, hardware);
        }

        /// <summary>The code with what the scanner told of it (symbology, scanner or keyboard).</summary>
        public BarcodeData BarcodeData { get; private set; }

        /// <summary>The code as read.</summary>
        public string BarcodeString
        {
            get { return BarcodeData.BarcodeRaw; }
        }

        public string Barcode
        {
            get { return BarcodeData.BarcodeRaw; }
        }

        public bool Handled { get; set; }
    }
}
