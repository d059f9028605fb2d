/*
 * Base Newland device. The constructor initialises the Newland API with the context. The device ID
 * is the model name joined to a serial. The scanner and Bluetooth objects are created on first
 * access and reused afterwards.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.IntegrationsLib.Newland.NewlandApi;

namespace Alnotor.IntegrationsLib.Newland
{
	public class NLSMT_MobileComputer : MobileComputer
	{
		private BarcodeScanner _scanner;
		private BluetoothInterface _bluetooth;
		private readonly Context _context;

		public NLSMT_MobileComputer(Context context)
		{
			NewlandApi.NewlandApi.Init(context);
			_context = context;

			Log.Write(" MT65WMobileComputer Ctor", Log.LogType.Info);
		}

		protected override string GetModelAndCode()
		{
			var model = GetModelName();

			var serialNumber = "#DEFAULTSERIALNEEDED#";

			return CreateDeviceId(model, serialNumber);
		}

		protected string CreateDeviceId(string model, string serial)
		{
			// For example "MT90" and " A 1" give "MT90-A1"; every space and any leading or
			// trailing NUL characters are removed.
			return (model + "-" + serial).Trim().Trim('\0').Replace(" ", "");
		}

		protected string GetModelName()
		{
			string model = Build.Model.Trim();

			// The prefix check ignores case, so "NLS-MT90" and "nls-MT90" both become "MT90".
			if(model.ToLower().StartsWith("nls-"))
			{
                // Свойство модели содержит префикс, который нужно отсечь для корректного вывода
                model = model.Substring(4);
			}

			return model;
        }

        protected override string GetManufacturer()
		{
			return "NEWLAND";
		}

		public override BarcodeScanner Scanner =>
			_scanner ?? (_scanner = new NLSMT_Scanner(_context));

		public override BluetoothInterface Bluetooth =>
			_bluetooth ?? (_bluetooth = new BluetoothInterface());

		public override bool HasArrows => true;
		public override bool HasKeyboard => true;
		public override bool HasNumericKeyboard => true;
	}
}
