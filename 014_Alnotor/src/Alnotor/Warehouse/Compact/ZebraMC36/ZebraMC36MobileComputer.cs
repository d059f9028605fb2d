using Android.Content;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;

namespace Alnotor.Warehouse.Compact.ZebraMC36
{
	/// <summary>
	/// Реализация для мобильного устройства Zebra MC36
	/// </summary>
	public class ZebraMC36MobileComputer : MobileComputer
	{
		private BarcodeScanner scanner;
		private BluetoothInterface bluetooth;

		protected Context context;

		/// <summary>
		/// Отправляет broadcast com.symbol.intent.action.HOMEKEY_MODE.
		/// При enable = true в параметре "enable" передаётся 0, иначе 1.
		/// </summary>
		/// <param name="enable">true - разрешить кнопку HOME</param>
		private void SetEnableHOMEKEY(bool enable)
		{
			if (context == null) return;

			// The flag is inverted: allowing HOME sends 0, blocking it sends 1.
			int enableLevel = enable ? 0 : 1;

			Intent intent = new Intent();

			intent.SetAction("com.symbol.intent.action.HOMEKEY_MODE");
			intent.PutExtra("enable", enableLevel);
			context.SendBroadcast(intent);
		}

		/// <summary>
		/// Конструктор класса ZebraMC36MobileComputer
		/// </summary>
		/// <param name="context"></param>
		public ZebraMC36MobileComputer(Context context)
		{
			this.context = context;

			try
			{
				Log.Write("com.symbol.intent.action.HOMEKEY_MODE enable = 1", Log.LogType.Info);
				// HOME is blocked for as long as this object lives; Dispose allows it again. The
				// log text gives the value sent.
				SetEnableHOMEKEY(false);
			}
			catch (Exception ex)
			{
				Log.Write("com.symbol.intent.action.HOMEKEY_MODE enable = 1", ex, Log.LogType.Info);
			}
		}

		/// <summary>
		/// Gets information about the presence of 
		/// a full keyboard on the Mobile Computer
		/// </summary>
		public override bool HasKeyboard => true;

		/// <summary>
		/// Returns barcode scanner of Mobile Computer.
		/// </summary>
		public override BarcodeScanner Scanner
		{
			get
			{
				if (scanner == null)
				{
					scanner = new ZebraMC36Scanner();
				}
				return scanner;
			}
		}

		/// <summary>
		/// Returns Bluetooth interface of Mobile Computer.
		/// </summary>
		public override BluetoothInterface Bluetooth
		{
			get
			{
				if (bluetooth == null)
				{
					bluetooth = new BluetoothInterface();
				}
				return bluetooth;
			}
		}

		public override void Dispose()
		{
			try
			{
				Log.Write("com.symbol.intent.action.HOMEKEY_MODE enable = 0", Log.LogType.Info);
				// HOME is allowed again before the scanner and Bluetooth are released, so it comes
				// back even if disposing them throws.
				SetEnableHOMEKEY(true);
			}
			catch (Exception ex)
			{
				Log.Write("com.symbol.intent.action.HOMEKEY_MODE enable = 0", ex, Log.LogType.Info);
			}

			if (scanner != null)
			{
				scanner.Dispose();
				scanner = null;
			}

			if (bluetooth != null)
			{
				bluetooth.Dispose();
				bluetooth = null;
			}
		}
	}
}
