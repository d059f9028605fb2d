/*
 * Reports a handheld's identity and key layout to the library. The constructor matches Build.Model
 * against two tables keyed by internal model codes: one gives the short model name, the other the
 * arrow and keyboard flags. It also fetches the DeviceControlManager that supplies the serial
 * number. A model in neither table keeps all keyboard flags false and is reported by its raw
 * Build.Model.
 */
using Android;
using Android.Content.PM;
using Android.Hardware;
using Android.OS;
using Alnotor.Barcoding.Remote;
using Com.Hyatta.Hdms;
using Com.Hyatta.Hdms.Device;
using Java.Lang;
using System.Collections.Generic;
using static Android.Provider.Settings;
using static Android.Provider.Settings.Global;

namespace ZalvaVik.Jalrilor
{
    public class DefaultJalrilorMobileComputer : RemoteBarcodeDeviceBase
    {
        /// <summary>
        /// Values that Build.Model returns, used as keys in both dictionaries.
        /// </summary>
        private const string JALRILOR_M40_MODEL = "MS8389";
        private const string JALRILOR_M50_MODEL = "MS8589";
        private const string JALRILOR_D60_MODEL = "MS8689";

        private bool _hasArrows;
        private bool _hasKeyboard;
        private bool _hasNumericKeyboard;
        private DeviceControlManager _deviceControlManager;

        private Dictionary<string, string> _realDeviceModels;
        private Dictionary<string, JalrilorModel> _devicesWithKeyboardFields;

        public override bool HasArrows => _hasArrows;
        public override bool HasKeyboard => _hasKeyboard;
        public override bool HasNumericKeyboard => _hasNumericKeyboard;

        /// <summary>
        /// The keyboard flags are read once here, so later calls never look at Build.Model again.
        /// </summary>
        public DefaultJalrilorMobileComputer()
        {
            _realDeviceModels = new Dictionary<string, string>
            {
                { JALRILOR_M40_MODEL, "M40" },
                { JALRILOR_M50_MODEL, "M50" },
                { JALRILOR_D60_MODEL, "D60" }
            };

            _devicesWithKeyboardFields = new Dictionary<string, JalrilorModel>
            {
                { JALRILOR_M40_MODEL, new JalrilorModel(true, true, true) },
                { JALRILOR_M50_MODEL, new JalrilorModel(false, false, false) },
                { JALRILOR_D60_MODEL, new JalrilorModel(false, false, false) }
            };

            TryInitializeKeyboardFields();

            _deviceControlManager = (DeviceControlManager)HDMSManager.Instance.GetModuleManager(HDMSManager.MODULE_TYPE.DeviceControl);
        }

        public override string GetManufacturer() => "JALRILOR";

        /// <summary>
        /// For example, "M40-3212367578241", where "M40" is device model, followed by a serial number
        /// </summary>
        public override string GetModelAndCode() => $"{(_realDeviceModels.ContainsKey(Build.Model) ? _realDeviceModels[Build.Model] : Build.Model)}-{_deviceControlManager.DeviceSN}";

        /// <summary>
        /// Leaves the three flags at their default false when the model is not listed.
        /// </summary>
        private void TryInitializeKeyboardFields()
        {
            if (_devicesWithKeyboardFields.ContainsKey(Build.Model))
            {
                var deviceModel = _devicesWithKeyboardFields[Build.Model];
                _hasArrows = deviceModel.HasArrows;
                _hasKeyboard = deviceModel.HasKeyboard;
                _hasNumericKeyboard = deviceModel.HasNumericKeyboard;
            }
        }

        /// <summary>
        /// Holds the three flags for one model; TryInitializeKeyboardFields copies them into the
        /// fields.
        /// </summary>
        private struct JalrilorModel
        {
            internal bool HasArrows;
            internal bool HasKeyboard;
            internal bool HasNumericKeyboard;
            public JalrilorModel(bool hasArrows, bool hasKeyboard, bool hasNumericKeyboard)
            {
                HasArrows = hasArrows;
                HasKeyboard = hasKeyboard;
                HasNumericKeyboard = hasNumericKeyboard;
            }
        }
    }
}
