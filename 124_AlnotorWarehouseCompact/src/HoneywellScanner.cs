/*
 * Turns the hardware scan keys into decode requests and forwards decoded barcodes to OnScan. A
 * static constructor hooks the global key events once and routes them to the single live instance;
 * creating a second instance before the first is disposed throws. Pressing a scan key while turned
 * on starts a scan, and releasing that same key cancels a scan still in progress.
 */
using System.Windows.Forms;
using System.Text;
using System;

using HandHeldProducts.Embedded.Decoding;
using HandHeldProducts.Embedded.Hardware;

namespace Alnotor.Warehouse.Compact
{
	class HoneywellScanner : BarcodeScanner
	{
		public const Keys SCAN_KEY1 = Keys.F23;
		public const Keys SCAN_KEY2 = Keys.Print;
		public const Keys SCAN_KEY3 = Keys.A | Keys.F17;  
		static HoneywellScanner instance;

		Keys activeScanKey;
		DecodeAssembly decoder;
		bool turnedOn;

		public HoneywellScanner(DecodeAssembly decoder)
		{
			if (instance != null)
				throw new InvalidOperationException();

			instance = this;
			this.decoder = decoder;
			this.decoder.DecodeEvent += new DecodeAssembly.DecodeEventHandler(decodeComponent_DecodeEvent);
		}

		static HoneywellScanner()
		{
			CompactForms.FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
			CompactForms.FormControl.GlobalKeyUp += new KeyEventHandler(FormControl_GlobalKeyUp);
		}

		static void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
		{
			if (instance != null)
				instance.OnKeyDown(e);
		}

		static void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
		{
			if (instance != null)
				instance.OnKeyUp(e);
		}

		private void OnKeyDown(KeyEventArgs e)
		{
			if (!turnedOn)
				return;
				
			if (decoder != null)
			{

				if (e.KeyCode == SCAN_KEY1 || e.KeyCode == SCAN_KEY2 || e.KeyCode == SCAN_KEY3 )
				{
					e.Handled = true;
					// The key is remembered so that only releasing the key that started the scan
					// cancels it.
					activeScanKey = e.KeyCode;
					decoder.ScanBarcode();
				}
			}
		}

		private void OnKeyUp(KeyEventArgs e)
		{
			// This has no turned-on check, so a key release still cancels a scan already in
			// progress.
			if (decoder != null && e.KeyCode == activeScanKey && decoder.ScanInProgress)
			{
				e.Handled = true;
				decoder.CancelScanBarcode();
			}
		}

		public override bool IsTurnedOn
		{
			get
			{
				if (decoder == null)
					return false;
				// Reports on while a scan is still running, even if the turned-on flag is false.
				return turnedOn || decoder.ScanInProgress;
			}
		}

		public override void TurnOn()
		{
			turnedOn = true;
		}

		public override void TurnOff()
		{
			if (decoder == null)
				return;

			turnedOn = false;
			if (decoder.ScanInProgress)
				decoder.CancelScanBarcode();
		}

		void decodeComponent_DecodeEvent(object sender, DecodeAssembly.DecodeEventArgs e)
		{
			if (e.ResultCode == DecodeAssembly.ResultCodes.Success && e.RawData != null)
			{
				decoder.Sound.Play(Sound.SoundTypes.HighBeep, true);
				var text = Encoding.ASCII.GetString(e.RawData, 0, e.RawData.Length);
				Alnotor.Barcoding.BarcodeType type = unchecked((Alnotor.Barcoding.BarcodeType)(-1));

				if (e.CodeId == "I" && e.AimId == "C")
					type = Alnotor.Barcoding.BarcodeType.QR;
				
				OnScan(text, type);
			}
		}

		public override void Dispose()
		{
			base.Dispose();

			// Clearing the static slot lets a new scanner be constructed afterwards.
			if (instance == this)
				instance = null;

			if (decoder != null)
			{
				decoder.Dispose();
				decoder = null;
			}
		}
	}
}
