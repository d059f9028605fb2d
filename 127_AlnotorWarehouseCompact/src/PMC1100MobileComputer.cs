/*
 * Connects a handheld Windows CE terminal's built-in 1D barcode scanner and Wi-Fi adapter to the
 * app's MobileComputer abstraction. The constructor subscribes to global key events and creates an
 * InternalScanner. That scanner owns a hidden message window; the native library posts decoded
 * barcodes to it, and it forwards them through OnScan. The scan keys start and stop the laser
 * through OnKeyDown and OnKeyUp, gated by the scanner's on/off flag. GetDeviceId builds and caches
 * an identifier from a Wi-Fi adapter's hardware address, powering the radio up temporarily if it
 * is off.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public class PMC1100MobileComputer : MobileComputer
    {
        /// <summary>
        /// Type codes that the native scanner library reports in a read message's WParam. The
        /// supplemental variants combine a base code with high bits: 0x48 is UPCA (0x08) plus 0x40.
        /// </summary>
        private enum BarcodeTypes
        {
            TYPE_NotApplicable = 0x00,
            TYPE_Code39 = 0x01,
            TYPE_Codabar = 0x02,
            TYPE_Code128 = 0x03,
            TYPE_Discrete2of5 = 0x04,
            TYPE_IATA2of5 = 0x05,
            TYPE_Interleaved2of5 = 0x06,
            TYPE_Code93 = 0x07,
            TYPE_UPCA = 0x08,
            TYPE_UPCAw2Supps = 0x48,
            TYPE_UPCAw5Supps = 0x88,
            TYPE_UPCE0 = 0x09,
            TYPE_EAN13 = 0x0B,
            TYPE_EAN13w2Supps = 0x4B,
            TYPE_EAN13w5Supps = 0x8B,
            TYPE_MSI = 0x0E,
            TYPE_EAN128 = 0x0F,
            TYPE_UPCE1 = 0x10,
            TYPE_UPCE1w2Supps = 0x50,
            TYPE_UPCE1w5Supps = 0x90,
            TYPE_TriopticCode39 = 0x15,
            TYPE_BooklandEAN = 0x16,
            TYPE_CouponCode = 0x17,
            TYPE_UPCE0w2Supps = 0x49,
            TYPE_UPCE0w5Supps = 0x89,
            TYPE_EAN8 = 0x0A,
            TYPE_RSSLimited = 0x23,
            TYPE_RSS14 = 0x24,
            TYPE_RSSExpanded = 0x25
        };

        private enum SCAN_SUPPLEMENTALS
        {
            SUPPLEMENTALS_NO,
            SUPPLEMENTALS_UPC_EAN_DECODE,
            SUPPLEMENTALS_UPC_EAN_AUTODISCRIMINATE,
            SUPPLEMENTALS_SMART,
            SUPPLEMENTALS_378_379,
            SUPPLEMENTALS_978
        };

        /// <summary>
        /// Signature of the native scan callback. OnKeyDown passes null here, so decoded data
        /// arrives only as window messages.
        /// </summary>
        private delegate void pCallBack(IntPtr wParam, IntPtr lParam);

        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerInit(IntPtr hWnd);
       [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerOpen(IntPtr hWnd);
        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerClose(IntPtr hWnd);

        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerScanStart(pCallBack callback);
        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerScanStop();

        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerSetReceiveType(int nRecvType);
        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerSetWindow(IntPtr hWnd);
        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerSetAllEnable(IntPtr hWnd);
        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBScannerSetSupplementals(SCAN_SUPPLEMENTALS supplementals);

        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBBarcodeIsEnable(BarcodeTypes byType);
        [DllImport("MB_Barcode1D.dll")]
        private static extern int MBBarcodeSetEnable(BarcodeTypes byType, int bEnable);

        [DllImport("MB_CommonAPI.dll")]
        private static extern int MBAPISetWLANPower(bool bPowerOn);
        [DllImport("MB_CommonAPI.dll")]
        private static extern int MBAPIGetWLANPower();

        private class InternalScanner : BarcodeScanner
        {
            /// <summary>
            /// Hidden window whose handle is given to MBScannerInit, so the native library posts
            /// its read and connection-status messages here.
            /// </summary>
            private class ScannerAccepterWindow : Microsoft.WindowsCE.Forms.MessageWindow
            {
                protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
                {
                    const int WM_MB_BarcodeApp_Read             = 1124;
                    const int WM_MB_BarcodeApp_ConnectStatus    = 1125;

                    switch (msg.Msg)
                    {
                        // WParam carries the BarcodeTypes code, and LParam points to the decoded
                        // text as a UTF-16 string.
                        case WM_MB_BarcodeApp_Read:
                            {
                                BarcodeTypes type = (BarcodeTypes)(int)(IntPtr)msg.WParam;

                                string sData = Marshal.PtrToStringUni(msg.LParam);
                                // Only EAN-128 maps to a library symbology. Every other type
                                // reaches OnScan as the out-of-range value -1 cast to BarcodeType.
                                BarcodeType aInternalBarcodeType = (BarcodeType)(-1);
                                switch (type)
                                {
                                    case BarcodeTypes.TYPE_EAN128: aInternalBarcodeType = BarcodeType.GS1_128; break;
                                }
                                scanner.OnScan(sData, aInternalBarcodeType);
                            }
                            break;
                        case WM_MB_BarcodeApp_ConnectStatus:
                            break;
                        default:
                            break;
                    }
                    // Passes every message, including the handled ones, on to the default
                    // processing.
                    base.WndProc(ref msg);
                }

                private InternalScanner scanner;

                public ScannerAccepterWindow(InternalScanner scanner)
                {
                    this.scanner = scanner;
                }
            }

            private ScannerAccepterWindow window;

            /// <summary>
            /// Software on/off state. Neither TurnOn nor TurnOff calls the native library; the flag
            /// only decides whether a scan-key press starts the laser.
            /// </summary>
            private bool _fTurnedOn;
            public override bool IsTurnedOn
            {
                get
                {
                    return this._fTurnedOn;
                }
            }

            public InternalScanner()
                : base()
            {
                try
                {
                    // Kill MB_Management and BarcodeTray if they're running, they should not capture c-button
                    Process aprocBarTray = null;
                    // A lookup that returns null means the process is not running, so nothing is
                    // killed. A failure in either lookup or kill is logged and construction
                    // continues.
                    aprocBarTray = ToolHelp.GetProcess("MB_BarcodeTray.exe");
                    if (aprocBarTray != null)
                        aprocBarTray.Kill();
                    Process aprocMBMgr = null;
                    aprocMBMgr = ToolHelp.GetProcess("MB_Management.exe");
                    if (aprocMBMgr != null)
                        aprocMBMgr.Kill();
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write("Get and kill process failed", ex);
                }

                try
                {
                    // The window must exist before MBScannerInit because its handle is the
                    // destination for read messages.
                    this.window = new ScannerAccepterWindow(this);
#pragma warning disable 0219
                    int ret;
                    ret = MBScannerInit(window.Hwnd);
                    // Native calls return -1 on failure. Failures are logged and setup continues
                    // with the remaining calls.
                    if (ret == -1) Alnotor.Log.Write("PMC1100MobileComputer.InternalScanner.MBScannerInit error");

                    ret = MBScannerSetReceiveType(0); // only activated window
                    if (ret == -1) Alnotor.Log.Write("PMC1100MobileComputer.InternalScanner.MBScannerSetReceiveType error");

                    ret = MBScannerSetSupplementals(SCAN_SUPPLEMENTALS.SUPPLEMENTALS_978);
                    if (ret == -1) Alnotor.Log.Write("PMC1100MobileComputer::InternalScanner::MBScannerSetSupplementals error");
                    ret = MBScannerSetSupplementals(SCAN_SUPPLEMENTALS.SUPPLEMENTALS_SMART);
                    if (ret == -1) Alnotor.Log.Write("PMC1100MobileComputer::InternalScanner::MBScannerSetSupplementals error");

                    ret = MBBarcodeSetEnable(BarcodeTypes.TYPE_BooklandEAN, 0);
                    if (ret == -1) Alnotor.Log.Write("PMC1100MobileComputer::InternalScanner::MBBarcodeSetEnable(TYPE_BooklandEAN, 0) error");
#pragma warning restore 0219

                    // The scanner starts turned off, so scan keys do nothing until TurnOn is
                    // called.
                    this._fTurnedOn = false;
                }
                catch
                {
                }

                // The subscription is made outside the try block, so it happens even if the native
                // setup threw.
                CommonDevice.OnResume += new EventHandler(CommonDevice_OnResume);
            }

            /// <summary>
            /// After the device resumes, re-registers the same message window and receive type.
            /// Supplemental and Bookland settings are not re-applied here.
            /// </summary>
            private void CommonDevice_OnResume(object sender, EventArgs e)
            {
#pragma warning disable 0219
                int ret;
                ret = MBScannerInit(window.Hwnd);
                if (ret == -1) Alnotor.Log.Write("CommonDevice_OnResume::MBScannerInit error");

                ret = MBScannerSetReceiveType(0); // only activated window
                if (ret == -1) Alnotor.Log.Write("CommonDevice_OnResume::MBScannerSetReceiveType error");
#pragma warning restore 0219
            }

            #region BarcodeScanner Members

            public override void TurnOn()
            {
                this._fTurnedOn = true;
            }

            public override void TurnOff()
            {
                this._fTurnedOn = false;
            }

            public override void Dispose()
            {
                // Unsubscribing with a new delegate works because delegate equality compares the
                // target and the method.
                CommonDevice.OnResume -= new EventHandler(CommonDevice_OnResume);
                this.TurnOff();
                // TurnOff runs first, so key handling no longer starts scans before the native
                // scanner is closed.
                int ret = MBScannerClose(IntPtr.Zero);
                if (ret == -1) Alnotor.Log.Write("PMC1100MobileComputer.InternalScanner.MBScannerClose error");

                // The message window is disposed after MBScannerClose, so it can still receive
                // messages while the scanner is shutting down.
                if (this.window != null)
                    this.window.Dispose();
                base.Dispose();
            }

            #endregion

            #region Key handlers

            public void OnKeyDown(KeyEventArgs e)
            {
                int keyCode = (int)e.KeyCode;
                // 208 - Up scan, 209 - Cent scan, 210 - Down scan
                if (keyCode >= 208 && keyCode <= 210)
                {
                    if (this._fTurnedOn)
                    {
                        // Holding a scan key keeps the laser active. It runs from this call until
                        // the matching key-up calls MBScannerScanStop.
                        int ret = MBScannerScanStart(null);
                        if (ret == -1) Alnotor.Log.Write("PMC1100MobileComputer.InternalScanner.MBScannerScanStart error");
                    }
                }
            }

            public void OnKeyUp(KeyEventArgs e)
            {
                int keyCode = (int)e.KeyCode;
                // 208 - Up scan, 209 - Cent scan, 210 - Down scan
                if (keyCode >= 208 && keyCode <= 210)
                {
                    // Stop is sent on every scan-key release, even while turned off. This ensures
                    // a scan started before TurnOff still ends.
                    int ret = MBScannerScanStop();
                    if (ret == -1) Alnotor.Log.Write("PMC1100MobileComputer.InternalScanner.MBScannerScanStop error");
                }
            }
            #endregion
        }

        /// <summary>
        /// Null after Dispose. The global key handlers check for this, so key events arriving after
        /// disposal are ignored.
        /// </summary>
        private InternalScanner _scanner = null;

        public override BarcodeScanner Scanner
        {
            get { return this._scanner; }
        }

        // Scanning is managed by global key tracking
        private void FormControl_GlobalKeyDown(object sender, KeyEventArgs e)
        {
            if (this._scanner != null)
                this._scanner.OnKeyDown(e);
        }

        void FormControl_GlobalKeyUp(object sender, KeyEventArgs e)
        {
            if (this._scanner != null)
                this._scanner.OnKeyUp(e);
        }

        private string _strDeviceId = String.Empty;

        public PMC1100MobileComputer()
        {
            // IsCurrentDevicePMC1100 returns true unconditionally, so this guard never throws as
            // shown.
            if (!IsCurrentDevicePMC1100())
                throw new InvalidOperationException(LR.Get("The terminal is not a Proton device (PMC-1100)."));

            // Static events hold references to this instance until Dispose removes the handlers.
            Alnotor.CompactForms.FormControl.GlobalKeyDown += FormControl_GlobalKeyDown;
            Alnotor.CompactForms.FormControl.GlobalKeyUp += FormControl_GlobalKeyUp;

            this._scanner = new InternalScanner();
        }

        public static bool IsCurrentDevicePMC1100()
        {
            return true; // нельзя определить модель конкретного устройства
        }

        public override string GetDeviceId()
        {
            // A cached ID is reused unless it starts with the error prefix, in which case the
            // adapter lookup runs again.
            if (!String.IsNullOrEmpty(this._strDeviceId))
                if (!this._strDeviceId.StartsWith("GETDEVICEID-ERROR"))
                    return this._strDeviceId;

            string ret = "GETDEVICEID-ERROR";
            int iRet;
            bool fPowerDownAfter = false;

            // включаем WiFi
            iRet = MBAPIGetWLANPower();
            switch (iRet)
            {
                case 12: // OFF
                    iRet = MBAPISetWLANPower(true);
                    System.Threading.Thread.Sleep(5000); // пауза, чтобы адаптер включился
                    fPowerDownAfter = true;
                    // Falls through to the on branch so the adapters are read while the radio is
                    // temporarily powered.
                    goto case 11;
                case 11: // ON
                    List<Alnotor.IpAdapterInfo> adapters = Alnotor.ToolHelp.GetLocalAdaptersInfo();
                    // Every adapter that matches overwrites ret, so the last matching
                    // Ethernet-type adapter whose name doesn't start with "BT" wins. If none
                    // match, ret keeps the error prefix.
                    foreach (Alnotor.IpAdapterInfo info in adapters)
                    {
                        if (info.Type == Alnotor.IpAdapterInfo.MIB_IF_TYPE.MIB_IF_TYPE_ETHERNET)
                            if (!info.AdapterName.StartsWith("BT"))
                            {
                                ret = "PROTON-";
                                // Each address byte becomes two uppercase hex digits. Bytes 00 1A
                                // 2B give the string prefix followed by "001A2B".
                                foreach (byte b in info.Address)
                                    ret += String.Format("{0:X2}", b);
                            }
                    }
                    // Powers the radio back down only if this call turned it on, leaving an
                    // already-on radio as it was.
                    if (fPowerDownAfter) // откат
                        iRet = MBAPISetWLANPower(false);
                    break;
                default:
                    return ret;
            }

            // The normalized result is cached and returned. A later call returns this cache unless
            // the result begins with the error prefix.
            this._strDeviceId = this.CleanupDeviceId(ret);
            return this._strDeviceId;
        }

        public override void Dispose()
        {
            // The handlers are removed before the scanner is disposed, so no key event reaches a
            // disposed scanner.
            Alnotor.CompactForms.FormControl.GlobalKeyDown -= FormControl_GlobalKeyDown;
            Alnotor.CompactForms.FormControl.GlobalKeyUp -= FormControl_GlobalKeyUp;
            if (this._scanner != null)
            {
                this._scanner.Dispose();
                this._scanner = null;
            }

            base.Dispose();
        }
    }
}
