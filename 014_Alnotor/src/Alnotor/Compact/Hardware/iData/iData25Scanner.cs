using System;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.iData
{
	/// <summary>
	/// The iData 25 scanner over the scanner service's broadcasts (iData25ScannerAPI): opened with broadcast output when
	/// created and on resume, closed on pause and when disposed; a result broadcast's "value" is the code and its "type" the symbology's code id,
	/// mapped by iDataBarcodeTypes. In no part: written from its callers (014's and 025's iData25MobileComputer,
	/// 025's iDataT1MobileScanner, which derives from it).
	/// </summary>
	public class iData25Scanner : BarcodeScanner, IIntentReceiverCallback
	{
		protected Context context;
		protected iData25ScannerAPI scannerAPI;
		private BroadcastReceiver scanReceiver;
		private bool isReceiverRegistered;

		public iData25Scanner(Context context)
		{
			this.context = context;
			scannerAPI = new iData25ScannerAPI(context);
			Open();
		}

		public override bool IsTurnedOn { get { return scannerAPI.PowerEnabled; } }

		public override bool IsSettingsAvailable { get { return true; } }

		public override void ShowSettings()
		{
			scannerAPI.ShowUI();
		}

		protected override void TurnOnInternal()
		{
			scannerAPI.EnablePower(true);
		}

		protected override void TurnOffInternal()
		{
			scannerAPI.EnablePower(false);
		}

		protected override void OnResume()
		{
			Open();
		}

		protected override void OnPause()
		{
			scannerAPI.Close();
			if (isReceiverRegistered)
			{
				context.UnregisterReceiver(scanReceiver);
				isReceiverRegistered = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			OnPause();
			base.Dispose(disposing);
		}

		private void Open()
		{
			scannerAPI.Open();
			scannerAPI.SetOutputMode(1);
			scannerAPI.UnlockScanKey();
			if (!isReceiverRegistered)
			{
				context.SafeRegisterReceiver(scanReceiver ?? (scanReceiver = new IntentReceiver(this)), new IntentFilter(iData25ScannerAPI.RES_ACTION), true);
				isReceiverRegistered = true;
			}
		}

		public void OnIntentReceive(Context context, Intent intent)
		{
			string barcode = intent.GetStringExtra("value");
			string codetype = intent.GetStringExtra("type");
			if (string.IsNullOrEmpty(barcode))
				return;

			OnScan(barcode, string.IsNullOrEmpty(codetype) ? BarcodeType.Unknown : iDataBarcodeTypes.NativeToBarcodeType(codetype[0]));
		}
	}
}
