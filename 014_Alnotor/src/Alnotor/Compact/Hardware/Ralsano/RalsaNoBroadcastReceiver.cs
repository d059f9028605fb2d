/*
 * Receives decode broadcasts from the barcode tray service and hands the symbology code and the
 * decoded text to the owning scanner's _processOnScan.
 */
using Android.Content;

namespace Alnotor.Compact.Hardware.Ralsano
{
	public class RalsaNoBroadcastReceiver : BroadcastReceiver
	{
		private RalsaNoScanner _scanner;

		public RalsaNoBroadcastReceiver(RalsaNoScanner scanner)
		{
			this._scanner = scanner;
		}

		public override void OnReceive(Context context, Intent intent)
		{
			if (intent.Action.Equals("app.dsic.barcodetray.BARCODE_BR_DECODING_DATA"))
			{
				var barcodeType = intent.GetIntExtra("EXTRA_BARCODE_DECODED_SYMBOLE", -1);
				// A missing symbology extra yields the -1 default, so that broadcast is dropped;
				// null or empty data is dropped as well.
				if (barcodeType == -1)
				{
					return;
				}

				var barcode = intent.GetStringExtra("EXTRA_BARCODE_DECODED_DATA");
				if (!string.IsNullOrEmpty(barcode))
				{
					this._scanner._processOnScan(barcodeType, barcode);
				}
			}
		}
	}
}
