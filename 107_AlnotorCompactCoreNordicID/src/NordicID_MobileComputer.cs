/*
 * Acts as the device-specific mobile computer. It lazily creates one barcode scanner and one RFID
 * reader that share a single MHL driver manager. Global key events go to the RFID reader while it
 * is turned on, and otherwise to the barcode scanner, so the scan key serves only one device at a
 * time.
 */
using Alnotor.Warehouse.Compact;
using BarcodeScanner = Alnotor.Barcoding.BarcodeScanner;

namespace Alnotor.Compact.Core.NordicID
{
	public class NordicID_MobileComputer : MobileComputer
	{
		/// <summary>
		/// The RFID reader programs the trigger button to send this key code, and both devices
		/// watch for it.
		/// </summary>
		public const uint VK_SCAN = 233;

		private NordicId.MHL mhl;
		private NordicID_RfidReader rfid;
		private NordicID_BarcodeScanner scanner;
		private bool disposing;

		public NordicID_MobileComputer()
		{
			Alnotor.CompactForms.FormControl.GlobalKeyDown += new System.Windows.Forms.KeyEventHandler(FormControl_GlobalKeyDown);
			Alnotor.CompactForms.FormControl.GlobalKeyUp += new System.Windows.Forms.KeyEventHandler(FormControl_GlobalKeyUp);
		}

		void FormControl_GlobalKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (rfid != null && rfid.IsTurnedOn)
				rfid.GlobalKeyDown(e);
			else if (scanner != null)
				scanner.GlobalKeyDown(e);
		}

		void FormControl_GlobalKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (rfid != null && rfid.IsTurnedOn)
				rfid.GlobalKeyUp(e);
			else if (scanner != null)
				scanner.GlobalKeyUp(e);
		}

		internal NordicId.MHL GetMHL()
		{
			// Created once and shared, so both devices use the same driver manager.
			if (mhl == null) mhl = new NordicId.MHL();
			return mhl;
		}

		public override object Rfid
		{
			get
			{
				// After Dispose has started, no new reader is created. The getter then returns the
				// existing reader or null.
				if (rfid == null && !disposing)
                    rfid = new NordicID_RfidReader(this);
				return rfid;
			}
		}

		public override BarcodeScanner Scanner
		{
			get
			{
				if (scanner == null)
					scanner = new NordicID_BarcodeScanner(this);
				return scanner;
			}
		}

		public override void Dispose()
		{
			disposing = true;
			base.Dispose();
		}
	}
}
