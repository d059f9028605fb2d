/*
 * Supplies a specific handheld model to the mobile-computer base, with an RFID reader and barcode
 * scanner both built from the Android context. The Bluetooth interface and scanner are created on
 * first access and cached. Disposal releases both, then the shared reader wrapper, and drops the
 * context.
 */
using System;
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.Config;
using Alnotor.Warehouse.Compact.Config.Value;

namespace Alnotor.Compact.Core.Bluebird
{
  public class EF400MobileComputer : MobileComputer
	{
		private Context context;
		private BluetoothInterface bluetooth;
		private BarcodeScanner scanner;

		public EF400MobileComputer(Context context)
    {
			this.context = context;
		}

		/// <summary>
		/// Finalizer path; Dispose() suppresses it so cleanup runs once.
		/// </summary>
		~EF400MobileComputer()
    {
			Dispose(false);
		}

		protected override MelleVia.RfidReader CreateRfidReaderObject()
    {
			return new RFR900RfidReader(context);
		}

		public override BluetoothInterface Bluetooth
    {
			get {
				if (bluetooth == null)
        {
					bluetooth = new BluetoothInterface();
				}
				return bluetooth;
			}
		}

		public override bool IsRfidSupported => true;

		/// <summary>
		/// The first access builds the scanner with whatever context is stored at that time.
		/// </summary>
		public override BarcodeScanner Scanner {
			get {
				if (scanner == null)
        {
					scanner = new RFR900BarcodeScanner(context);
				}
				return scanner;
			}
		}

    public override void Dispose()
    {
			System.GC.SuppressFinalize(this);
			Dispose(true);
			base.Dispose();
		}

    /// <summary>
    /// The flag is not checked, so both paths release the members. Nulling fields makes repeated
    /// calls skip already released objects.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
			if (bluetooth != null)
      {
				bluetooth.Dispose();
				bluetooth = null;
			}

			if (scanner != null)
      {
				scanner.Dispose();
				scanner = null;
			}

			// This runs on every dispose, even when neither member was created.
			ReaderWrapper.DisposeSingleton();

			context = null;
		}
	}
}
