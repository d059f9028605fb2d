/*
 * Describes a Zebra handheld that scans through either EMDK or DataWedge and reads RFID through
 * EM45RfidReader. The constructor builds a switcher with one factory per scanner kind, starting on
 * DataWedge, and Scanner asks the switcher for the current scanner on every read. The device ID
 * joins Build.Model to a serial, taken from SerialNumber on newer Android or from Build.Serial
 * otherwise, and it is cached after the first success.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Scan;
using Android.OS;
using Android.Views;
using Alnotor.Compact.Hardware;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Compact.Hardware.EmdkX.EM45;
using Alnotor.Compact.Hardware.Tools;
using MelleVia;
using Alnotor.Warehouse.Compact;
using Com.Symbol.Emdk.Barcode;
using System;
using System.Threading.Tasks;
using Log = Alnotor.Compact.Hardware.Tools.Log;

namespace Alnotor.Compact.Core.Zebra
{
    public class EM45MobileComputer : ZebraMobileComputer
    {
        private readonly Context _context;
        private string _cachedModelAndCode;

        public EM45MobileComputer(Context context) : base(context)
        {
            _context = context;
            // The DataWedge factory starts Initialize on a pool thread and waits on the task that
            // StartNew returns before handing over the scanner.
            hs = ScannerConnectionSwitcher.Create<EmdkXScannerBase, DataWedgeScannerBase>(context, 
                () => new EmdkXScannerBase(context, false), 
                () => {
                    var scanner = new DataWedgeScannerBase(context, false, true);
                    Task.Factory.StartNew(async () => await scanner.Initialize()).Wait();
                    return scanner;
                }, false, ConnectionMethod.DataWedge);
        }

        public override BarcodeScanner Scanner => hs.GetScanner();
        public override bool HasArrows => false;
        public override bool HasNumericKeyboard => false;
        public override bool HasKeyboard => false;
        public override bool IsPriceChecker => false;
        public override bool IsHardwareScanner => true;
        public override ScreenOrientation? PreferredScreenOrientation => null;
        public override bool IsRfidSupported => true;
        public override bool IsRfidAvailable => EM45RfidReader.IsReaderAvailable();
        /// <summary>
        /// Bluetooth RFID is reported only for model TC22, compared case-insensitively.
        /// </summary>
        public override bool IsRfidViaBluetoothSupported => string.Equals(Build.Model, "TC22", StringComparison.OrdinalIgnoreCase);

        protected override RfidReader CreateRfidReaderObject()
        {
            return EM45RfidReader.GetReaderObject();
        }

        /// <summary>
        /// Example: model TC22 with serial "S-12_34" gives "TC22-S1234". Below API 29, or when the
        /// fetched serial is unusable, Build.Serial is used instead and a bad one becomes
        /// "TC22-ERRORID". Exceptions return Model-ERRORID without caching, so the next call tries
        /// again.
        /// </summary>
        protected override string GetModelAndCode()
        {
            try
            {
                if (!string.IsNullOrEmpty(_cachedModelAndCode))
                    return _cachedModelAndCode;

                if ((int)Build.VERSION.SdkInt < 29)
                    return _cachedModelAndCode = BuildSerialBasedId(Build.Serial);

                // Blocks the calling thread until GetSerialNumber completes.
                var serialNumber = SerialNumber.GetSerialNumber(_context, 25000).GetAwaiter().GetResult();
                if (IsInvalidSerial(serialNumber))
                    return _cachedModelAndCode = BuildSerialBasedId(Build.Serial);

                var modelPart = ReplaceNeedlessSymbols(Build.Model);
                var serialPart = ReplaceNeedlessSymbols(serialNumber);
                return _cachedModelAndCode = modelPart + "-" + serialPart;
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                return Build.Model + "-ERRORID";
            }
        }

        private static string BuildSerialBasedId(string serial)
        {
            // Unlike ReplaceNeedlessSymbols, this keeps hyphens and underscores and only strips
            // spaces, NULs and outer whitespace.
            return (Build.Model + "-" + GetSafeSerial(serial)).Trim().Trim('\0').Replace(" ", string.Empty);
        }

        private static string ReplaceNeedlessSymbols(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            return value.Trim().Trim('\0').Replace("-", string.Empty).Replace("_", string.Empty).Replace(" ", string.Empty);
        }

        private static string GetSafeSerial(string serial)
        {
            return IsInvalidSerial(serial) ? "ERRORID" : serial;
        }

        private static bool IsInvalidSerial(string serial)
        {
            // Null, blank or NUL-only values count as unusable. So do values containing "error" or
            // the listed character run, ten or sixteen zeros, and exactly "unknown", all compared
            // ignoring case.
            var normalized = serial?.Trim().Trim('\0');
            return string.IsNullOrEmpty(normalized)
                || normalized.Contains("error", StringComparison.OrdinalIgnoreCase)
                || normalized.Contains("0123456789ABCDEF", StringComparison.OrdinalIgnoreCase)
                || normalized.Equals("0000000000", StringComparison.OrdinalIgnoreCase)
                || normalized.Equals("0000000000000000", StringComparison.OrdinalIgnoreCase)
                || normalized.Equals("unknown", StringComparison.OrdinalIgnoreCase);
        }
    }
}
