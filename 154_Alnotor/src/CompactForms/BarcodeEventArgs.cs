/*
 * Carries a scanned barcode string to event handlers, with whether it came from hardware and a
 * Handled flag.
 */
using System;

namespace Alnotor.CompactForms
{
    public class BarcodeEventArgs: EventArgs
    {
        public string Barcode = "";
        public bool Hardware;
        public bool Handled;

        public BarcodeEventArgs(string barcode, bool hardware)
            : base()
        {
            Barcode = barcode;
            Hardware = hardware;
        }
    }
}
