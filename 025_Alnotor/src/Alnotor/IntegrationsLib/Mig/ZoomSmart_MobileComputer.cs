/*
 * Reports identity for one handheld by mapping the raw manufacturer and model strings through
 * small lookup tables, falling back to the raw values. The identifier is the mapped model plus a
 * fixed literal suffix. The scanner and the Bluetooth interface are created lazily and cached, and
 * the scanner is bound to the constructor's context.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Warehouse.Compact.DeviceDependency;

namespace Alnotor.IntegrationsLib.Mig
{
    public class ZoomSmart_MobileComputer : MobileComputer
    {
        private readonly Context _context;
        private BarcodeScanner _barcodeScanner;
        private BluetoothInterface _bluetooth;

        public readonly Dictionary<string, string> HardToSoftManufaturer = new Dictionary<string, string>()
        {
            {"MIG", "MIG"}
        };

        /// <summary>
        /// These dictionaries use the default comparer, so lookups are case-sensitive: "LT600T"
        /// becomes "S6", but "lt600t" passes through unchanged.
        /// </summary>
        public readonly Dictionary<string, string> HardToSoftModels = new Dictionary<string, string>()
        {
            {"LT600T", "S6"}
        };

        #region CONSTRUCTORS
        public ZoomSmart_MobileComputer(Context context)
        {
            _context = context;
        }
        #endregion

        #region PROPERTIES
        public override BarcodeScanner Scanner
        {
            get { return _barcodeScanner ?? (_barcodeScanner = new ZoomSmart_BarcodeScanner(_context)); }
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
            // Unlike the A65 class, this returns an unmapped manufacturer exactly as reported,
            // without trimming or upper-casing.
            if (HardToSoftManufaturer.TryGetValue(manuf, out var value))
                return value;
            return manuf;
        }

        private string GetModel()
        {
            var model = Build.Model;
            if (HardToSoftModels.TryGetValue(model, out var value))
                return value;
            return model;
        }

        protected override string GetModelAndCode()
        {
            return GetModel() + "-#DEFAULTSERIALNEEDED#";
        }
        #endregion
    }
}
