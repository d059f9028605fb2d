/*
 * Carries one scanned text and its barcode type, which is BarcodeType.None when only text is
 * given. The text is fixed at construction, and a receiver can set Handled to mark the scan as
 * processed.
 */
using Alnotor.Barcoding;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    public class ScanArgs
    {
        private BarcodeType _barcodeType;

        public ScanArgs(string txt)
            : this(txt, BarcodeType.None)
        {
        }

        private bool handled = false;

        private string text = "";

        public ScanArgs(string text, BarcodeType barcodeType)
        {
            this.text = text;
            this.BarcodeType = barcodeType;
        }

        public string Text
        {
            get { return this.text; }
        }

        public BarcodeType BarcodeType
        {
            get { return _barcodeType; }
            set { _barcodeType = value; }
        }

        public bool Handled
        {
            get { return handled; }
            set { handled = value; }
        }
    }
}
