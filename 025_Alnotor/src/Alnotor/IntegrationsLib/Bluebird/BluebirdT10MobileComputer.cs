/*
 * Describes a landscape price-checker device that lazily creates and keeps one BluetoothInterface
 * and one BluebirdT10Scanner, and passes its stored context to BluebirdHelper to get its
 * identifier.
 */
using Android.Content;
using Android.Content.PM;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Bluebird
{
	public class BluebirdT10MobileComputer : MobileComputer
	{
		private BluetoothInterface _bluetooth;
		private BarcodeScanner _scanner;
		private Context _context;
	

		public BluebirdT10MobileComputer(Context context)
		{
			_context = context;
		}

		public override bool IsPriceChecker
		{
			get
			{
				return true;
			}
		}

		public override ScreenOrientation? PreferredScreenOrientation
		{
			get
			{
				return ScreenOrientation.Landscape;
			}
		}

		public override BluetoothInterface Bluetooth
		{
			get
			{
				return _bluetooth ?? (_bluetooth = _bluetooth = new BluetoothInterface());
			}
		}

		public override BarcodeScanner Scanner
		{
			get
			{
				return _scanner ?? (_scanner = new BluebirdT10Scanner(_context));
			}
		}

		protected override string GetManufacturer()
		{
			// Upper case, unlike the "Bluebird" returned by BluebirdMobileComputer.
			return "BLUEBIRD";
		}

		protected override string GetModelAndCode()
		{
			return BluebirdHelper.GetModelAndCode(_context);
		}
	}
}
