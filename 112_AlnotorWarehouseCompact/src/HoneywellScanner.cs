/*
 * Turns presses of the device's two scan keys into decoder scans and reports decoded barcodes
 * through OnScan. Key events arrive through static handlers hooked on the application's global
 * form key events, which pass them to the one registered instance; constructing a second instance
 * throws until Dispose clears the first. A key press starts a scan only while the scanner is
 * turned on, and releasing the key cancels a scan that is still running. A successful decode
 * clears turnedOn, so TurnOn must be called again before the next key-triggered scan.
 */
using System.Windows.Forms;
using HandHeldProducts.Embedded.Decoding;
using System;
using System.Text;
using Alnotor.Barcoding;
using HandHeldProducts.Embedded.Hardware;

namespace Alnotor.Warehouse.Compact
{
    internal class HoneywellScanner : BarcodeScanner
    {
        /// <summary>
        /// Scanned means a decode arrived after a key started the scan; that state blocks a new
        /// scan from a key press until the key is released or 10 seconds pass.
        /// </summary>
        enum ScanningState { Off, Scanning, Scanned }
        public const Keys SCAN_KEY1 = Keys.F23;
        public const Keys SCAN_KEY2 = Keys.Print;

        static HoneywellScanner instance;
        ScanningState scanningState = ScanningState.Off;
        Keys activeScanKey = Keys.None;
        DecodeAssembly decoder;
        bool turnedOn = false;
        /// <summary>
        /// Time of the last successful decode, compared against the 10-second window in OnKeyDown.
        /// </summary>
        DateTime lastScanTimestamp = DateTime.MinValue;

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
            // Hooked once for the type, so the handlers stay attached for the life of the process;
            // they forward events only while an instance is registered.
            Alnotor.CompactForms.FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
            Alnotor.CompactForms.FormControl.GlobalKeyUp += new KeyEventHandler(FormControl_GlobalKeyUp);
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
            // Because ScanInProgress is checked, key presses that arrive while a scan is already
            // running are ignored.
            if (this.decoder != null && this.turnedOn && !this.decoder.ScanInProgress && (e.KeyCode == SCAN_KEY1 || e.KeyCode == SCAN_KEY2))
            {
                // too bad we missed the Scanned state. Maybe our Form wasn't active
                if (scanningState != ScanningState.Scanned || (DateTime.Now - lastScanTimestamp).TotalSeconds > 10)
                {
                    // Example: a decode at t=0 leaves the state Scanned. A press at t=5s is
                    // ignored, but a press at t=11s starts a scan, which covers a key release that
                    // was never seen.
                    activeScanKey = e.KeyCode;
                    scanningState = ScanningState.Scanning;
                    this.decoder.ScanBarcode();
                    // Marked handled so this scan-key press is used up here.
                    e.Handled = true;
                }
            }
        }

        private void OnKeyUp(KeyEventArgs e)
        {
            // Only releasing the key that started the scan counts. The finally block resets the
            // state to Off even if cancelling throws, and whether or not a scan was still running.
            if (this.decoder != null && e.KeyCode == activeScanKey)
            {
                try
                {
                    if (this.decoder.ScanInProgress)
                    {
                        activeScanKey = Keys.None;
                        this.decoder.CancelScanBarcode();
                        e.Handled = true;
                    }
                }
                finally
                {
                    scanningState = ScanningState.Off;
                }
            }
        }

        public override bool IsTurnedOn
        {
            // Still reports on while a scan is running, even after a decode has cleared turnedOn.
            get { return (this.decoder != null) ? this.turnedOn || this.decoder.ScanInProgress : false; }
        }

        public override void TurnOn()
        {
            this.turnedOn = true;
        }

        public override void TurnOff()
        {
            if (this.decoder == null)
                return;
            this.turnedOn = false;
            if (this.decoder.ScanInProgress)
            {
                this.decoder.CancelScanBarcode();
            }
        }

        void decodeComponent_DecodeEvent(object sender, DecodeAssembly.DecodeEventArgs e)
        {
            // Failed decodes and decodes with no data are ignored and change no state.
            if (e.ResultCode == DecodeAssembly.ResultCodes.Success && e.RawData != null)
            {
                turnedOn = false;
                if (scanningState == ScanningState.Scanning)
                {
                    scanningState = ScanningState.Scanned;
                }
                lastScanTimestamp = DateTime.Now;
                this.decoder.Sound.Play(Sound.SoundTypes.Success);
                // Raw bytes are read as ASCII, so any byte above 127 becomes '?'.
                string barcode = Encoding.ASCII.GetString(e.RawData, 0, e.RawData.Length);
                // -1 stands for an unknown type; only the I/C identifier pair changes it.
                var barcodeType = (BarcodeType)(-1);
                // EAN128
                if (e.CodeId == "I" && e.AimId == "C")
                    barcodeType = BarcodeType.EAN128;
                // Codes with the c/E identifiers and fewer than 13 characters are left-padded with
                // zeros to 13. For example, a 12-digit code gets one leading 0 and an 8-character
                // code gets five.
                if (e.CodeId == "c" && e.AimId == "E" && barcode.Length < 13)
                {
                    if (barcode.Length == 12)
                    {
                        barcode = "0" + barcode;
                    }
                    else
                    {
                        barcode = (new string('0', 13 - barcode.Length)) + barcode;
                    }
                }
                OnScan(barcode, barcodeType);
            }
        }

        /// <summary>
        /// Overrides the base Dispose, so this runs also when called through the base type; it also
        /// releases the shared decoder.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            // Clearing the registration only when it points to this object lets a new scanner be
            // constructed afterwards.
            if (instance == this)
                instance = null;

            if (this.decoder != null)
            {
                this.decoder.Dispose();
                // Setting the field to null makes the null checks in OnKeyDown, OnKeyUp and
                // TurnOff do nothing from now on, and a second Dispose skips disposing the decoder
                // again.
                this.decoder = null;
            }
        }
    }
}
