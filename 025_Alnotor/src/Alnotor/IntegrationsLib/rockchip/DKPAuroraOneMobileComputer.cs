/*
 * Describes a price checker whose scanner input arrives as keyboard input, so its scanner object
 * is a NullScanner. GetActualEvents passes each key event through the Rockchip key processor,
 * which may rewrite it. KeyEventToString turns one hardware key into a special character. Unlike
 * the other devices here, it overrides GetHardwareModel rather than GetModelAndCode.
 */
using System;
using Android.Content;
using Android.Views;
using Alnotor.IntegrationsLib.Mertech;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.rockchip {
    public class DKPAuroraOneMobileComputer : MobileComputer, IHasKeyboardProcessingStrategy {
        readonly Func<KeyEvent, System.Collections.Generic.IEnumerable<KeyEvent>> _keyboardProcessor;

        BarcodeScanner _scanner;
        BluetoothInterface _bluetooth;

        public DKPAuroraOneMobileComputer(Context context) {
            _keyboardProcessor = RockchipKeyProcessor.KeyEventProcessor_Rockchip;
        }

        public override BarcodeScanner Scanner {
            get { return _scanner ?? (_scanner = new NullScanner()); }
        }

        public override BluetoothInterface Bluetooth {
            get { return _bluetooth ?? (_bluetooth = new BluetoothInterface()); }
        }

        public override bool IsPriceChecker {
            get { return true; }
        }

        public override bool IsHardwareScanner {
            get { return true; }
        }

        public override bool ScannerEmulateKeyboard {
            get { return true; }
        }

        protected override string GetManufacturer() {
            return "DKP";
        }

        protected override string GetHardwareModel() {
            return "AURORAONE";
        }

        public override string KeyEventToString(KeyEvent keyEvent) {
            if (keyEvent == null)
                return base.KeyEventToString(keyEvent);

            // The hardware scan code is matched here, not the Android key code. That key yields
            // the single character with code 29 instead of the base conversion.
            if (keyEvent.ScanCode == 66) {
                return ((char)29).ToString();
            }

            return base.KeyEventToString(keyEvent);
        }

        public System.Collections.Generic.IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent) {
            // Returns null only if no processor is set, but the constructor always sets one.
            return _keyboardProcessor?.Invoke(inputEvent);
        }
    }
}
