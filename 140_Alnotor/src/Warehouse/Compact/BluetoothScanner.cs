/*
 * Barcode scanner that only keeps the url given to its constructor; it always reports being off,
 * and its turn-on and turn-off steps do nothing.
 */
using System.IO.Compression;

using Alnotor.Barcoding;
using Alnotor.Diagnostics;

namespace Alnotor.Warehouse.Compact
{
	public class BluetoothScanner : BarcodeScanner
	{
        private string url;
		public BluetoothScanner(string url)
		{
            this.url = url;
		}

        public string Url { get => url; }

        public override bool IsTurnedOn => false;

        protected override void TurnOnInternal() { }

        protected override void TurnOffInternal() { }
    }
}
