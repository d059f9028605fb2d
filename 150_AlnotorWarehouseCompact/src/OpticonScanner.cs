/*
 * Drives an Opticon reader through the H1xSDK BarcodeDevice and ScanBarcode types and passes each
 * decoded string to OnScan. A static constructor hooks FormControl's global key events and
 * forwards them to the one live instance: pressing F5 or F17 presses the trigger, and releasing
 * that same key releases it. TurnOn initializes the device on first use. The key handlers and the
 * data callback share the on flag, the press state and the active key.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Alnotor.CompactForms;
using H1xSDK;
using Alnotor;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Class to support barcode scanning using Opticon devices
    /// </summary>
    public class OpticonScanner : BarcodeScanner
    {
        /// <summary>
        /// First scan button
        /// </summary>
        public const Keys SCAN_KEY1 = Keys.F5 | Keys.F17;

        /// <summary>
        /// The single constructed scanner; the static key handlers do nothing while it is null.
        /// </summary>
        static OpticonScanner instance;

        static OpticonScanner()
        {
            FormControl.GlobalKeyDown += new KeyEventHandler(FormControl_GlobalKeyDown);
            FormControl.GlobalKeyUp += new KeyEventHandler(FormControl_GlobalKeyUp);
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


        Keys activeScanKey = Keys.None;
        bool scanPressed;

        /// <summary>
        /// Registers itself as the target for key events; constructing a second scanner throws
        /// while instance is set.
        /// </summary>
        public OpticonScanner()
        {
            if (instance != null)
                throw new InvalidOperationException();
            instance = this;
        }

        private void OnKeyDown(KeyEventArgs e)
        {
            // Ignores repeated KeyDown events while the trigger is held, so TriggerPress is sent
            // once per press.
            if (this.scanPressed)
                return;
            // turn on scanning by SCAN button
            if (bd != null && this.isTurnOn && (e.KeyCode == Keys.F5 || e.KeyCode == Keys.F17))
            {
                // Remembers which key started the scan, so only releasing that key ends it.
                this.activeScanKey = e.KeyCode;
                e.Handled = true;
                this.scanPressed = true;
                try
                {
                    bd.TriggerPress();
                }
                catch
                {
                }
            }
        }

        private void OnKeyUp(KeyEventArgs e)
        {
            // While activeScanKey is None, releases of ordinary keys do not match and pass through
            // unhandled.
            if (e.KeyCode == this.activeScanKey)
            { 
                this.scanPressed = false;
                if (this.bd != null)
                {
                    e.Handled = true;
                    this.activeScanKey = Keys.None;
                    try
                    {
                        bd.TriggerRelease();
                    }
                    catch
                    {
                    }
                }
            }
        }

        BarcodeDevice bd;
        ScanBarcode scanBarcode;
        byte[] buffer = new byte[4096];

        bool init;
        bool isTurnOn;

        /// <summary>
        /// True only after Initialize finished without an exception and while the device still
        /// exists, because Dispose sets bd to null.
        /// </summary>
        private bool IsInit
        {
            get
            {
                if (this.init == false || bd == null)
                    return false;
                return true;
            }
        }

        private void Initialize()
        {
            try
            {
                bd = new BarcodeDevice();
                bd.SetOptions("RZ", BarcodeDevice.MaskOptions.Device);
                bd.KeyboardHook = false;
                string old = "XSW";
                // The current XSW option is read back and logged before it is overwritten below.
                bd.GetOptions(ref old, BarcodeDevice.MaskOptions.Device);
                Log.Write("XSW =" + old);

                string options =         "XSW = 0A-19-01-00-00-05-00-00-00-14\r\n"
                                 + "      00-0F-00-00-01-60-00-00-00-00\r\n"
                                 + "      00-01-00-00-00-00-00-D8-01-02\r\n"
                                 + "      03-04-FF-FF-FF-FF-FF-FF-FF-FF\r\n"
                                 + "      FF-0C-0F-01-FF-FF";

                bd.SetOptions(options, BarcodeDevice.MaskOptions.Device);
    
                scanBarcode = new ScanBarcode();
                scanBarcode.GoodReadSoundEnable = true;
                scanBarcode.ReadMode = ScanBarcode.ReadModes.OneShot;
                scanBarcode.BarcodeDataReceived += new ScanBarcode.BarcodeDataReceivedEventHandler(scanBarcode_BarcodeDataReceived);
                // Set last, so an exception above leaves init false and the next TurnOn retries
                // initialization.
                init = true;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Error initializing the Opticon scanning system"), ex);
                this.init = false;
                return;
            }
        }

        void scanBarcode_BarcodeDataReceived()
        {
            if (!this.isTurnOn)
                return;
            try
            {
                // Fills the shared 4096-byte buffer; only the returned count of bytes is decoded
                // as ASCII.
                int char_catch = scanBarcode.ReadBarcodeData(buffer);

                ASCIIEncoding ascii = new ASCIIEncoding();
                string tag = ascii.GetString(buffer, 0, char_catch);

                OnScan(tag);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        public override void TurnOn()
        {
            // Initialization runs on the first TurnOn and again after any failed attempt; with no
            // device object, the scanner stays off.
            if (!IsInit)
                Initialize();
            if (bd == null)
                return;

            if (!bd.BarcodeReaderEnabled)
                bd.BarcodeReaderEnabled = true;

            this.isTurnOn = true;
        }

        /// <summary>
        /// Only clears flags and leaves the reader enabled; OnKeyDown and the data callback both
        /// check isTurnOn, so triggers and reads are ignored.
        /// </summary>
        public override void TurnOff()
        {
            this.isTurnOn = false;
            this.scanPressed = false;
            this.activeScanKey = Keys.None;
        }

        public override bool IsTurnedOn
        {
            get
            {
                // Combines the software flag with the device's own BarcodeReaderEnabled state.
                if (this.isTurnOn && this.IsInit && bd != null && bd.BarcodeReaderEnabled)
                    return true;

                return false;
            }
        }

        public new void Dispose()
        {
            // Disables the reader before disposing the device, then releases ScanBarcode; both
            // fields are nulled, so IsInit and the key handlers see no device.
            base.Dispose();
            if (bd != null)
            {
                if (bd.BarcodeReaderEnabled)
                    bd.BarcodeReaderEnabled = false;
                bd.Dispose();
                bd = null;
            }
            if (this.scanBarcode != null)
            {
                scanBarcode.Dispose();
                scanBarcode = null;
            }
        }
    }

}
