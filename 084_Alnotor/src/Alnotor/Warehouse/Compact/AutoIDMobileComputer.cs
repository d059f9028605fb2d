using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Microsoft.WindowsMobile.SharedSource.Bluetooth;
using SEUIC.D300CS;
using Scanner;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// AutoID (Seuic) mobile computer class. Calls functions for barcode scanner and Bluetooth interface.
    /// </summary>
    public class AutoIDMobileComputer : MobileComputer
    {
        private string _strDeviceId;
        private BluetoothInterface _bluetooth;
        private InternalScanner _scanner;
        private bool disposing;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <exception cref="System.InvalidOperationException">The terminal is not a Seuic (AutoID) device.</exception>
        public AutoIDMobileComputer()
        {
            // Throwing here keeps the instance from existing on other hardware, where the SSI2.dll
            // calls made later would fail to load.
            if (!IsCurrentDeviceAutoID())
                throw new InvalidOperationException(LR.Get("The terminal is not a Seuic (AutoID) device."));

            // Sometimes barcode.exe remains running. Kill it
            Process barcode = ToolHelp.GetProcess("barcode.exe");
            // GetProcess returns null when no such process runs, so the kill is skipped on a clean
            // start.
            if (barcode != null)
            {
                barcode.Kill();
            }

            // The scanner is created after the stray process is gone, so its window registers for
            // scan messages against the remaining driver state.
            _scanner = new InternalScanner();
        }


        /// <summary>
        /// Checks if the current device could be a Seuic terminal
        /// </summary>
        /// <returns><c>True</c> if the file \Windows\ssi2.dll was detected; otherwise, <c>false</c></returns>
        public static bool IsCurrentDeviceAutoID()
        {
            // Presence of the scanner DLL is taken as proof of the model; no model string is read.
            return File.Exists(@"\Windows\ssi2.dll");
        }


        /// <summary>
        /// Retrieves the terminal Device ID.
        /// </summary>
        /// <remarks>
        /// Device ID consists of several letters with the terminal model, followed by a dash and the UUID.
        /// </remarks>
        /// <returns>Terminal Device ID.</returns>
        public override string GetDeviceId()
        {
            try
            {
                // The ID is cached after the first success, so the registry and UUID are read at
                // most once per instance unless an error occurs.
                if (!string.IsNullOrEmpty(_strDeviceId))
                    return _strDeviceId;

                const int len = 32;
                byte[] UUID = new byte[len];
                string deviceId = "AutoID-";

                // The three model keys are checked in order and the last one found wins, so a
                // device carrying both the A6EN and A8EN keys is labeled "AutoID8-".
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"\SOFTWARE\Apps\SEUIC" + @" " + "A" + @"6EN"))
                {
                    if (key != null)
                        deviceId = "AutoID6-";
                }

                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"\SOFTWARE\Apps\SEUIC" + @" " + "A" + @"7P"))
                {
                    if (key != null)
                        deviceId = "AutoID7-";
                }

                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"\SOFTWARE\Apps\SEUIC" + @" " + "A" + @"8EN"))
                {
                    if (key != null)
                        deviceId = "AutoID8-";
                }


                // The buffer is 32 bytes, which holds up to 16 UTF-16 characters of UUID; unused
                // bytes stay zero.
                D300SysUI.GetUUID(UUID, UUID.Length);
                string uuid = Encoding.Unicode.GetString(UUID, 0, UUID.Length);
                // Zero padding decodes to '\0' characters, which are trimmed so they do not end up
                // in the ID.
                uuid = uuid.Trim('\0');

                _strDeviceId = deviceId + uuid;
                _strDeviceId = CleanupDeviceId(_strDeviceId);
                return _strDeviceId;
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("GetDeviceId", ex);
                // On failure a localized message is returned instead of an ID and nothing is
                // cached, so the next call tries again.
                return LR.Get("Error when getting the device ID");
            }
        }


        /// <summary>
        /// Bluetooth interface class
        /// </summary>
        public override BluetoothInterface Bluetooth
        {

            get
            {
                // After Dispose has begun no new Bluetooth object is created, and a getter called
                // then returns whatever already exists, possibly null.
                if (_bluetooth == null && !disposing)
                {
                    _bluetooth = new BluetoothInterface();
                }
                return _bluetooth;
            }

        }


        /// <summary>
        /// Accessor to barcode scanner.
        /// </summary>
        public override BarcodeScanner Scanner { get { return _scanner; } }


        /// <summary>
        /// Frees the resources.
        /// </summary>
        public override void Dispose()
        {
            // The flag is set before base cleanup so that a Bluetooth access during disposal does
            // not create a fresh interface.
            disposing = true;
            _scanner.Dispose();
            base.Dispose();
        }


        #region scanner

        private class InternalScanner : BarcodeScanner
        {
            private ScannerAccepterWindow _window;
            private bool _fTurnedOn;

            public override bool IsTurnedOn { get { return _fTurnedOn; } }

            /// <summary>
            /// Constructor
            /// </summary>
            public InternalScanner()
            {
                // The message window is created first and registers with the driver, so scan
                // notifications can arrive as soon as TurnOn enables the laser.
                _window = new ScannerAccepterWindow(this);
                _fTurnedOn = false;
            }


            /// <summary>
            /// Turns ON the functionality of the barcode scanner.
            /// </summary>
            public override void TurnOn()
            {
                ScannerMsg.SSI_EnableScan();
                _fTurnedOn = true;
            }


            /// <summary>
            /// Turns OFF the functionality of the barcode scanner.
            /// </summary>
            public override void TurnOff()
            {
                ScannerMsg.SSI_DisableScan();
                _fTurnedOn = false;
            }


            /// <summary>
            /// Releases unmanaged resources and performs other cleanup operations before unloading
            /// the barcode scanner.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();
                TurnOff();
            }


            #region ScannerAccepterWindow

            /// <summary>
            /// A helper window that accepts strings from barcode scan.
            /// </summary>
            private class ScannerAccepterWindow : ScannerMsg
            {
                private InternalScanner _internalScanner;

                public ScannerAccepterWindow(InternalScanner internalScanner)
                    : base(null)
                {
                    _internalScanner = internalScanner;

                    // The scan handler is attached only when registration succeeds; otherwise
                    // scans never reach OnScan.
                    if (SSI_Register(Hwnd, WM_READMSG))
                        OnScannerReader += ScanReader;
                }

                public void ScanReader(object sender, EventArgs e)
                {
                    ScannerMsg.BARCODE item = new ScannerMsg.BARCODE();

                    // The loop drains every pending barcode, so one notification can deliver
                    // several scans.
                    while (ScannerMsg.SSI_GetData(ref item))
                    {
                        // Each read is acknowledged with a value of 1, which in
                        // ScannerMsg.ScannerOK is SoundRemind, and then the driver buffer is
                        // cleared so the next SSI_GetData returns a new barcode.
                        ScannerMsg.SSI_ReadOK(1);
                        ScannerMsg.SSI_ResetData();
                        string str = item.code;

                        // -1 marks a symbology that is not mapped; only EAN-128 is translated into
                        // the app's barcode type.
                        Alnotor.Barcoding.BarcodeType bt = (Alnotor.Barcoding.BarcodeType)(-1);
                        if (item.type == (int)ScannerMsg.BarcodeType.BCT_EAN_128)
                            bt = Alnotor.Barcoding.BarcodeType.TypeUPS_EAN128;

                        _internalScanner.OnScan(str, bt);
                    }
                }
            }

            #endregion
        }

        #endregion
    }
}
