/*
 * Adapts the driver-backed device to BarcodeScanner. The on/off state passes through
 * device.ScannerState, so IsTurnedOn shows what the driver last reported. A key press with code
 * SOFT_TRIGGER_KEY_CODE toggles a software scan through the device's StartScan and StopScan.
 * Decoded results reach onBarcode from the device's receiver; they are mapped from the driver's
 * numeric type to BarcodeType, and then the post-scan turn-off runs before OnScan raises the
 * result.
 */
using System;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Android.Views;
using Alnotor.Compact.Ixvenor;
using Android.Content;

namespace Alnotor.Compact.Core.IxvenorV5100
{
    public class RSBarcodeScanner : BarcodeScanner
    {
        private const int SOFT_TRIGGER_KEY_CODE = 65535;

        private IxvenorV5100MobileComputer device;
        private Context context;
        /// <summary>
        /// Flipped only by trigger presses; a received barcode does not reset it, so after a
        /// successful scan the next press sends the stop command.
        /// </summary>
        private bool softTriggerStarted;

        public RSBarcodeScanner(IxvenorV5100MobileComputer device, Context context)
        {
            this.context = context;
            this.device = device;
        }

        public override bool IsTurnedOn => device.ScannerState;

        protected override void TurnOnInternal()
        {
            device.ScannerState = true;
        }

        protected override  void TurnOffInternal()
        { 
            device.ScannerState = false;
        }

        public override bool ShowScanButton => false;

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            Console.WriteLine("KeyCode = " + e.KeyCode + " - Repeat " + e.Event.RepeatCount + " down time " + e.Event.DownTime);
            // Key repeats are skipped, so holding the trigger toggles only once; the first press
            // starts a scan and the next press stops it.
            if (e.Event.RepeatCount > 0)
                return;

            if ((int)e.KeyCode == SOFT_TRIGGER_KEY_CODE)
            {
                if (!softTriggerStarted)
                {
                    StartSoftScan();
                }
                else
                {
                    StopSoftScan();
                }
            }
        }

        private void StartSoftScan()
        {
            device.StartScan();
            softTriggerStarted = true;
        }

        private void StopSoftScan()
        {
            device.StopScan();
            softTriggerStarted = false;
        }

        public override bool IsSettingsAvailable => true;

        public override void ShowSettings()
        {
            // Starts with one settings action; if the package lookup returns info, it switches to
            // the other action.
            Intent intent = new Intent();
            intent.AddFlags(ActivityFlags.NewTask);
            intent.SetAction("android.settings.SCANNER_SETTINGS");
            try
            {
                if (context.PackageManager.GetPackageInfo("com.android.usettings", 0) != null)
                {
                    intent.SetAction("android.intent.action.SCANNER_SETTINGS");
                }
            }
            catch (Exception) { }
            context.StartActivity(intent);
        }

        /// <summary>
        /// These symbology overrides only call the base implementation; no driver command is sent
        /// here.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            base.BackupSymbologySettings();
        }

        public override void RestoreSymbologySettings()
        {
            base.RestoreSymbologySettings();
        }

        public override void EnableDefaultBarcodeTypes()
        {
            base.EnableDefaultBarcodeTypes();
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            base.DisableBarcodeType(type);
        }

        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            base.EnableBarcodeType(type, enableOnlyThis);
        }

        public void onBarcode(string barcode, int type)
        {
            // Driver type codes that aren't listed fall back to GS1_128; for example type 55 maps
            // to EAN13, while type 3 becomes GS1_128.
            BarcodeType barcodeType = BarcodeType.GS1_128;
            switch (type)
            {
                case 10:
                case 48:
                    barcodeType = BarcodeType.EAN8;
                    break;
                case 11:
                case 55:
                    barcodeType = BarcodeType.EAN13;
                    break;
                case 8:
                case 50:
                    barcodeType = BarcodeType.UPCA;
                    break;
                case 9:
                case 49:
                    barcodeType = BarcodeType.UPCE;
                    break;
                case 17:
                    barcodeType = BarcodeType.PDF417;
                    break;
                case 28:
                    barcodeType = BarcodeType.QR;
                    break;
                case 27:
                    barcodeType = BarcodeType.DATAMATRIX;
                    break;
            }

            OnBarcode(barcode, barcodeType);
        }

        private void OnBarcode(string strBarcode, BarcodeType barcodeType)
        {
            // Runs before OnScan, so the post-scan turn-off happens before subscribers receive the
            // barcode.
            TurnOffAfterSuccessScan();
            OnScan(strBarcode, barcodeType);
        }
    }
}
