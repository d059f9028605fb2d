/*
 * Describes a landscape price-checker terminal whose scanner types barcodes as keystrokes, so it
 * has no scanner driver to talk to. The Scanner property therefore returns a NullScanner, which is
 * created lazily and reused. Key events go two ways: GetActualEvents passes each raw event through
 * the Rockchip key processor chosen in the constructor, and KeyEventToString turns one specific
 * scan code into a control character before falling back to the base conversion.
 */
using System;
using System.Collections.Generic;

using Android.Content.PM;
using Android.Views;

using Alnotor.IntegrationsLib.Mertech;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.Jalrilor
{
    public class JalrilorF10MobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
    {
        private BarcodeScanner _scanner;
        private readonly Func<KeyEvent, IEnumerable<KeyEvent>> _keyboardProcessor;

        public JalrilorF10MobileComputer()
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
        public override bool? PreferredLeftMenuLandscapeHidden => true;

        public override BarcodeScanner Scanner
        {
           // The NullScanner is created on first access and cached, so every caller gets the same
           // instance.
           get { return _scanner ?? (_scanner = new NullScanner()); }
        }

        public override bool ScannerEmulateKeyboard
        {
            get { return true; }
        }

        protected override string GetManufacturer()
        {
            return "Jalrilor";
        }

        protected override string GetModelAndCode()
        {
            return "F10-#DEFAULTSERIALNEEDED#";
        }

        public override string KeyEventToString(KeyEvent keyEvent)
        {
            if (keyEvent == null)
                return base.KeyEventToString(keyEvent);

            // Scan code 88 becomes the single character with code 29; every other event, and a
            // null event, uses the base conversion.
            if (keyEvent.ScanCode == 88)
                return ((char)29).ToString();

            return base.KeyEventToString(keyEvent);
        }

        public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
            // The ?. gives null only if no processor was set, but the constructor always sets one,
            // so in practice the Rockchip processor decides which events come back.
            return _keyboardProcessor?.Invoke(inputEvent);
        }
    }
}
