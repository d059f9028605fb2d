/*
 * Describes a handheld with keys, arrows and a numeric pad whose scanner comes from a switcher
 * over an MC93Scanner factory and a DataWedge factory. On first run, the constructor marks the run
 * as done in the default shared preferences. If no scanner_connection_method is stored, it also
 * saves "Data Wedge" there. Both writes commit synchronously and throw when the commit fails.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Provider;
using Android.OS;
using Android.Preferences;
using Alnotor.Compact.Core.Zebra.EmdkX.MC93;
using Alnotor.Compact.Hardware.DataWedge;
using Alnotor.Compact.Hardware.EmdkX;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Zebra
{
    public class MC93MobileComputer : ZebraMobileComputer
    {
        public const int GUN_TRIGGER_CODE = 10017;
        public const int NORMAL_TRIGGER_CODE = 10016;
        public const int Android81_CODE = 10036;
        private readonly ScannerConnectionSwitcher<MC93Scanner, DataWedgeScannerBase> scannerSwitcher;

        private void SetDataWedge(Context context)
        {
            var preferences = PreferenceManager.GetDefaultSharedPreferences(context);

            ISharedPreferencesEditor editor = preferences.Edit();

            // An existing choice is kept; the commit still runs even when nothing was put.
            if (!preferences.Contains("scanner_connection_method"))
            {
                editor.PutString("scanner_connection_method", "Data Wedge");
            }

            if (!editor.Commit())
            {
                throw new Exception("Can't write scanner_connection_method");
            }
        }

        private bool IsFirstRun()
        {
            var preferences = PreferenceManager.GetDefaultSharedPreferences(context);
            // GetString already yields "true" when the key is absent, so either test alone covers
            // a missing key; any stored value other than "true" means this is not the first run.
            return preferences.GetString("isFirstRun", "true") == "true" || !preferences.Contains("isFirstRun");
        }

        private void SetFirstRun()
        {
            var preferences = PreferenceManager.GetDefaultSharedPreferences(context);

            ISharedPreferencesEditor editor = preferences.Edit();

            if (!preferences.Contains("isFirstRun"))
            {
                editor.PutString("isFirstRun", "false");
            }
            else
            {
                editor.Remove("isFirstRun");
                editor.PutString("isFirstRun", "false");
            }

            if (!editor.Commit())
            {
                throw new Exception("Can't write first run");
            }
        }


        public MC93MobileComputer(Context context) : base(context)
        {
            // The first-run flag is written before the default, so if SetDataWedge throws, the
            // default is not retried on later starts. IsFirstRun reads the inherited context
            // field, while SetDataWedge uses the constructor argument.
            if (IsFirstRun())
            {
                SetFirstRun();
                SetDataWedge(context);
            }

            this.scannerSwitcher = ScannerConnectionSwitcher.Create(context, () =>
            {
                return new MC93Scanner(context);
            }, () =>
            {
                DataWedgeScannerBase scanner = new DataWedgeScannerBase(context, false);
                Task.Factory.StartNew(async () => await scanner.Initialize()).Wait();
                return scanner;
            }, false, ConnectionMethod.DataWedge);
        }

        public override BarcodeScanner Scanner => this.scannerSwitcher.GetScanner();

        public override bool HasArrows => true;
        public override bool HasKeyboard => true;
        public override bool HasNumericKeyboard => true;
    }
}
