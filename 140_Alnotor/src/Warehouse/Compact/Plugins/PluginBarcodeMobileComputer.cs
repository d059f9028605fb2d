using Alnotor.Barcoding;
using Android.App;
using Android.Content;

namespace Alnotor.Warehouse.Compact.Plugins
{
	/// <summary>
	/// A terminal whose scanner is a plug-in service (in no part; written from its caller,
	/// PluginBarcodeMobileComputerWithKeyboardProcessingStrategy, and the plug-ins' side, 004's RemoteBarcodeDeviceService
	/// and RemoteBarcodeScannerBase): the service of the given name is bound through the connection, the scanner is
	/// turned on and off over it, and each code the plug-in broadcasts (com.alnotor.plugins.barcodeScannerScan, with its
	/// type's number) is the device's scan.
	/// </summary>
	public class PluginBarcodeMobileComputer : AndroidMobileComputer
	{
		public const string INTENT_SCAN_ACTION_NAME = "com.alnotor.plugins.barcodeScannerScan";

		private readonly PluginScanner _scanner;

		public PluginBarcodeMobileComputer(string serviceName, PluginBarcodeScannerConnection connection)
		{
			_scanner = new PluginScanner(connection);
			if (!connection.IsConnected && !Application.Context.BindService(new Intent(serviceName), connection, Bind.AutoCreate))
				Log.Write("Plugin scanner " + serviceName + " is not bound");
		}

		public override BarcodeScanner Scanner
		{
			get { return _scanner; }
		}

		/// <summary>The plug-in's scanner: its state is the service's; its codes come by the plug-in's broadcast.</summary>
		private class PluginScanner : BarcodeScanner
		{
			private readonly PluginBarcodeScannerConnection _connection;
			private ScanReceiver _receiver;

			public PluginScanner(PluginBarcodeScannerConnection connection)
			{
				_connection = connection;
				_receiver = new ScanReceiver(this);
				Application.Context.RegisterReceiver(_receiver, new IntentFilter(INTENT_SCAN_ACTION_NAME));
			}

			public override bool IsTurnedOn
			{
				get { return _connection.Device != null && _connection.Device.GetIsTurnedOn(); }
			}

			protected override void TurnOnInternal()
			{
				if (_connection.Device != null)
					_connection.Device.TurnOn();
			}

			protected override void TurnOffInternal()
			{
				if (_connection.Device != null)
					_connection.Device.TurnOff();
			}

			protected override void Dispose(bool disposing)
			{
				if (_receiver != null)
				{
					Application.Context.UnregisterReceiver(_receiver);
					_receiver = null;
				}
				base.Dispose(disposing);
			}

			private class ScanReceiver : BroadcastReceiver
			{
				private readonly PluginScanner _scanner;

				public ScanReceiver(PluginScanner scanner)
				{
					_scanner = scanner;
				}

				public override void OnReceive(Context context, Intent intent)
				{
					_scanner.OnScan(intent.GetStringExtra("ScannedBarcode"), (BarcodeType)intent.GetIntExtra("ScannedBarcodeType", -1), true);
				}
			}
		}
	}
}
