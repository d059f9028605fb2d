/*
 * Reports device identity for one handheld model. The manufacturer and model strings are
 * normalized through case-insensitive lookup tables, and the identifier is the upper-cased model
 * plus a fixed literal suffix. The scanner and the Bluetooth interface are created on first access
 * and cached; the scanner receives the constructor's context.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Mig
{
    public class MigA65MobileComputer : MobileComputer
    {
        private readonly Context _context;
        private BarcodeScanner _barcodeScanner;
        private BluetoothInterface _bluetooth;

        public readonly Dictionary<string, string> HardToSoftManufacturer = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "MIG", "MIG" }
        };

        /// <summary>
        /// All three model spellings map to "A65" and are matched case-insensitively.
        /// </summary>
        public readonly Dictionary<string, string> HardToSoftModels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "A65", "A65" },
            { "MIG A65", "A65" },
            { "MIG_A65", "A65" }
        };

        #region CONSTRUCTORS
        public MigA65MobileComputer(Context context)
        {
            _context = context;
        }
        #endregion

        #region PROPERTIES
        public override BarcodeScanner Scanner
        {
            get
            {
                return _barcodeScanner ?? (_barcodeScanner = new MigA65BarcodeScanner(_context));
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                return _bluetooth ?? (_bluetooth = new BluetoothInterface());
            }
        }

        #endregion

        #region PRIVATE METHODS
        protected override string GetManufacturer()
        {
            var manuf = Build.Manufacturer;
            // Tries the table first, then falls back to the first space-separated word,
            // upper-cased. For example, "mig" gives "MIG" and "Foo Bar" gives "FOO".
            if (HardToSoftManufacturer.TryGetValue(manuf, out string value))
                return value.ToUpperInvariant();
            if (string.IsNullOrEmpty(manuf))
                return string.Empty;
            return manuf.Trim().Split(' ')[0].ToUpperInvariant();
        }

        private string GetProductModel()
        {
            var model = Build.Model;
            // Example: "mig_a65" maps to "A65". An unknown model is returned as is and is
            // upper-cased later by GetHardwareModel.
            if (HardToSoftModels.TryGetValue(model, out string value))
                return value;
            return model;
        }

        protected override string GetHardwareModel()
        {
            var model = GetProductModel();
            if (!string.IsNullOrEmpty(model))
                return model.ToUpperInvariant();

            return string.Empty;
        }

        protected override string GetModelAndCode()
        {
            // For model "MIG A65" this yields "A65-#DEFAULTSERIALNEEDED#"; no serial is read.
            return GetHardwareModel() + "-#DEFAULTSERIALNEEDED#";
        }
        #endregion
    }
}
