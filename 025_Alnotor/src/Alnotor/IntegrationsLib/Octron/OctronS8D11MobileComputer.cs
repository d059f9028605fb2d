/*
 * Describes a landscape price-checker terminal whose scanner types barcodes as keystrokes, so it
 * has no scanner driver to talk to. The Scanner property hands out a lazily created NullScanner.
 * Raw key events are passed through the Rockchip key processor set in the constructor. One scan
 * code is turned into a control character before the base conversion is used. The reported model
 * string is the base string with the Android build model replaced by S8D11.
 */
using System;
using System.Collections.Generic;

using Android.Content.PM;
using Android.Views;

using Alnotor.IntegrationsLib.Mertech;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Octron
{
    internal class OctronS8D11MobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        private BarcodeScanner _scanner;
        private readonly Func<KeyEvent, IEnumerable<KeyEvent>> _keyboardProcessor;

        public OctronS8D11MobileComputer()
        {
            _keyboardProcessor = RockchipKeyProcessor.KeyEventProcessor_Rockchip;
        }

        public override bool IsPriceChecker
        {
            get { return true; }
        }

        public override bool IsHardwareScanner
        {
            get { return true; }
        }

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        public override BarcodeScanner Scanner
        {
            // The NullScanner is created on first access and then reused for the life of this
            // object.
            get { return _scanner ?? (_scanner = new NullScanner()); }
        }

        public override bool ScannerEmulateKeyboard
        {
            get { return true; }
        }

        protected override string GetModelAndCode()
        {
            // The comparison ignores case, so any occurrence of Build.Model is replaced. For
            // example, if the base text contains the build model in lower case, that part still
            // becomes "S8D11" and the rest of the text stays as it was.
            return base.GetModelAndCode().Replace(Android.OS.Build.Model, "S8D11", StringComparison.OrdinalIgnoreCase);
        }

        protected override string GetManufacturer()
        {
            return "octron";
        }

        public override string KeyEventToString(KeyEvent keyEvent)
        {
            if (keyEvent == null)
                return base.KeyEventToString(keyEvent);

            // Scan code 66 becomes the character with code 29; a null event and every other scan
            // code use the base conversion.
            if (keyEvent.ScanCode == 66)
                return ((char)29).ToString();

            return base.KeyEventToString(keyEvent);
        }

        public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            return _keyboardProcessor?.Invoke(inputEvent);
        }
    }
}
