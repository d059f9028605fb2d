/*
 * Adapts a Datalogic terminal to the MobileComputer abstraction. It builds a device id from the
 * hardware serial number, lazily creates one Bluetooth interface and one laser-scanner wrapper per
 * instance, and releases the scanner on Dispose. The nested scanner wraps the Datalogic laser
 * engine and stays disabled until TurnOn. After each good read it disables itself and passes the
 * trimmed text and a barcode type to OnScan, so callers must call TurnOn again before every scan.
 */
namespace Alnotor.Warehouse.Compact
{
    using System;
    using Alnotor;
    using Alnotor.Barcoding;
    using datalogic.device;
    using Microsoft.WindowsMobile.SharedSource.Bluetooth;
    
    public class X3MobileComputer : MobileComputer
    {
        private BluetoothInterface _bluetooth;
        private InternalScanner internalScanner;

        /// <summary>
        /// Never throws: any failure, including a false return from GetSerialNumber, is logged and
        /// becomes a placeholder string whose tick count makes it differ between calls.
        /// </summary>
        public override string GetDeviceId()
        {
            try
            {
                string id = "";

                if (!device.GetSerialNumber(out id))
                {
                    throw new InvalidOperationException(LR.Get("Unable to get Datalogic device serial number"));
                }

                // For a serial of "123", the id passed to CleanupDeviceId is
                // "DATALOGIC-SCORPIO-X3-123".
                id = "DATALOGIC-SCORPIO-X3-" + id;

                return CleanupDeviceId(id);
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return LR.Get("Unable to get Datalogic device serial number") + "!!![" + DateTime.Now.Ticks.ToString() + "]";
            }
        }

        /// <summary>
        /// Static, so every instance shares this one device object.
        /// </summary>
        private static datalogic.device.Device device = new datalogic.device.Device();

        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (_bluetooth == null)
                {
                    _bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
                }

                return _bluetooth;
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // Created on first access and cached; Dispose nulls the field, so a later access
                // builds a new engine wrapper.
                if (internalScanner == null)
                {
                    internalScanner = new X3MobileComputer.InternalScanner();
                }

                return internalScanner;
            }
        }

        public override void Dispose()
        {
            if (internalScanner != null)
            {
                // The scanner is released before base.Dispose runs.
                internalScanner.Dispose();
                internalScanner = null;
            }
            base.Dispose();
        }


        private class InternalScanner : BarcodeScanner
        {
            private datalogic.datacapture.ScannerEngine scaneng;
            private bool initialised = false;

            public InternalScanner()
            {
                string configFile = null;

                scaneng = new datalogic.datacapture.Laser();

                scaneng.Init();

                if (!string.IsNullOrEmpty(configFile))
                {
                    scaneng.ApplyDesignTimeConfiguration = true;
                    scaneng.Configuration = configFile;
                }

                // Don't read anything until TurnOn()
                scaneng.ScannerEnabled = false;
                scaneng.GoodReadEvent += scaneng_GoodReadEvent;
            }

            public override bool IsTurnedOn
            {
                get
                {
                    return scaneng.ScannerEnabled;
                }
            }

            public override void TurnOn()
            {
                if (scaneng.ScannerEnabled)
                {
                    return;
                }

                scaneng.ScannerEnabled = true;
            }

            public override void TurnOff()
            {
                try
                {
                    scaneng.ScannerEnabled = false;
                }
                catch (Exception ex)
                {
                    Log.Write(LR.Get("Couldn't turn off the terminal scanner from reading mode."), ex);
                }
            }

            void scaneng_GoodReadEvent(datalogic.datacapture.ScannerEngine sender)
            {
                // Disabling the engine before handling the data means each TurnOn yields at most
                // one read.
                TurnOff();

                string data = sender.BarcodeDataAsText;
                // Only carriage returns and line feeds at either end are removed; other whitespace
                // stays.
                data = data.Trim('\r', '\n');

                // Minus one marks every symbology other than QR as unmapped.
                BarcodeType type = (BarcodeType)(-1);

                datalogic.pdc.BARCODE_Identifier type_dl = sender.BarcodeTypeAsIdentifier;

                // Это QR-код? - Да
                if (type_dl == datalogic.pdc.BARCODE_Identifier.BARCODE_ID_QR)
                {
                    type = BarcodeType.QR; // то назначаем соответствующий тип
                }

                OnScan(data, type);
            }

            public override void Dispose()
            {
                base.Dispose();
                initialised = false;
                // Unsubscribed before the engine is re-enabled below, so no later read reaches
                // this disposed wrapper's OnScan.
                scaneng.GoodReadEvent -= scaneng_GoodReadEvent;

                // Turn Reader back on. Datalogic drivers have a bug in them on WM6, if the reader
                //   is turned off when the app exits, then some of the settings, namely Triangulation,
                //   will not be used the next time the application loads!
                scaneng.ScannerEnabled = true;
                // DeInit and the component disposal come last, after the engine has been left
                // enabled.
                scaneng.DeInit();
                ((System.ComponentModel.Component)scaneng).Dispose();
            }
        }
    }
}
