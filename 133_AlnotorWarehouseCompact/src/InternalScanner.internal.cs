/*
 * Adapts a Datalogic laser ScannerEngine to the BarcodeScanner base class. The constructor
 * initializes the engine and leaves it disabled. It subscribes to good-read events and applies
 * configuration.xml from the application directory when that file exists and is non-empty. TurnOn
 * and TurnOff change the engine's enabled flag only when it differs from the requested state. Each
 * good read is forwarded through OnScan as text and a barcode type, and Dispose deinitializes the
 * engine before the base disposal.
 */
using datalogic.datacapture;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
    internal class InternalScanner : BarcodeScanner
    {
        // Identifier reported by the scanner engine for Interleaved 2 of 5 barcodes
        private const int Interleaved25Identifier = 2050;

        // Datalogic scanner engine
        private ScannerEngine _scanner;

        // Current state of scanner
        public override bool IsTurnedOn
        {
            get
            {
                // A missing engine is reported as off.
                if (_scanner == null) return false;
                return _scanner.ScannerEnabled;
            }
        }

        // Constructor
        public InternalScanner()
        {
            // Create scanner
            _scanner = new Laser();

            // Initialize the Datalogic scanner
            _scanner.Init();
            // Starts disabled, so no reads are delivered until TurnOn is called.
            _scanner.ScannerEnabled = false;
            _scanner.GoodReadEvent += new ScannerEngine.LaserEventHandler(_scanner_GoodReadEvent);

            // Setup scanner type and configuration
            string strAssemblyDir = Common.Helper.GetCurrentDirectory();
            string strSettingsFile = System.IO.Path.Combine(strAssemblyDir, "configuration.xml");

            // Apply the configuration if the file was found
            if (System.IO.File.Exists(strSettingsFile))
            {
                string strSettingsData = null;
                using (System.IO.StreamReader sr = new System.IO.StreamReader(strSettingsFile))
                {
                    strSettingsData = sr.ReadToEnd();
                }

                if (!string.IsNullOrEmpty(strSettingsData))
                {
                    // Set before Configuration is assigned, keeping this order for the engine.
                    _scanner.ApplyDesignTimeConfiguration = true;
                    _scanner.Configuration = strSettingsData;
                }
            }
        }


        // Turn scanner on
        public override void TurnOn()
        {
            if (_scanner == null) return;
            // Returns early when already enabled, so repeated calls skip the write.
            if (_scanner.ScannerEnabled) return;

            _scanner.ScannerEnabled = true;
        }

        // Turn scanner off
        public override void TurnOff()
        {
            if (_scanner == null) return;
            if (!_scanner.ScannerEnabled) return;

            _scanner.ScannerEnabled = false;
        }


        // Free resources
        public override void Dispose()
        {
            if (_scanner != null)
            {
                _scanner.DeInit();
            }

            base.Dispose();
        }


        // Handle scan event 
        private void _scanner_GoodReadEvent(ScannerEngine sender)
        {
            string data = sender.BarcodeDataAsText;
            BarcodeType type = BarcodeType.Unknown;

            datalogic.pdc.BARCODE_Identifier datatype = sender.BarcodeTypeAsIdentifier;
            // Only Interleaved 2 of 5 is mapped; every other symbology is reported as Unknown with
            // its text unchanged.
            if ((int)datatype == Interleaved25Identifier)
            {
                type = BarcodeType.Interleaved25;
            }

            OnScan(data, type);
        }

    }
}
