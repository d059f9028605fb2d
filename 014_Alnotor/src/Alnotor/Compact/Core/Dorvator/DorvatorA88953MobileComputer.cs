/*
 * Describes a Dorvator model with no physical keys that acts as a price checker. It reports no
 * arrows or keyboards and supplies a NullScanner in place of a barcode scanner. For RFID it asks
 * the shared DorvatorRfidReader both whether a reader is present and for the reader instance. A
 * single key code is accepted as the hardware trigger.
 */
using Android.Content;
using Alnotor.Warehouse.Compact;
using MelleVia;

namespace Alnotor.Compact.Core.Dorvator
{
    public class DorvatorA88953MobileComputer : DorvatorMobileComputer
    {
        public const string Model = "URA8";

        private BarcodeScanner _scanner;
        public DorvatorA88953MobileComputer(Context context)
            : base(context)
        {
        }

        #region MobileComputer Members

        override protected string GetModelAndCode()
        {
            // Model and suffix are both constants, so every unit reports the same identifier,
            // URA8-#DEFAULTSERIALNEEDED#.
            return Model + "-#DEFAULTSERIALNEEDED#";
        }

        public override BarcodeScanner Scanner
        {
            // The scanner is created on first access and kept, so every later read returns the
            // same NullScanner instance.
            get { return _scanner ?? (_scanner = new NullScanner()); }
        }

        public override bool HasArrows
        {
            get { return false; }
        }

        public override bool HasKeyboard
        {
            get { return false; }
        }

        public override bool HasNumericKeyboard
        {
            get { return false; }
        }

        public override bool IsPriceChecker
        {
            get { return true; }
        }

        public override bool IsSupportHardwareTriggerKey
        {
            get { return true; }
        }

        public override bool IsRfidSupported
        {
            get { return DorvatorRfidReader.CheckReader(); }
        }

        protected override RfidReader CreateRfidReaderObject()
        {
            return DorvatorRfidReader.GetReader();
        }

        #endregion MobileComputer Members

        public override bool IsTriggerKey(int keycode)
        {
            // Only key code 112 counts as a trigger; any other code returns false.
            return keycode == 112;
        }
    }
}
