/*
 * Drives the handheld's built-in scanner from a global trigger key. Key-down starts one scan on a
 * background thread, key-up asks the driver to cancel it, and the decoded text goes to OnScan with
 * a type taken from its AIM identifier. The scanner driver opened in the constructor stays open
 * until Dispose, while the keyboard driver is opened only to be configured and then closed. TurnOn
 * and TurnOff only set the flag the key handlers check.
 */
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using NordicId;
using System.Windows.Forms;
using System.Threading;

namespace Alnotor.Warehouse.Compact
{
    class MorphicBarcodeScanner : BarcodeScanner
    {
        private bool _fTurnedOn;
        private MHLDriver _mhlScanner;
        /// <summary>
        /// Holds 0 when idle and 1 while a scan thread exists, and is changed only through
        /// Interlocked, so repeated key-downs cannot start scans in parallel.
        /// </summary>
        private int _scanInProgress;

        public override bool IsTurnedOn => _fTurnedOn;

        public MorphicBarcodeScanner()
        {
            FormControl.GlobalKeyDown += FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp += FormControl_GlobalKeyUp;

            _mhlScanner = new MHLDriver("Scanner", false);
            if (!_mhlScanner.IsOpen())
            {
                Log.Write("Error while open Scanner driver");
            }

            // Setup failures are only logged, so the object is still built without a working
            // scanner.
            if (!_mhlScanner.SetDword("Scanner.TriggerMode", 0))
            {
                Log.Write("Scanner.SetDword(Scanner.TriggerMode) failed");
            }

            var keyboard = new NordicId.MHLDriver("Keyboard");
            if (keyboard.IsOpen())
            {
                if (!keyboard.SetDword("Keyboard.ScanMode", 0))
                {
                    Log.Write("Keyboard.SetDword(Keyboard.ScanMode) failed");
                }

                if (!keyboard.SetDword("SpecialKey.Scan.All.VK", 123))
                {
                    Log.Write("Keyboard.SetDword(SpecialKey.Scan.All.VK) failed");
                }

                if (!keyboard.SetDword("Keyboard.Reload", 1))
                {
                    Log.Write("Keyboard.SetDword(Keyboard.Reload) failed");
                }

                // This handle is needed only for configuration, unlike the scanner driver kept in
                // _mhlScanner.
                if (!keyboard.Close())
                {
                    Log.Write("Keyboard.Close failed");
                    return;
                }
            }
            else
            {
                Log.Write("Error while open Keyboard driver");
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;
            FormControl.GlobalKeyUp -= FormControl_GlobalKeyUp;

            if (_mhlScanner == null)
                return;
            if (!_mhlScanner.IsOpen())
                return;

            if (!_mhlScanner.Close())
            {
                Log.Write("Scanner.Close failed");
            }
        }

        private bool IsTriggerKeyCode(Keys key)
        {
            // Matches Keys.F12, or the single value formed by OR-ing the NumPad9 and F17 codes.
            return key == Keys.F12 || key == (Keys.NumPad9|Keys.F17);
        }

        private void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            if (IsTriggerKeyCode(e.KeyCode))
            {
                if (!_fTurnedOn)
                    return;

                // The cancel request is sent on every trigger release while the scanner is on,
                // whether or not a scan thread is running.
                if (!_mhlScanner.SetBool("Scanner.CancelScan", true))
                {
                    Log.Write("Scanner.CancelScan failed");
                }
            }
        }

        private void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            if (IsTriggerKeyCode(e.KeyCode))
            {
                if (!_fTurnedOn)
                    return;

                // Claims the slot atomically, so a key-down during a running scan is ignored. The
                // finally block frees the slot even if ScannerThread throws.
                if (Interlocked.CompareExchange(ref _scanInProgress, 1, 0) != 0)
                    return;
                var thread = new Thread(() =>
                {
                    try { ScannerThread(); }
                    finally { Interlocked.Exchange(ref _scanInProgress, 0); }
                });
                thread.Name = "Scanner";
                thread.Start();
            }
        }

        private void ScannerThread()
        {
            if (!_mhlScanner.IsOpen())
                return;

            // The result is read as soon as this call returns, so the thread waits here for a
            // decode. A timeout means nothing was read and ends the scan quietly, while any other
            // failure is logged.
            if (!_mhlScanner.SetDword("Scanner.Scan", 2))
            {
                var lastError = _mhlScanner.GetLastError();
                var er = (MHLError)lastError;
                if (er == MHLError.SCANNER_SCAN_TIMEOUT)
                {
                    return;
                }
                Log.Write("SetDword::Scanner.Scan failed: " + _mhlScanner.GetLastErrorMessage());
                return;
            }

            var scanResultString = _mhlScanner.GetString("Scanner.ScanResultString");
            var scanAimCode = _mhlScanner.GetString("Scanner.ScanAIMSI"); 
            // -1 marks an unknown symbology. Only an identifier starting with ']C' maps to
            // Code128, so ']C0' gives Code128, while ']E0', null or a one-character string keep
            // -1.
            BarcodeType foundType = (BarcodeType)(-1);
            if (scanAimCode != null && scanAimCode.Length > 1 && scanAimCode[0] == ']')
            {
                var aCode = scanAimCode[1];
                switch (aCode)
                {
                    case 'C':
                        foundType = BarcodeType.Code128;
                        break;
                }
            }
            // Called on the scanner thread, not the UI thread.
            OnScan(scanResultString, foundType);
        }

        public override void TurnOn()
        {
            _fTurnedOn = true;
        }

        public override void TurnOff()
        {
            _fTurnedOn = false;
        }
    }
}
