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
            BarcodeString = barcode;
            BarcodeType = barcodeType;
            Hardware = hardware;
        }

        /// <summary>The code as read.</summary>
        public string BarcodeString { get; private set; }

        public string Barcode
        {
            get { return BarcodeString; }
        }

        /// <summary>The symbology the scanner reported; -1 when it is not known.</summary>
        public BarcodeType BarcodeType { get; private set; }

        /// <summary>True when the code came from the scanner, false when it was typed.</summary>
        public bool Hardware { get; private set; }

        public bool Handled { get; set; }
    }
}
