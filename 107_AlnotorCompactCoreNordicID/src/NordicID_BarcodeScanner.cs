/*
 * Wraps the MHL "Scanner" driver as a barcode scanner driven by the hardware scan key. TurnOn
 * opens the driver once. While the scanner is on, key-down starts an asynchronous scan and a 200
 * ms polling timer, and key-up stops the timer and cancels the scan. The first non-blank result
 * turns the scanner off and raises OnScan on the UI thread. Key events arrive through
 * NordicID_MobileComputer, which routes them here only when its RFID reader is off.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using MHL = NordicId.MHL;
using Alnotor.Warehouse.Compact;
using Alnotor.CompactForms;
using BarcodeScanner = Alnotor.Barcoding.BarcodeScanner;

namespace Alnotor.Compact.Core.NordicID
{
	public class NordicID_BarcodeScanner : BarcodeScanner
	{
		private NordicID_MobileComputer nmc;
		private MHL _mhl;
		/// <summary>
		/// -1 means the driver is not open. InitScanner resets it to -1 on failure, so a later
		/// TurnOn tries again.
		/// </summary>
		private int scanner = -1;
		private bool VK_SCAN_isDown;
		/// <summary>
		/// Created on the first scan and reused after that. Change(-1, -1) pauses it between
		/// presses.
		/// </summary>
		private System.Threading.Timer asyncScanWaitTimer;
		private bool turnedOn=false;

		public NordicID_BarcodeScanner(NordicID_MobileComputer nmc)
		{
			this.nmc = nmc;
			Alnotor.CompactForms.FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
		}

		void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
		{
			
		}

		internal void GlobalKeyDown(KeyEventArgs e)
		{
			if (e.KeyValue == NordicID_MobileComputer.VK_SCAN && turnedOn)
			{
				VK_SCAN_isDown = true;
				ScanAsync();
			}
		}

		internal void GlobalKeyUp(KeyEventArgs e)
		{
			if (e.KeyValue == NordicID_MobileComputer.VK_SCAN)
			{
				VK_SCAN_isDown = false;
				ScanAsync_Cancel();
			}
		}

		public override bool IsTurnedOn
		{
			get
			{
				return turnedOn;
			}
		}

		public override void TurnOn()
		{
			if (turnedOn)
				return;

			// InitScanner only logs failures, so turnedOn still becomes true even if scanner stays
			// at -1.
			if (scanner == -1)
				InitScanner();
			turnedOn = true;
		}

		private void InitScanner()
		{
			try
			{
				_mhl = nmc.GetMHL();
				scanner = _mhl.OpenDrv("Scanner");
				int status = _mhl.GetLastError();
				// Success needs both a zero last error and a non-negative handle.
				if (status == 0 && scanner >= 0)
				{
					_mhl.SetBool(scanner, "Codes.Enable", true);
				}
				else
				{
					scanner = -1;
					throw new Exception(LR.Get("Couldn't open the Nordic ID barcode scanner driver") + "(error #"+status+")");
				}
			}
			catch (Exception ex)
			{
				Log.Write("NordicID_BarcodeScanner", ex);
			}
		}

		private void ScanAsync()
		{
			if (_mhl == null || !turnedOn)
				return;

			if (turnedOn)
			{
				int res = _mhl.SetDword(scanner, "Scanner.ScanAsync", 1);
				if (res == 0 && !VK_SCAN_isDown)
					throw new Exception(LR.Get("The Nordic ID scanner beam could not be turned on."));
			}
			// An existing timer polls at once and then every 200 ms. A new timer waits 200 ms
			// before its first poll.
			if (asyncScanWaitTimer != null)
				asyncScanWaitTimer.Change(0, 200);
			else
				asyncScanWaitTimer = new System.Threading.Timer(ScanAsync_Wait, null, 200, 200);
		}

		private void ScanAsync_Cancel()
		{
			if (asyncScanWaitTimer != null)
				asyncScanWaitTimer.Change(-1, -1);

			if (_mhl != null)
				_mhl.SetBool(scanner, "Scanner.CancelScan", true);
		}

		private void ScanAsync_Wait(object state)
		{
			// Polls that arrive after key-up or TurnOff do nothing.
			if (_mhl == null || !turnedOn || !VK_SCAN_isDown)
				return;

			var barcode = _mhl.GetString(scanner, "Scanner.ScanResultString");
			if (!string.IsNullOrEmpty(barcode) && !" ".Equals(barcode))
			{
				// Turning off first stops further polls, so the caller must call TurnOn for the
				// next scan. NUL padding is trimmed, so "123\0\0" becomes "123".
				TurnOff();
				FormStack.BeginInvoke(new ThreadStart(() => this.OnScan(barcode.Trim('\0'))));
			}
		}

		public override void TurnOff()
		{
			if (_mhl == null || scanner == -1 || !turnedOn)
				return;

			_mhl.SetBool(scanner, "Scanner.CancelScan", true);
			ScanAsync_Cancel();
			turnedOn = false;
		}
	}
}
