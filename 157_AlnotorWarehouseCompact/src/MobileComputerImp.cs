/*
 * Adapts an Opticon handheld to the program's MobileComputer and BarcodeScanner types.
 * OpticonMobileComputer builds a device id from the vendor's model name and serial number, creates
 * one OpticonScanner on first access, and holds a Bluetooth interface created with the object.
 * OpticonScanner sets the reader up on the first TurnOn, powering it on if needed and noting
 * whether it was already on. It then passes each decoded read to OnScan as a string. TurnOn and
 * TurnOff only toggle the trigger key, and Dispose puts the reader's power back as it was found.
 */
using System;

using System.Text;

using Alnotor.Warehouse.Compact;
using Alnotor.Barcoding;
using Microsoft.WindowsMobile.SharedSource.Bluetooth;

namespace Alnotor.Warehouse.Compact
{
    public class OpticonMobileComputer : MobileComputer
    {
        /// <summary>
        /// Created with the object and disposed in Dispose.
        /// </summary>
        private BluetoothInterface _bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();

        private Opticon.Sysctl.SystemInfo sysInfo;
        private OpticonScanner scanner;
        /// <summary>
        /// Set by Dispose so the Scanner getter stops creating a scanner; after that it returns the
        /// existing scanner or null.
        /// </summary>
        private bool disposing;

        public OpticonMobileComputer()
        {
            // nothing
        }

        /// <summary>
        /// Yields "model-serial", e.g. model "H22" and serial "AB12\0" give "H22-AB12". Without a
        /// usable model the serial alone is used. On a null or fully filtered serial it returns the
        /// localized message text, and on any exception it falls back to base.GetDeviceId.
        /// </summary>
        public override string GetDeviceId()
        {
            try
            {
                // The system info object is created once and reused on later calls.
                if (sysInfo == null)
                {
                    sysInfo = new Opticon.Sysctl.SystemInfo();
                }
                
                string serial = sysInfo.SerialNumber;
                if (serial == null)
                {
                    return LR.Get("Error generating code for Opticon. An empty device code was received.");
                }

                // remove invalid symbols
                string cleanNumber = string.Empty;
                foreach (var ch in serial)
                {
                    // Keeps characters with codes 20 through 122 ('z'), so "AB12\0" becomes "AB12"
                    // and characters such as '{' or '~' are dropped.
                    if (ch >= 20 && ch <= 'z')
                        cleanNumber += ch;
                }

                if (String.IsNullOrEmpty(cleanNumber))
                {
                    return LR.Get("Error generating code for Opticon");
                }

                string model = sysInfo.ModelName;
                // remove invalid symbols
                string cleanModel = string.Empty;
                // A null model name throws here and ends in the catch, giving the base id.
                foreach (var ch in model)
                {
                    if (ch >= 20 && ch <= 'z')
                        cleanModel += ch;
                }
                
                string result = cleanNumber;
                if (!string.IsNullOrEmpty(cleanModel))
                {
                    result = cleanModel + "-" + cleanNumber;
                }
                
                return CleanupDeviceId(result);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't get the serial number using the Opticon function."), ex);
                return base.GetDeviceId();
            }
        }

        public override Alnotor.Barcoding.BarcodeScanner Scanner
        {
            get 
            {
                // Only creates the scanner; the reader is not initialized until TurnOn.
                if (scanner == null && !disposing)
                {
                    scanner = new OpticonScanner();
                }

                return scanner; 
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                return _bluetooth;
            }
        }

        /// <summary>
        /// Disables the scanner's trigger before releasing Bluetooth and the base resources.
        /// </summary>
        public override void Dispose()
        {
            disposing = true;

            if (scanner != null)
                scanner.TurnOff();

            if (_bluetooth != null)
                _bluetooth.Dispose();

            base.Dispose();
        }
    }

    public class OpticonScanner : BarcodeScanner
    {
        private Opticon.Bcrctl.BarcodeReader barcodeReader;
        private Opticon.Bcrctl.BarcodeDecoder barcodeDecoder;
        
        private bool init;
        
        /// <summary>
        /// False after a failed Initialize, so the next TurnOn tries again.
        /// </summary>
        private bool IsInit
        {
            get
            {
                if (!init || barcodeDecoder == null || barcodeReader == null)
                    return false;
                
                return true;
            }
        }

        /// <summary>
        /// Stays true unless Initialize finds the reader powered off; Dispose uses it to restore
        /// that state.
        /// </summary>
        private bool startupPower = true;

        public OpticonScanner()
        {
            // nothing
        }

        private void Initialize()
        {
            try
            {
                barcodeReader = new Opticon.Bcrctl.BarcodeReader();
                barcodeDecoder = new Opticon.Bcrctl.BarcodeDecoder();

                if (!barcodeReader.PowerOn)
                {
                    startupPower = false;
                    barcodeReader.PowerOn = true;
                }

                barcodeReader.OutputMode = Opticon.Bcrctl.BarcodeReader.DataOutput.UNICODE;
                // The trigger is left disabled after setup; TurnOn enables it.
                if (barcodeReader.TriggerKeyEnabled)
                    barcodeReader.TriggerKeyEnabled = false;
                barcodeReader.TriggerKeySetting = Opticon.Bcrctl.BarcodeReader.TriggerKey.FCN2;

                // A failed clear is only logged; initialization still completes.
                var complete = barcodeDecoder.ClearBuffer();
                if (!complete)
                {
                    Log.Write(LR.Get("Couldn't clear the scanner buffer."));
                }

                barcodeDecoder.DataHandler += new Opticon.Bcrctl.BarcodeDecoder.ScanEventHandler(barcodeDecoder_DataHandler);
                init = true;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Error initializing the Opticon scanning system"), ex);
                init = false;
            }
        }

        private void barcodeDecoder_DataHandler(object sender, Opticon.Bcrctl.BarcodeDecoder.ScanEventArgs e)
        {
            // Empty reads and any status other than DECODE produce no OnScan call.
            if (e.DataLength == 0)
                return;

            if (e.ReadStatus == Opticon.Bcrctl.BarcodeDecoder.LastReadStatusList.DECODE)
            {
                var unCode = new System.Text.UnicodeEncoding();

                Encoding ascii = Encoding.Default;
                Encoding unicode = Encoding.Unicode;

                // Only the first DataLength bytes are read, taken as the system default code page
                // and converted to UTF-16 before decoding.
                byte[] unicodeBytes = Encoding.Convert(ascii, unicode, e.BarcodeData, 0, (int)e.DataLength);

                // Convert to a string.
                var barcodeData = unCode.GetString(unicodeBytes, 0, unicodeBytes.Length);

                // -1 marks no specific type. Only CODEBAR, STANDARD25 or TLC39 reads whose text
                // has no "(" are reported as I2of5.
                BarcodeType barcodeType = (BarcodeType)(-1);
                if (e.CodeType == Opticon.Bcrctl.BarcodeDecoder.CodeIdTypes.CODEBAR ||
                    e.CodeType == Opticon.Bcrctl.BarcodeDecoder.CodeIdTypes.STANDARD25 ||
                    e.CodeType == Opticon.Bcrctl.BarcodeDecoder.CodeIdTypes.TLC39)
                {
                    if (barcodeData.IndexOf("(") == -1)
                        barcodeType = BarcodeType.I2of5;
                }

                OnScan(barcodeData, barcodeType);
            }
        }

        public override void TurnOn()
        {
            if (!IsInit)
                Initialize();

            // Initialize can fail before the reader exists, leaving nothing to enable.
            if (barcodeReader == null)
                return;

            if (barcodeReader.TriggerKeyEnabled == false)
                barcodeReader.TriggerKeyEnabled = true;
        }
        
        public override void TurnOff()
        {
            if (barcodeReader == null)
                return;

            if (barcodeReader.TriggerKeyEnabled == true)
                barcodeReader.TriggerKeyEnabled = false;
        }

        public override bool IsTurnedOn
        {   
            get
            {
                // Requires a completed initialization as well as an enabled trigger.
                if (IsInit && barcodeReader != null && barcodeReader.TriggerKeyEnabled)
                    return true;
                
                return false;
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // If the reader was on at startup it is kept on; otherwise it is switched off again.
            if (barcodeReader != null)
            {
                if (startupPower)
                {
                    if (!barcodeReader.PowerOn)
                        barcodeReader.PowerOn = true;
                }
                else
                {
                    if (barcodeReader.PowerOn)
                        barcodeReader.PowerOn = false;
                }
            }
        }
    }
}
