using System;

using Alnotor.Warehouse;

namespace Ixvenor
{
    /// <summary>
    /// Data for one decode: the text and a one-byte type code. IxvenorInternalSDKScanner treats type
    /// 0x0F as EAN-128.
    /// </summary>
    public class DecodeEventArgs : EventArgs
    {
        private string barcode;
        private byte type;

        public DecodeEventArgs(string barcodeData, byte typeData)
        {
            barcode = barcodeData;
            type = typeData;
        }

        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }

        public byte Type
        {
            get { return type; }
            set { type = value; }
        }

    }
}
