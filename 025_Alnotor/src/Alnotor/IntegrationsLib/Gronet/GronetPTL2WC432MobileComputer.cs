/*
 * Describes the Gronet PTL2WC432 as a landscape price-checker kiosk. On the first run it queues a
 * setup instruction message in the background. The Bluetooth interface and a USB barcode scanner
 * are created lazily on first access and then reused. The device identifier is the model name
 * joined with the ro.serialno system property.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

using Android.Content;
using Android.Content.PM;
using Android.Runtime;

using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;
using Alnotor.Warehouse.Compact.DeviceDependency;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Gronet
{
	/// <summary>
	/// ТСД <b>Gronet PTL2WC432</b>
	/// </summary>
	public class GronetPTL2WC432MobileComputer : MobileComputer
	{
		private readonly Context _context;

		private BluetoothInterface _bluetooth;
		private BarcodeScanner _scanner;

		private const string MESSAGE_ABOUT_BEGIN_SETUP = "To set up this kiosk, please scan three barcodes in the setup document of this kiosk, and then restart the Alnotor Platform client.";

		public GronetPTL2WC432MobileComputer(Context context)
		{
			_context = context;
			ShowMessageAboutSetUpKiosk();
		}

		private void ShowMessageAboutSetUpKiosk()
		{
			// The flag is cleared right after the message is queued, so later constructions never
			// queue it again, even if showing it fails.
			if (PreferenceUtils.Instance.IsFirstRun)
			{
				//Не хочу блочить приложение каким-либо наведенным интерфейсом.
				ThreadPool.QueueUserWorkItem(o =>
				{
					// Runs on a thread-pool thread, so the constructor returns without waiting for
					// the message box.
					MessageBox.Show(_context, LR.Get(MESSAGE_ABOUT_BEGIN_SETUP), LR.Get("Initial setup"));
				});
				PreferenceUtils.Instance.IsFirstRun = false;
			}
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
				// The USB scanner is built with the Gronet commutator configuration on first
				// access, and the same instance is returned afterwards.
				return _scanner ?? (_scanner = new Alnotor.Warehouse.Compact.Core.DeviceDependency.USB.DefaultUsbScanner(_context, new GronetPTL2UsbCommutatorConfiguration(), null));
			}
		}

		protected override string GetManufacturer()
		{
			return "GRONET";
		}

		protected override string GetModelAndCode()
		{
			try
			{
				const string model = "PTL2WC432";

                // Example: serial "X1" gives "PTL2WC432-X1". If reading the property throws, the
                // base identifier is used instead.
                string serial = SystemProperties.GetProp("ro.serialno");

				return string.Format("{0}-{1}", model, serial);
			}
			catch (Exception ex)
			{
				Log.Write("Get Setial via prop error", ex);
				// Используем идентификатор девайса
				return base.GetModelAndCode();
			}
		}
	}
}
