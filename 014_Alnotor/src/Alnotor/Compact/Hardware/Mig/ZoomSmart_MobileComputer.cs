/*
 * Describes a handheld whose Android build manufacturer and model are translated, through two
 * lookup tables, into the names the app shows. Its scanner and Bluetooth interface are created on
 * first access and then reused.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.Mig
{
    public class ZoomSmart_MobileComputer : MobileComputer
    {
        private readonly Context _context;

        private BarcodeScanner _barcodeScanner;
        
        private BluetoothInterface _bluetooth;

        public readonly Dictionary<string, string> HardToSoftManufaturer = new Dictionary<string, string> { { "MIG", "MIG" } };

        /// <summary>
        /// Keys are matched exactly and case-sensitively, and an unlisted manufacturer or model is
        /// reported as the raw build value.
        /// </summary>
        public readonly Dictionary<string, string> HardToSoftModels = new Dictionary<string, string> { { "LT600T", "S6" } };

        public ZoomSmart_MobileComputer(Context context)
        {
            _context = context;
        }

        public override BarcodeScanner Scanner => _barcodeScanner ?? (_barcodeScanner = new ZoomSmart_BarcodeScanner(_context));

        public override BluetoothInterface Bluetooth => _bluetooth ?? (_bluetooth = new BluetoothInterface());

        protected override string GetManufacturer()
        {
            var hardwareManufaturer = Build.Manufacturer;

            if (HardToSoftManufaturer.TryGetValue(hardwareManufaturer, out var softwareManufaturer))
                return softwareManufaturer;

            return hardwareManufaturer;
        }

        private string GetModel()
        {
            var hardwareModel = Build.Model;

            if (HardToSoftModels.TryGetValue(hardwareModel, out var softwareModel))
                return softwareModel;

            return hardwareModel;
        }

        protected override string GetModelAndCode()
        {
            // No device serial is read: the model is followed by a fixed marker, so the listed
            // model yields "S6-#DEFAULTSERIALNEEDED#", while an unlisted one keeps its raw
            // Build.Model text before the marker.
            return $"{GetModel()}-#DEFAULTSERIALNEEDED#";
        }
    }
}
