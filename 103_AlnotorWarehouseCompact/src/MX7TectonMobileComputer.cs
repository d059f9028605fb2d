/*
 * Adapts the handheld's ManagedLXEAPI scanner to the app's MobileComputer and BarcodeScanner
 * abstractions. The constructor builds one InternalScanner, which saves the current code-ID mode
 * and EAN128 settings, gives EAN128 reads a marker prefix, disables scan keys and input, enables
 * the scanner and subscribes to BarcodeScan. TurnOn and TurnOff only switch input on and off. Each
 * scan is read, stripped of the marker and forwarded through OnScan. Dispose puts the saved
 * settings back and disables the scanner.
 */
using ManagedLXEAPI;
using System;
using Alnotor;
using Alnotor.Barcoding;
using Alnotor.CompactForms;

namespace Alnotor.Warehouse.Compact
{
    public class MX7TectonMobileComputer : MobileComputer
    {
        /// <summary>
        /// Created once in the constructor and returned by Scanner for the lifetime of this object.
        /// </summary>
        private InternalScanner _scanner;


        public MX7TectonMobileComputer()
        {
            if (!IsCurrentDeviceMX7Tecton())
                throw new InvalidOperationException(LR.Get("The terminal is not an LXE (MX7 Tecton) device."));

            _scanner = new InternalScanner();
        }

        public static bool IsCurrentDeviceMX7Tecton()
        {
           return true;
        }

        /// <summary>
        /// The ID is the serial number with an "LXE-" prefix, passed through CleanupDeviceId. Any
        /// exception yields a localized error text instead, so callers always get a string.
        /// </summary>
        public override string GetDeviceId()
        {
            try
            {
                VersionInfo Version;
                Version = new VersionInfo();
                string val = Version.GetSerialNumber();
                val = "LXE-" + val;
                return CleanupDeviceId(val);
            }
            catch
            {
                return LR.Get("Error when getting the device ID");
            }
        }

        public override Barcoding.BarcodeScanner Scanner
        {
            get { return _scanner; }
        }

        private class InternalScanner : BarcodeScanner
        {
            private Scanner _scanner = new Scanner();
            private Display _display = new Display();
            /// <summary>
            /// Set on the first failed TurnOn, so the message box and log entry appear only once
            /// per scanner instance.
            /// </summary>
            private bool _fTurnOnMessageShown;
            private bool _fTurnedOn;
            /// <summary>
            /// Holds the code-ID mode read at construction, so Dispose can restore it.
            /// </summary>
            private Scanner.CODE_ID _codeID;
            /// <summary>
            /// Holds the EAN128 configuration as it was before the prefix was added, so Dispose can
            /// restore it.
            /// </summary>
            private Scanner.SCAN_SYMBOLOGY _symbol = new Scanner.SCAN_SYMBOLOGY();

            public override bool IsTurnedOn
            {
                get { return _fTurnedOn; }
            }

            public InternalScanner()
            {
                try
                {
                    int retCode = _scanner.ScannerDisable();
                    if (retCode != 1)
                        Log.Write("MX7TectonMobileComputer.InternalScanner.LXEScannerDisable error");
                    _codeID = _scanner.GetCodeID();
                    _symbol.Name = "EAN128";
                    // This read must come before the SymSetConfig call below; otherwise the saved
                    // copy would already carry the prefix.
                    _scanner.SymGetConfig(ref _symbol);
                    bool success = _scanner.SetCodeID((ManagedLXEAPI.Scanner.CODE_ID)2);
                    if(!success)
                        Log.Write("MX7TectonMobileComputer.InternalScanner.SetCodeID error");
                    
                    Scanner.SCAN_SYMBOLOGY symbol = new Scanner.SCAN_SYMBOLOGY();
                    symbol.Name = "EAN128";
                    // This marker must match the string that _scanner_BarcodeScan checks and
                    // removes.
                    symbol.prefix = "#EAN128#";
                    symbol.useprefix = 1;
                    _scanner.SymSetConfig(symbol);
                  
                    retCode = _scanner.HasIntScanner();
                    if (retCode == 0)
                        Log.Write("MX7TectonMobileComputer.InternalScanner.HasIntScanner return 0");

                    retCode = _scanner.ScannerKeysOff();
                    if (retCode == 0)
                        Log.Write("MX7TectonMobileComputer.InternalScanner.ScannerKeysOff error");

                    // Input stays off until TurnOn, while ScannerEnable below keeps the scanner
                    // itself ready. No scan reaches OnScan before TurnOn.
                    retCode = _scanner.InputDisable();
                    if (retCode != 1)
                        Log.Write("MX7TectonMobileComputer.InternalScanner.InputDisable error");

                    retCode = _scanner.ScannerEnable();
                    if (retCode != 1)
                        Log.Write("MX7TectonMobileComputer.InternalScanner.LXEScannerEnable error");

                    _scanner.BarcodeScan += new Scanner.ScannerEventHandler(_scanner_BarcodeScan);
                    _fTurnedOn = false;
                }
                catch
                {
                }
            }

            /// <summary>
            /// Only a return code of 1 counts as success. On failure _fTurnedOn keeps its previous
            /// value.
            /// </summary>
            public override void TurnOn()
            {
                int retCode = _scanner.InputEnable();
                if (retCode != 1)
                {
                    if (!_fTurnOnMessageShown)
                    {
                        _fTurnOnMessageShown = true;
                        MessageBox.Show(LR.Get("Failed to enable the LXE (MX7 Tecton) scanner)"));
                        Log.Write("MX7TectonMobileComputer.InternalScanner.LXEScannerEnable error");
                    }
                }
                else
                    _fTurnedOn = true;
            }

            public override void TurnOff()
            {
                int retCode = _scanner.InputDisable();
                if (retCode != 1)
                {
                    Log.Write("MX7TectonMobileComputer.InternalScanner.LXEScannerDisable error");
                }
                 // Cleared even when InputDisable fails, so IsTurnedOn reports off after any
                 // TurnOff.
                 _fTurnedOn = false;
            }

            private void _scanner_BarcodeScan(object sender)
            {
                // Passed by ref as the buffer limit for GetData.
                int maxDataLen = 4096;

                string scanned = _scanner.GetData(ref maxDataLen);
                // A type of -1 means the symbology was not identified. Only reads with the marker
                // are tagged EAN128.
                BarcodeType type = (BarcodeType)(-1);
                
                // Example: "#EAN128#0123" is forwarded as "0123" with type EAN128. A read without
                // the marker passes unchanged with type -1.
                if (scanned.StartsWith("#EAN128#"))
                {
                    // Delete EAN128 identifier so that it will not forward to the higher layers
                    string rest = scanned.Substring("#EAN128#".Length);
                    type = BarcodeType.EAN128;
                    scanned = rest;
                }

                OnScan(scanned, type);
            }


            /// <summary>
            /// Turns input off first, then restores the code ID and the EAN128 configuration saved
            /// at construction, and only then disables the scanner.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();

                TurnOff(); 

                bool success = _scanner.SetCodeID(_codeID);
                if(!success)
                    Log.Write("MX7TectonMobileComputer.Dispose.SetCodeID error");
                 _scanner.SymSetConfig(_symbol);
                int retCode = _scanner.ScannerDisable();
                if (retCode != 1)
                    Log.Write("MX7TectonMobileComputer.Dispose.ScannerDisable error");
            }
        }
       
    }

}
