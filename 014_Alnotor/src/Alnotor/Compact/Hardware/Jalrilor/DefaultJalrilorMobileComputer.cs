/*
 * Presents the three Jalrilor model codes as an ExtendedMobileComputer. The constructor builds a
 * code-to-trade-name table and fetches the HDMS device control module, which GetModelAndCode later
 * reads for the serial number. The scanner is created on first access and then reused, and a
 * per-model table supplies the keyboard capabilities.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Alnotor.Barcoding.Hardware;
using Com.Hyatta.Hdms;
using Com.Hyatta.Hdms.Device;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Jalrilor
{
    /// <summary>
    /// Mobile computer for the Jalrilor models; it maps internal model codes to their trade names and
    /// reads the serial number through HDMS.
    /// </summary>
    public class DefaultJalrilorMobileComputer : ExtendedMobileComputer
    {
        public const string JALRILOR_M40_MODEL = "MS8389";
        public const string JALRILOR_M50_MODEL = "MS8589";
        public const string JALRILOR_D60_MODEL = "MS8689";

        private DeviceControlManager _deviceControlManager;
        private Dictionary<string, string> _realDeviceModels;
        private BarcodeScanner _scanner;

        public DefaultJalrilorMobileComputer(Context context) : base(context)
        {
            this._realDeviceModels = new Dictionary<string, string>
            {
                {JALRILOR_M40_MODEL, "M40"},
                {JALRILOR_M50_MODEL, "M50"},
                {JALRILOR_D60_MODEL, "D60"}
            };
            this._deviceControlManager = (DeviceControlManager) HDMSManager.Instance.GetModuleManager(HDMSManager.MODULE_TYPE.DeviceControl);
        }

        public override BarcodeScanner Scanner
        {
            get
            {
                if (_scanner == null)
                {
                    // Built once on the first read; its constructor already opens the scan manager
                    // and registers the receiver.
                    _scanner = new DefaultJalrilorBarcodeScanner(context);
                }

                return _scanner;
            }
        }

        /// <summary>
        /// This is an expression-bodied property, so a new dictionary is built on every read. Only
        /// the M40 code gets true for all three flags.
        /// </summary>
        protected override IReadOnlyDictionary<string, KeyboardModel> devicesWithKeyboardFields => new Dictionary<string, KeyboardModel>
        {
            {
                JALRILOR_M40_MODEL, new KeyboardModel(true, true, true)
            },
            {
                JALRILOR_M50_MODEL, new KeyboardModel(false, false, false)
            },
            {
                JALRILOR_D60_MODEL, new KeyboardModel(false, false, false)
            }
        };

        protected override string GetManufacturer()
        {
            return "JALRILOR";
        }

        protected override string GetModelAndCode()
        {
            // Example: currentModel "MS8589" with serial "S1" gives "M50-S1". A model missing from
            // the table keeps its raw code, as in "XY-S1".
            return
                $"{(_realDeviceModels.ContainsKey(currentModel) ? _realDeviceModels[currentModel] : currentModel)}-{_deviceControlManager.DeviceSN}";
        }
    }
}
