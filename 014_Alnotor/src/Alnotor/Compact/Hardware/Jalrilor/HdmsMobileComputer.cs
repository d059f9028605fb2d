/*
 * Describes the HDMS-based handheld models to the rest of the app. It maps Build.Model codes to
 * short display names and manufacturer labels, reports per-model keyboard data, and builds the
 * matching barcode scanner. The manufacturer label decides which scanner class Scanner creates,
 * and GetModelAndCode joins the display name to the serial number from the device control module.
 */
using Android.Content;
using Alnotor.Barcoding.Hardware;
using Alnotor.Warehouse.Compact;
using Com.Hyatta.Hdms;
using Com.Hyatta.Hdms.Device;
using System.Collections.Generic;

namespace Alnotor.Compact.Hardware.Jalrilor
{
    public class HdmsMobileComputer : ExtendedMobileComputer
    {
        public const string JALRILOR_M40_MODEL = "MS8389";
        public const string JALRILOR_M50_MODEL = "MS8589";
        public const string JALRILOR_D60_MODEL = "MS8689";
        public const string INFODATA_T2_MODEL = "InfoData T2";
        public const string INFODATA_T1_MODEL = "InfoData T1";
        public const string G_SENSE_K_1S_MODEL = "TK02";

        /// <summary>
        /// Build.Model code to the short name used by GetModelAndCode; unlisted models show their
        /// raw code instead.
        /// </summary>
        private Dictionary<string, string> _realDeviceModels;

        /// <summary>
        /// Build.Model code to the label that Scanner switches on.
        /// </summary>
        private Dictionary<string, string> _realdeviceManufacturer;

        private BarcodeScanner _scanner;

        private readonly DeviceControlManager _deviceControlManager;

        public HdmsMobileComputer(Context context) : base(context)
        {
            _realDeviceModels = new Dictionary<string, string>()
            {
                {JALRILOR_M40_MODEL, "M40"},
                {JALRILOR_M50_MODEL, "M50"},
                {JALRILOR_D60_MODEL, "D60"},
                {INFODATA_T2_MODEL, "INFODATASK26"},
                {INFODATA_T1_MODEL, "INFODATAFS55"},
                {G_SENSE_K_1S_MODEL, "K1S"}
            };

            _realdeviceManufacturer = new Dictionary<string, string>()
            {
                {JALRILOR_M40_MODEL, "JALRILOR"},
                {JALRILOR_M50_MODEL, "JALRILOR"},
                {JALRILOR_D60_MODEL, "JALRILOR"},
                {INFODATA_T2_MODEL, "AMBER"},
                {INFODATA_T1_MODEL, "AMBER"},
                {G_SENSE_K_1S_MODEL, "GSENSE"}
            };

            // Fetched once here; GetModelAndCode reads the device serial number from it.
            _deviceControlManager = (DeviceControlManager)HDMSManager.Instance.GetModuleManager(HDMSManager.MODULE_TYPE.DeviceControl);

        }

        /// <summary>
        /// Created on first access and reused afterwards. JALRILOR models get JalrilorScanner,
        /// while every other label, including the raw Build.Manufacturer of an unlisted model, gets
        /// InfoDataSk26Scanner.
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get
            {
                var manufacturer = GetManufacturer();
                if (_scanner == null)
                {
                    switch (manufacturer)
                    {
                        case "JALRILOR":
                            _scanner = new JalrilorScanner(context);
                            break;
                        case "AMBER":
                        case "GSENSE":
                            _scanner = new InfoDataSk26Scanner(context);
                            break;
                        default:
                            _scanner = new InfoDataSk26Scanner(context);
                            break;
                    }
                }

                return _scanner;
            }
        }

        /// <summary>
        /// A new dictionary is built on each read; its keys are the same model codes used by the
        /// tables above.
        /// </summary>
        protected override IReadOnlyDictionary<string, KeyboardModel> devicesWithKeyboardFields => new Dictionary<string, KeyboardModel>()
        {
            {JALRILOR_M40_MODEL, new KeyboardModel(true, true, true)},
            {JALRILOR_M50_MODEL, new KeyboardModel(false, false, false)},
            {JALRILOR_D60_MODEL, new KeyboardModel(false, false, false)},
            {INFODATA_T2_MODEL, new KeyboardModel(true, true, true)},
            {INFODATA_T1_MODEL, new KeyboardModel(false, false, false)},
            {G_SENSE_K_1S_MODEL, new KeyboardModel(true, true, true)}
        };

        /// <summary>
        /// Example: currentModel TK02 gives GSENSE; an unlisted model returns Build.Manufacturer
        /// unchanged.
        /// </summary>
        protected override string GetManufacturer()
        {
            if(!_realdeviceManufacturer.ContainsKey(currentModel))
            {
                return Android.OS.Build.Manufacturer;
            }
            return _realdeviceManufacturer[currentModel];
        }

        /// <summary>
        /// Example: MS8589 with serial S1 gives M50-S1; an unlisted model keeps its raw code before
        /// the dash.
        /// </summary>
        protected override string GetModelAndCode()
        {
            return $"{(_realDeviceModels.ContainsKey(currentModel) ? _realDeviceModels[currentModel] : currentModel)}-{_deviceControlManager.DeviceSN}";
        }
    }
}
