/*
 * Describes a price-checker device to the app. It defaults to landscape, hides the left menu in
 * landscape, receives scanner input as keyboard keystrokes, and translates one key chord before
 * the base conversion.
 */
using Android.Content;
using Android.Content.PM;
using Android.Views;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Wintec.WTA905
{
    public class WintecAnypos10MobileComputer : AndroidMobileComputer
    {
        BarcodeScanner _scanner;

        public WintecAnypos10MobileComputer() : base()
        {
            
        }
        
        public override bool IsPriceChecker => true;
        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return ScreenOrientation.Landscape;
            }
        }

        public override bool? PreferredLeftMenuLandscapeHidden
        {
            get
            {
                return true; // hide menu in landscape by default
            }
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                // The NullScanner is created on first read and then reused, so every caller gets
                // the same instance.
                return _scanner ?? (_scanner = new NullScanner());
            }
        }

        protected override string GetManufacturer()
        {
            return "Wintec";
        }
        protected override string GetModelAndCode()
        {
            return "Anypos10" + "-#DEFAULTSERIALNEEDED#";
        }

        public override bool ScannerEmulateKeyboard
        {
            get { return true; }
        }
        // Ctrl+] is converted to the group separator <1D>
        public override string KeyEventToString(KeyEvent keyEvent)
        {
            // A null event, or any other key, falls through to the base conversion. Because of the
            // Ctrl check, a bare right bracket is still passed on as typed.
            if (keyEvent != null && keyEvent.KeyCode == Keycode.RightBracket && keyEvent.IsCtrlPressed)
            {
                return "\x1D";
            }
            return base.KeyEventToString(keyEvent);
        }
    }
}
