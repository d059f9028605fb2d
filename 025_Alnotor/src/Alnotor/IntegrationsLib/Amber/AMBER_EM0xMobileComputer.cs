/*
 * Sets up the AMBER EM0x as a landscape price checker with a hardware scanner. The constructor
 * first turns on the autoRun preference, then builds a USB scanner from the Amber commutator
 * configuration and its message algorithm.
 */
using Android.Content;
using Android.Content.PM;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Core.DeviceDependency.USB;
using Android.Preferences;
using System;

namespace Alnotor.IntegrationsLib.Amber
{
	/// <summary>
	/// Default mobile computer integration for AMBER EM0x devices.
	/// </summary>
	public class AMBER_EM0xMobileComputer : MobileComputer
	{
        private readonly IUsbCommutatorConfiguration _usbConfiguration;
        private readonly BarcodeScanner _scanner;

        public override BarcodeScanner Scanner => _scanner;

        public override bool IsPriceChecker => true;
        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        /// <summary>
        /// AMBER EM0x mobile computer integration constructor.
        /// </summary>
        /// <param name="context">The <see cref="Context"/>.</param>
        public AMBER_EM0xMobileComputer(Context context)
        {
            Log.Write($"{this.GetType().FullName} -> Start Init");
            SetAutoRun(context);
            _usbConfiguration = new AmberUsbCommutatorConfiguration();
            // The scanner gets the same configuration instance kept in _usbConfiguration and uses
            // UsbProtocolAmberAlgorithm to turn queued USB reports into barcode text.
            _scanner = new DefaultUsbScanner(context, _usbConfiguration, AmberUsbCommutatorConfiguration.UsbProtocolAmberAlgorithm);
            Log.Write($"{this.GetType().FullName} -> Start End");
        }

        private void SetAutoRun(Context context)
        {
            var preferences = PreferenceManager.GetDefaultSharedPreferences(context);
            // Commit saves synchronously before the following read logs the stored value.
            preferences.Edit().PutBoolean("autoRun", true).Commit();
            Log.Write($"autoRunState is - {preferences.GetBoolean("autoRun", false)}");
        }


        protected override string GetManufacturer()
        {
            return "AMBER";
        }


        protected override string GetModelAndCode()
        {
            // Leading dashes of the device code are dropped before the fixed prefix is added, so
            // "-A1B2" becomes "CHECK1010-A1B2" without a doubled dash.
            return "CHECK1010-" + GetDeviceCode().TrimStart('-');
        }
    }
}
