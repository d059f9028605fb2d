/*
 * Adapts a DecodeControl to BarcodeScanner, with scans driven by a hardware trigger key. The
 * constructor configures and connects the decoder, then hooks the global key events. Key-down
 * starts a scan only while TurnOn has set the flag and the trigger is held, key-up cancels it, and
 * a successful decode reaches OnScan. Dispose unhooks the key handlers and releases the decoder.
 */
using System;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Honeywell.DataCollection.Decoding;
using System.Windows.Forms;
using Honeywell.DataCollection.WinCE.Decoding;

namespace Alnotor.Warehouse.Compact {

	public class HoneywellScanner : BarcodeScanner {

		/// <summary>
		/// Set only by TurnOn and TurnOff; it decides whether key-down may start a scan and plays
		/// no part in IsTurnedOn.
		/// </summary>
		private bool _fTurnedOn;
		/// <summary>
		/// Stays null if creating the control throws, and is set back to null by
		/// DecodeAssemblyRelease, so each handler checks it first.
		/// </summary>
		private DecodeControl oDecode;

		public HoneywellScanner() {
			DecodeAssemblyInitialize();

			FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
			FormControl.GlobalKeyUp += new KeyEventHandler(FormControl_GlobalKeyUp);
		}

		private void FormControl_GlobalKeyDown(object sender, KeyEventArgs e) {
			if (!_fTurnedOn)
				return;

			if (oDecode == null)
				return;

			if (!oDecode.TriggerKeyIsDown())
				return;

			// While the trigger is held, this handler stays unsubscribed, so repeated key-down
			// events skip it until key-up subscribes it again.
			FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown; // Prevent lagging of key pressing

			try {
				oDecode.ScanBarcode(true);
				e.Handled = true;
			}
			catch (Exception ex) {
				Log.Write(ex);
			}
		}

		private void FormControl_GlobalKeyUp(object sender, KeyEventArgs e) {
			if (oDecode == null)
				return;

			if ((int)e.KeyCode != (int)oDecode.TriggerKey)
				return;

			oDecode.CancelScanBarcode();

			// Removing before adding leaves exactly one subscription, whether or not key-down had
			// already removed itself.
			FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;
			FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
		}

		public override bool IsTurnedOn {
			// Reads only the decoder's own state; a scanner that is turned off can still report
			// true here.
			get { return oDecode != null && oDecode.Enabled && oDecode.Connected && oDecode.AutoScan; }
		}

		public override void TurnOn() {
			this._fTurnedOn = true;
		}

		public override void TurnOff() {
			this._fTurnedOn = false;
		}

		/// <summary>
		/// Initialize the Honeywell barcode scanner.
		/// </summary>
		private bool DecodeAssemblyInitialize() {
			try {
				oDecode = new DecodeControl();


				oDecode.LinearRange = 2;

				// subscribe for the decodes
				oDecode.DecodeEvent += new DecodeBase.DecodeEventHandler(oDecode_DecodeEvent);

				oDecode.TriggerKey = (TriggerKeyEnum)193;

				// enable all symbologies we can decode
				oDecode.EnableSymbology((SymID)10, true);
				oDecode.EnableSymbology((SymID)4, true);
				oDecode.EnableSymbology((SymID)3, true);
				oDecode.EnableSymbology((SymID)19, true);
				oDecode.EnableSymbology((SymID)20, true);
				oDecode.EnableSymbology((SymID)21, true);
				oDecode.EnableSymbology((SymID)8, true);
				oDecode.EnableSymbology((SymID)100, true);

				oDecode.ScanTimeout = int.MaxValue; // Scan until we release the button manually

				// Sounds stay off while the symbologies are configured and are switched back on
				// just before connecting.
				oDecode.AutoSounds = false;

				oDecode.LightsMode = (ScanLightsMode)3;




				// Each block below reads a symbology's current configuration, ORs in extra flag
				// bits so existing ones are kept, sets a mask and writes the configuration back.
				var codeConfig = new SymbologyConfig((SymID)3);
				codeConfig.ReadConfig((SetupType)1);

				codeConfig.flags |= (SymFlags)58720256;

				codeConfig.mask = (BitMask)1;
				codeConfig.WriteConfig();

				var upceanConfig = new SymbologyConfig((SymID)10);
				upceanConfig.ReadConfig((SetupType)1);

				upceanConfig.flags |= (SymFlags)4;

				upceanConfig.mask = (BitMask)1;
				upceanConfig.WriteConfig();

				var rss = new SymbologyConfig((SymID)19);
				rss.ReadConfig((SetupType)1);

				rss.flags |= (SymFlags)4;

				rss.mask = (BitMask)1;
				rss.WriteConfig();

				var rssex = new SymbologyConfig((SymID)9);
				rssex.ReadConfig((SetupType)1);

				rssex.flags |= (SymFlags)4;

				rssex.mask = (BitMask)1;
				rssex.WriteConfig();

				var config128 = new SymbologyConfig((SymID)8);
				config128.ReadConfig((SetupType)1);

				config128.flags |= (SymFlags)1;
				// Each length assignment has its own try, so a rejected value is skipped without
				// aborting the rest of the setup.
				try { config128.minLength = 0; }
				catch { };
				try { config128.maxLength = 65535; }
				catch { };
				config128.mask = (BitMask)7;
				config128.WriteConfig();


				oDecode.AutoSounds = true;

				oDecode.Connect();

				return true;
			}
			catch (DecodeException ex) {
				Log.Write(LR.Get("Failed to enable the Honeywell scanner"), ex);
				return false;
			}
		}

		/// <summary>
		/// Release the Honeywell decode assembly.
		/// </summary>
		public void DecodeAssemblyRelease() {
			if (oDecode == null)
				return;

			try {
				// Teardown order is unhook, cancel, disable auto-scan, disconnect, dispose; if a
				// step throws, oDecode keeps its reference.
				oDecode.DecodeEvent -= new DecodeBase.DecodeEventHandler(oDecode_DecodeEvent);

				oDecode.CancelScanBarcode();

				oDecode.AutoScan = false;

				oDecode.Disconnect();

				oDecode.Dispose();
				oDecode = null;
			}
			catch (DecodeException ex) {
				Alnotor.CompactForms.MessageBox.Show(LR.Get("Failed to turn off the Honeywell 6100 scanner"));
				Log.Write(LR.Get("Failed to turn off the Honeywell 6100 scanner"), ex);
			}
		}

		public override void Dispose() {
			FormControl.GlobalKeyDown -= new KeyEventHandler(FormControl_GlobalKeyDown);
			FormControl.GlobalKeyUp -= new KeyEventHandler(FormControl_GlobalKeyUp);

			DecodeAssemblyRelease();
		}

		/// <summary>
		/// Called when a barcode has been decoded.
		/// </summary>
		private void oDecode_DecodeEvent(object sender, DecodeBase.DecodeEventArgs e) {
			try {
				// Only a zero result counts as a successful read; any other result raises no scan.
				if (e.DecodeResults.rResult == (Result)0) {
					oDecode.AutoScan = false;

					string barcode = e.DecodeResults.pchMessage;

					var barcodeType = BarcodeType.UNKNOWN;

					// Otherwise the type stays UNKNOWN.
					if (e.DecodeResults.chCodeID == "I" && e.DecodeResults.chSymLetter == "C") { // Barcode, only linear
						barcodeType = BarcodeType.BARCODE;
					}

					// Exceptions thrown by scan subscribers are caught and logged below, so they
					// do not escape the decode callback.
					OnScan(barcode, barcodeType);
				}
			}
			catch (Exception ex) {
				Log.Write(LR.Get("Couldn't get a barcode from the Honeywell scanner"), ex);
			}
		}

	}

}
