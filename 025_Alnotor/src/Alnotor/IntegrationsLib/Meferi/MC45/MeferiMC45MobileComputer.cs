/*
 * Describes the MC45 handheld to the app's MobileComputer layer. It builds its intent-driven
 * scanner at construction and creates the Bluetooth interface on first access. It reports fixed
 * capabilities: price checker, hardware scanner and landscape orientation, plus a model string and
 * manufacturer name.
 */
using Android.Content.PM;
using Android.OS;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.IntegrationsLib.Meferi.MC45
{
    internal class MeferiMC45MobileComputer : MobileComputer
    {
        private MeferiMC45Scanner _scanner;

        private BluetoothInterface _bluetooth;

        public MeferiMC45MobileComputer(Android.Content.Context context)
        {
            Log.LogCat("MeferiMC45MobileComputer", "MeferiIntegration", Log.LogType.Debug);

            _scanner = new MeferiMC45Scanner(context);
        }

        public override BarcodeScanner Scanner => _scanner;

        /// <summary>
        /// The interface is created on the first read and the same instance is returned on every
        /// later read.
        /// </summary>
        public override BluetoothInterface Bluetooth => _bluetooth ?? (_bluetooth = new BluetoothInterface());

        public override bool IsPriceChecker
        {
            get
            {
                return true;
            }
        }

        public override bool IsHardwareScanner
        {
            get
            {
                return true;
            }
        }

        public override ScreenOrientation? PreferredScreenOrientation
        {
            get
            {
                return ScreenOrientation.Landscape;
            }
        }

        protected override string GetModelAndCode()
        {
            // The suffix is constant, so two devices of the same model return identical strings.
            return Build.Model + " - #DEFAULTSERIALNEEDED#";
        }

        protected override string GetManufacturer()
        {
            return "MEFERI";
        }
    }
}
