/*
 * Describes a Wintec terminal used as a landscape price checker with the left menu hidden. Its
 * scanner types codes into the keyboard focus, so Scanner is a NullScanner and scans arrive as key
 * events. KeyEventToString maps Ctrl+] to the character 0x1D, the ASCII group separator.
 */
using Android.Content.PM;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Wintec.WTA905
{
    public class WintecAnypos10MobileComputer : AndroidMobileComputer
    {
        public WintecAnypos10MobileComputer() : base()
        {
        }

        public override bool IsPriceChecker => true;
        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;
        public override bool? PreferredLeftMenuLandscapeHidden => true;

        private BarcodeScanner _scanner;

        public override BarcodeScanner Scanner
        {
            get
            {
                // Created once and cached, so every read returns the same NullScanner.
                if (_scanner == null)
                    _scanner = new NullScanner(); // No scanner

                return _scanner;
            }
        }

        protected override string GetManufacturer()
        {
            return "Wintec";
        }

        protected override string GetModelAndCode()
        {
            // Always yields the fixed text "Anypos10-#DEFAULTSERIALNEEDED#".
            return string.Concat("Anypos10", "-#DEFAULTSERIALNEEDED#");
        }

        /// <summary>
        /// Устройство эмулирует сканер, подставляя коды в фокус клавиатуры
        /// </summary>
        public override bool ScannerEmulateKeyboard => true;

        public override string KeyEventToString(Android.Views.KeyEvent keyEvent)
        {
            // A null event goes to the base unchanged.
            if (keyEvent == null)
                return base.KeyEventToString(keyEvent);

            // A ] pressed without Ctrl, or any other key, falls through to the base conversion.
            if (keyEvent.KeyCode == Android.Views.Keycode.RightBracket && keyEvent.IsCtrlPressed)
                return ((char)0x1D).ToString();

            return base.KeyEventToString(keyEvent);
        }
    }
}
