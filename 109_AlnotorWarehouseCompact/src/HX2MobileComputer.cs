/*
 * Wraps an LXE HX2 handheld's built-in scanner behind the shared MobileComputer and BarcodeScanner
 * types. The outer class builds one InternalScanner in its constructor, exposes it through
 * Scanner, and derives a device ID from the unit's serial number. InternalScanner sets up the
 * hardware once at construction, leaving it enabled but with input off. TurnOn and TurnOff then
 * switch input on and off, and each scan event either forwards the decoded data or sounds a
 * warning. Dispose restores the saved code ID setting and disables the hardware.
 */
using Alnotor.Barcoding;
using ManagedLXEAPI;
using System;
using System.IO;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// LXE (HX2)
    /// </summary>
    public class HX2MobileComputer : MobileComputer
    {
        /// <summary>
        /// Created once per instance and handed out by Scanner, so every caller shares the same
        /// scanner state.
        /// </summary>
        private InternalScanner _scanner;
        public HX2MobileComputer()
        {
            if (!IsCurrentDeviceHX2())
                throw new InvalidOperationException(LR.Get("The terminal is not an LXE (HX2) device."));

            _scanner = new InternalScanner();
        }
        /// <summary>
        /// Returns true without examining the device, so the constructor's check passes on any
        /// terminal.
        /// </summary>
        public static bool IsCurrentDeviceHX2()
        {
            return true;
        }

        public override string GetDeviceId()
        {
            try
            {
                VersionInfo versionInfo = new VersionInfo();
                String deviceID = versionInfo.GetSerialNumber();
                // A serial of "123" becomes "LXE-HX2-123" before CleanupDeviceId processes it.
                deviceID = "LXE-HX2-" + deviceID;
                return CleanupDeviceId(deviceID);
            }
            catch
            {
                // On any exception the localized error text is returned in place of an ID, so
                // callers receive a string either way.
                return LR.Get("Error when getting the device ID");
            }
        }

        public override BarcodeScanner Scanner
        {
            get { return _scanner; }
        }

        class InternalScanner : BarcodeScanner
        {
            //WAV file for LXE HX2 device about scanning attempt when scanner disabled
            private const string _strScannerDisabledWAV = "ScannerDisabled.wav";

            private bool _fTurnOnMessageShown;
            private Scanner.CODE_ID _codeID;
            private bool _fTurnedOn;
            public override bool IsTurnedOn
            {
                get { return _fTurnedOn; }
            }

            private Scanner _scanner = new Scanner();
            private Display _display = new Display();
            /// <summary>
            /// Failed steps are only logged and setup continues; an exception is caught and logged
            /// too, so construction itself does not fail here.
            /// </summary>
            public InternalScanner()
            {
                try
                {
                    int retValue = _scanner.ScannerDisable();
                    if (retValue != 1)
                    {
                        Log.Write("HX2MobileComputer.InternalScanner.LXEScannerDisable error");
                    }
                    // Keeps the device's current code ID setting so Dispose can put it back.
                    _codeID = _scanner.GetCodeID();

                    // Makes the device prefix each scan with a symbology letter, which
                    // _scanner_BarcodeScan reads and strips.
                    bool boolVal = _scanner.SetCodeID(ManagedLXEAPI.Scanner.CODE_ID.Symbology);
                    if (boolVal == false)
                    {
                        Log.Write("HX2MobileComputer.InternalScanner.SetCodeID error");
                    }
                    retValue = _scanner.HasIntScanner();
                    if (retValue == 0)
                    {
                        Log.Write("HX2MobileComputer.InternalScanner.HasIntScanner return 0");
                    }
                    retValue = _scanner.ScannerKeysOff();
                    if (retValue == 0)
                    {
                        Log.Write("HX2MobileComputer.InternalScanner.ScannerKeysOff error");
                    }
                    // The hardware is enabled below but input stays off until TurnOn calls
                    // InputEnable, so the object starts with IsTurnedOn false.
                    retValue = _scanner.InputDisable();
                    if (retValue != 1)
                    {
                        Log.Write("HX2MobileComputer.InternalScanner.InputDisable error");
                    }

                    retValue = _scanner.ScannerEnable();
                    if (retValue != 1)
                    {
                        Log.Write("HX2MobileComputer.InternalScanner.LXEScannerEnable error");
                    }

                    // The handler is attached after configuration; scans arriving before TurnOn
                    // reach it but take the disabled branch.
                    _scanner.BarcodeScan += new Scanner.ScannerEventHandler(_scanner_BarcodeScan);
                    _fTurnedOn = false;
                }
                catch (Exception ex)
                {
                    Log.Write("InternalScanner", ex);
                }
            }

            /// <summary>
            /// Name selects the symbology; SymGetConfig fills the rest of the struct by reference.
            /// </summary>
            private Scanner.SCAN_SYMBOLOGY GetSymConfig(string strName)
            {
                Scanner.SCAN_SYMBOLOGY scan;
                scan = new Scanner.SCAN_SYMBOLOGY();
                scan.Name = strName;
                _scanner.SymGetConfig(ref scan);
                return scan;
            }

            /// <summary>
            /// Reads the named symbology's current settings, clears stripid and writes them back.
            /// </summary>
            private void DisableStripID(string strName)
            {
                Scanner.SCAN_SYMBOLOGY scan;
                scan = GetSymConfig(strName);
                scan.stripid = 0;
                _scanner.SymSetConfig(scan);
            }

            public override void TurnOn()
            {
                int retValue = _scanner.InputEnable();
                if (retValue != 1)
                {
                    // The message box appears at most once per scanner instance; later failures
                    // are neither shown nor logged.
                    if (!_fTurnOnMessageShown)
                    {
                        _fTurnOnMessageShown = true;
                        CompactForms.MessageBox.Show(LR.Get("Failed to enable the LXE (HX2) scanner)"));
                        Log.Write("HX2MobileComputer.InternalScanner.LXEScannerEnable error");
                    }
                }
                else
                    _fTurnedOn = true;
            }
            /// <summary>
            /// Clears the flag even when InputDisable reports failure, so IsTurnedOn reads false
            /// afterwards regardless.
            /// </summary>
            public override void TurnOff()
            {
                int retValue = _scanner.InputDisable();
                if (retValue != 1)
                {
                    Log.Write("HX2MobileComputer.InternalScanner.LXEScannerDisable error");
                }
                _fTurnedOn = false;
            }

            private void _scanner_BarcodeScan(object sender)
            {
                // Passed by reference to GetData as the buffer size.
                int size = 4096;
                string barcode = _scanner.GetData(ref size);

                // With the symbology code ID set, the first character is the type prefix: "K12345"
                // yields "12345" as Code128. Another letter is stripped and gives Unknown, and
                // data starting with a non-letter is kept whole as Unknown.
                char ch = barcode[0];
                BarcodeType symbology = BarcodeType.Unknown;
                if (char.IsLetter(ch))
                {
                    barcode = barcode.Substring(1);
                    // 'K' prefix marks Code 128
                    if (ch == 'K')
                        symbology = BarcodeType.Code128;
                }
                // Scans only reach OnScan while turned on; otherwise the data is dropped and the
                // user hears a warning.
                if (_fTurnedOn)
                    OnScan(barcode, symbology);
                else
                {
                    // The WAV is looked for under PathConfiguration.SoundsPath; if it is absent, a
                    // system exclamation beep plays instead.
                    string scannerDisabledWAV_Path = Path.Combine(PathConfiguration.SoundsPath, _strScannerDisabledWAV);
                    if (File.Exists(scannerDisabledWAV_Path))
                    {
                        try
                        {
                            AudioPlayer.Play(_strScannerDisabledWAV);
                        }
                        catch (Exception ex)
                        {
                            Log.Write("AudioPlayer.Play failed", ex);
                        }
                    }
                    else
                    {
                        //Wav file do not exists, use simple beep
                        try
                        {
                            NativeMethods.MessageBeep((uint)NativeMethods.BeepCause.ExclamationMessageBox);
                        }
                        catch (Exception ex)
                        {
                            Log.Write("MessageBeep failed", ex);
                        }
                    }
                }
            }

            /// <summary>
            /// Turns input off, restores the code ID saved at construction and disables the
            /// scanner, logging failures without stopping.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();
                TurnOff();

                bool boolVal = _scanner.SetCodeID(_codeID);
                if (boolVal == false)
                {
                    Log.Write("HX2MobileComputer.Dispose.SetCodeID error");
                }

                int retValue = _scanner.ScannerDisable();
                if (retValue != 1)
                {
                    Log.Write("HX2MobileComputer.Dispose.ScannerDisable error");
                }
            }
        }
    }
}
