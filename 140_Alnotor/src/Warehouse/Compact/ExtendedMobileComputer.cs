/*
 * Base for device descriptions whose keyboard capabilities come from a per-model table supplied by
 * the subclass and looked up by Build.Model in the constructor. Models missing from the table
 * report no arrows, no keyboard and no numeric keypad. The Bluetooth interface is created on first
 * access and then reused.
 */
using Android.Content;
using Android.OS;
using Alnotor.Barcoding.Hardware;
using Alnotor.Warehouse.Compact.Bluetooth;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    public abstract class ExtendedMobileComputer : MobileComputer
    {
        protected Context context;
        protected readonly string currentModel;

        private bool _hasArrows;
        private bool _hasKeyboard;
        private bool _hasNumericKeyboard;

        private BluetoothInterface _bluetoothInterface;

        protected abstract IReadOnlyDictionary<string, KeyboardModel> devicesWithKeyboardFields { get; }

        public ExtendedMobileComputer(Context context)
        {
            this.context = context;
            currentModel = Build.Model;
            // This calls the abstract devicesWithKeyboardFields from the base constructor, before
            // a subclass constructor body has run. An override must therefore not depend on state
            // set in that body.
            TryInitializeKeyboardFields();
        }

        public override bool HasArrows => _hasArrows;

        public override bool HasKeyboard => _hasKeyboard;

        public override bool HasNumericKeyboard => _hasNumericKeyboard;

        public override BluetoothInterface Bluetooth =>
            _bluetoothInterface ?? (_bluetoothInterface = new BluetoothInterface());

        private void TryInitializeKeyboardFields()
        {
            if (devicesWithKeyboardFields.ContainsKey(currentModel))
            {
                var kbModel = devicesWithKeyboardFields[currentModel];

                _hasArrows = kbModel.HasArrows;
                _hasKeyboard = kbModel.HasKeyboard;
                _hasNumericKeyboard = kbModel.HasNumericKeyboard;
            }
        }
    } 
}
